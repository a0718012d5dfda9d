/*
 * PK mode selector. A label shows the current mode's name, outline colour and background. Clicking
 * it toggles a dropdown that lists only the modes the current map allows in choice_pk. Picking an
 * entry sends its 1-based mode number to RoleMode.SetPKMode and closes the dropdown. The label is
 * refreshed when the view opens and when RoleMode or MapMode raise their matching update codes.
 * Those handlers are attached in RegisterUpdateHandler and removed in CancelUpdateHandler.
 */
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.module.test;
using UnityEngine;
using Com.Game;
using Com.Game.Module.Role;

namespace com.game.module.battle
{
    public class PKModeView : BaseView<PKModeView>
    {
        private UIWidgetContainer btnMode;
        private GameObject tips;
        private UILabel labMode;
        private UISprite bgSprite;
        private GameObject select;
        private UIWidgetContainer[] pkModesCont;
        private UIGrid grid;
        private UISprite bg;


        /// <summary>
        /// Indexed by pkMode - 1, so a name's position here, not the order of its key, decides
        /// which mode it labels.
        /// </summary>
        string[] pkModeNames = new string[] { LanguageManager.GetWord("PKModeView_100"),LanguageManager.GetWord("PKModeView_300"),LanguageManager.GetWord("PKModeView_200"),
        LanguageManager.GetWord("PKModeView_400"),LanguageManager.GetWord("PKModeView_500"),LanguageManager.GetWord("PKModeView_600")};

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }


        protected override void Init()
        {
            tips = FindChild("tips");
            tips.SetActive(false);
            btnMode = this.FindInChild<UIWidgetContainer>("lab_mode");
            btnMode.onClick = OnOpenMode;
            labMode = this.FindInChild<UILabel>("lab_mode");
            bgSprite = this.FindInChild<UISprite>("lab_mode/bg");
            select = FindChild("tips/select");
            grid = this.FindInChild<UIGrid>("tips/grid");
            bg = this.FindInChild<UISprite>("tips");
            this.FindInChild<UIWidgetContainer>("tips/close").onClick = OnCloseTips;

            // One container per grid child. Child i is wired to mode i + 1, so child 0 selects
            // mode 1.
            pkModesCont = new UIWidgetContainer[grid.transform.childCount];
           
            for (int i = 0; i < pkModesCont.Length; i++)
            {
                pkModesCont[i] = grid.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
                // Declared inside the loop so each click handler captures its own mode number
                // rather than the final loop value.
                var index = (byte)(i + 1);
                pkModesCont[i].onClick = (go) =>
                    {
                        OnPkModeChage(index);
                    };
            }
        }


        private void OnCloseTips(GameObject go)
        {
            tips.SetActive(false);
        }

        private void OnPkModeChage(byte index)
        {
            Singleton<RoleMode>.Instance.SetPKMode(index);
            tips.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            SetModeText();
        }

        private void OnOpenMode(GameObject obj)
        {
            // Toggles the dropdown and rebuilds its list only when it becomes visible.
            tips.SetActive(!tips.activeSelf);
            if (tips.activeInHierarchy)
            {
                SetSelectList();
            }
        }

        private void SetModeText()
        {
            var mapData = MapParser.Instance.MapVo;

          

            // The label is hidden on maps whose choice_pk is empty.
            NGUITools.SetActive(labMode,mapData.choice_pk.Length>0);

            labMode.text = pkModeNames[MeVo.instance.pkMode-1];

            // Mode 1 uses a black outline with rw_zhuangtai and mode 2 a red outline with
            // rw_zhuangtai2. Every other mode uses a black outline with rw_zhuangtai3.
            switch (MeVo.instance.pkMode)
            {
                case 1:
                    labMode.effectColor = new Color(0, 0, 0);
                    bgSprite.spriteName = "rw_zhuangtai";
                    break;
                case 2:
                    labMode.effectColor = new Color(1, 0, 0);
                    bgSprite.spriteName = "rw_zhuangtai2";
                    break;
                default:
                    labMode.effectColor = new Color(0,0,0);
                    bgSprite.spriteName = "rw_zhuangtai3";
                    break;
            }
        }

        /// <summary>
        /// Hides all entries, then shows the entry for each 1-based mode in choice_pk.
        /// </summary>
        private void SetSelectList()
        {

            foreach (var item in pkModesCont)
            {
                item.SetActive(false);
            }

            var index = 0;

            foreach (var item in MapParser.Instance.MapVo.choice_pk)
            {
                index++;
                pkModesCont[item - 1].SetActive(true);
            }
            
            // Each choice_pk value, duplicates included, adds one cell height. Example: {1, 2, 4}
            // with cellHeight 40 gives 40 * 3 + 16 = 136.
            bg.height = (int)(grid.cellHeight*index)+16;
            grid.Reposition();

            grid.onReposition = () =>
            {
                select.transform.position = pkModesCont[MeVo.instance.pkMode - 1].transform.position;
            };

            // The marker goes onto the current mode's entry now, and again whenever the grid
            // reports a reposition.
            select.transform.position = pkModesCont[MeVo.instance.pkMode - 1].transform.position;
        }



        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated += MapDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= MapDataUpdated;
        }
        private void MapDataUpdated(object sender, int code)
        {
            // Only this MapMode code refreshes the label. Other codes are ignored.
            if (code == 40000)
            {
                SetModeText();
            }
        }

        private void DataUpdated(object sender, int code)
        {
            // Only this RoleMode code refreshes the label. Other codes are ignored.
            if (code == 8888)
            {
                SetModeText();
            }
        }

    }
}
