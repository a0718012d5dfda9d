/*
 * Shows the five refine entries together with the current energy and a rules button. Init builds
 * five item rows once through an ItemAsynCreater, and opening the view refreshes the energy label
 * and asks FiveRefineMode for refine data. While registered, dataUpdated events with the energy or
 * refine-info codes redraw the label or the rows. UpdateRefineList pairs each row with map and
 * monster ids from FiveRefineMode and a SysStoneHouseVo reward, and it also passes some rows the
 * data of earlier rows. Destroy tears down every row before the base cleanup.
 */
using System.Collections.Generic;
using Com.Game.Module;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.Public.Rules;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineView : BaseView<FiveRefineView>
    {
        /// <summary>
        /// Panel id 53 is also the key passed to RulesView when the rule button is clicked.
        /// </summary>
        public override int panelID{
            get{ return 53; }
        }

        private ItemAsynCreater refineList;
        private UILabel labEnergy;
        private UIGrid btnGrp;

        public int creatModeNum = 0;

        protected override void Init()
        {
            FindInChild<Button>("head/btn_close").onClick = delegate {
                CloseView();
            };

            labEnergy = FindInChild<UILabel>("head/info/jingli");

            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
            // Inactive children are included too, and any sprite left without an atlas is given
            // ExperienceAtlas.
            foreach (UISprite sprite in gameObject.GetComponentsInChildren<UISprite>(true)) {
                if (sprite.atlas == null) {
                    sprite.atlas = atlas;
                }
            }

            // Rows are cloned from the "item" child of main/Items/Grid, and the component is added
            // only if it is absent.
            refineList = FindChild("main/Items/Grid").AddMissingComponent<ItemAsynCreater> ();
            refineList.itemTemplete = refineList.gameObject.FindChild ("item");

            InitItemList ();

			FindInChild<UIWidgetContainer> ("head/rule").onClick = (UnityEngine.GameObject go) => {
				RulesView.instance.ShowWindow(panelID, null);
			};
        }

        protected override void HandleAfterOpenView()
        {
            // The energy is drawn from the cached value right away, while the rows fill only when
            // an UPDATE_REFINE_INFO event later reaches UpdateInfoHandler.
            UpdateEnergy ();

            Singleton<FiveRefineMode>.Instance.RequestRefineInfo ();
        }

        public override void RegisterUpdateHandler ()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += UpdateInfoHandler;
        }

        public override void CancelUpdateHandler ()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= UpdateInfoHandler;
        }

        /// <summary>
        /// Any code other than these two is ignored.
        /// </summary>
        void UpdateInfoHandler(object sender, int code){
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY) 
            {
                UpdateEnergy();
            }
            else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO) 
            {
                UpdateRefineList();
            }
        }

        void InitItemList()
        {
            // Exactly five rows are created, initialized with indexes 0 to 4, and UpdateRefineList
            // later addresses them by the same index.
            for (int i = 1; i <= 5; i++) {
                FiveRefineItem item = refineList.Add<FiveRefineItem>();
                item.Init(i-1);
            }

            refineList.Reposition ();
        }

        void UpdateEnergy()
        {
            // The maximum shown is a fixed 100, so an energy of 35 reads 35/100.
            labEnergy.text = ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineView_200"))+ColorConst.Color1Text(Singleton<FiveRefineMode>.Instance.CurEnergy+"/"+100);
        }

        void UpdateRefineList()
        {
            // info2 carries an earlier row's info (row 0's for rows 1 and 2, row 3's for row 4),
            // and infos collects the entries of rows 1 and 2 for row 3.
            PTrialInfo info2=null;
            List<PTrialInfo> infos = new List<PTrialInfo> ();
            for (int i = 0; i < refineList.itemList.Count; i++) {
                var go = refineList.itemList [i];
                var item = go.GetComponent<FiveRefineItem> ();

                var info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds [i]);

                // Reward config ids are 1-based, so row 0 reads SysStoneHouseVo id 1.
                var conf = BaseDataMgr.instance.GetDataById<SysStoneHouseVo>((uint)(i + 1));
                item.InitReward(i,conf);

                // A row with null info keeps only its reward. Row 3 goes to the next branch, which
                // requires two entries in infos; rows 1 and 2 always add theirs, nulls included.
                if(info!=null && i != 3)
                {
                    //五行塔不刷从新刷新数据等于全靠这里控制

                    var isphy = MeVo.instance.AttType == AttType.phy;
                    // For physical-attack players rows 1 and 2 swap data, so row 1 shows the map
                    // and monster at index 2 and row 2 those at index 1, and the swapped info is
                    // what gets stored in infos.
                    if(isphy)
                    {
                        if(i == 1)
                        {
                            info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i+1]);
                            item.SetInfo(info,info2,null);
                            item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i+1]);
                        }
                        else if(i == 2)
                        {
                            info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i-1]);
                            item.SetInfo(info,info2,null);
                            item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i-1]);
                        }
                        else 
                        {
                            item.SetInfo(info,info2,null);
                            item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                        }
                    }
                    else
                    {
                        item.SetInfo(info,info2,null);
                        item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                    }
                }
                else if(info != null && infos.Count == 2 && i == 3)
                {
                    //五行塔只刷一次
                    item.SetInfo(info,null,infos);
                    item.InitMonstHead(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                }

                
                // This runs even when info is null, so later rows may receive null neighbours:
                // rows 0 and 3 set info2, and rows 1 and 2 append to infos.
                if (i == 0) {
                    info2 = info;
                } else if (i == 1 || i == 2) {
                    infos.Add (info);
                } else if (i > 2) {
                    info2 = info;
                }
            }
        }

        public override void Destroy ()
        {
            creatModeNum = 0;

            // refineList is assigned only in Init, so it is null if Init never ran.
            if(refineList!=null)
            {
                foreach (var go in refineList.itemList) {
                    var item = go.GetComponent<FiveRefineItem> ();
                    // Each row gets its own Destroy before the base view cleanup.
                    item.Destroy ();
                }
            }

            base.Destroy ();
        }
    }
}
