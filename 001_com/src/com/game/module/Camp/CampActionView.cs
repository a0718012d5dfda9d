/*
 * Shows the camp activity page: the two camp scores, the player's CampTick count, a grid of side
 * activities, and buttons for the rules and the camp shop. Opening the view sends 115_6 before the
 * base open and 115_30 after it. CampMode replies come back through the registered handlers, which
 * store the score message and rebuild the labels and the grid. The grid reuses existing rows and
 * clones the item template for the rest. It also keeps a reference to one row's hhhd marker so
 * that ElfAdventureMode updates can toggle it later.
 */
namespace Com.Game.Module.Camp
{
//内政玩法内容页面
using UnityEngine;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.module.Mall;
using com.game.module.ElfAdventure;
using com.game.consts;
using com.game.Public.Rules;
using Assets.Scripts.com.game.consts;

    class CampActionView : BaseView<CampActionView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool waiting
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }
        public override int panelID
        {
            get
            {
                return 294;
            }
        }

        private UILabel lab_scoreA;
      
        private UILabel lab_scoreB;
    
        private UILabel lab_num;

        private UIGrid m_grid;
        private GameObject m_ItemObj;

        private Button btn_go;
       

        /// <summary>
        /// Holds the last score message from CampMode and is replaced on each code 6 or code 30
        /// update. UpdateInfo reads the scores for keys 1 and 2 from its list.
        /// </summary>
        private CampScoreInfoMsg_115_6 m_RankmsgInfo;

        /// <summary>
        /// Set only by UpdateList when a row for activity id 354 is built. It stays null otherwise,
        /// which DataUpdatedWithParam checks before toggling it.
        /// </summary>
        private GameObject Elfhhhd;


        protected override void Init()
        {
            FindInChild<Button>("rule").onClick = delegate { RulesView.instance.ShowWindow(this.panelID); };
            lab_scoreA = FindInChild<UILabel>("lab_score/scoreA");
            lab_scoreB = FindInChild<UILabel>("lab_score/scoreB");
            m_grid = FindInChild<UIGrid>("list/scrollview/grid");
            // Each grid reposition resets the scroll view, so a rebuilt list starts scrolled back
            // to its origin.
            m_grid.onReposition = FindInChild<UIScrollView>("list/scrollview").ResetPosition;
            // The template sits under the grid itself, so it counts as child 0 and is reused as
            // the first row in UpdateList.
            m_ItemObj = FindChild("list/scrollview/grid/item");
            lab_num = FindInChild<UILabel>("num");
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = delegate { MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.SHOPTYPE_CAMP); };

        }

        protected override void HandleAfterOpenView()
        {
            // Sent after the base open has run; the reply arrives as code 30, which both update
            // handlers act on.
            Singleton<CampControl>.Instance.Send115_30();
            base.HandleAfterOpenView();
        }

        public override void OpenView()
        {
            // This request goes out before base.OpenView, and its reply lands in
            // UpdateGoodsParamHandler as code 6.
            Singleton<CampControl>.Instance.Send115_6();
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated += UpdateGoodsHandler;
            Singleton<CampMode>.Instance.dataUpdatedWithParam += UpdateGoodsParamHandler;
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated -= UpdateGoodsHandler;
            Singleton<CampMode>.Instance.dataUpdatedWithParam -= UpdateGoodsParamHandler;
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (this.Elfhhhd != null)
            {
                this.Elfhhhd.SetActive(ElfAdventureMode.Instance.ShowRobTaskTips || ElfAdventureMode.Instance.ShowTaskTips);
            }
        }

        /// <summary>
        /// The parameterless code 30 path only refreshes the CampTick label and leaves the scores
        /// and the grid alone.
        /// </summary>
        void UpdateGoodsHandler(object sender, int code)
        {
            if (code == 30)
            {
                lab_num.text = Singleton<CampMode>.Instance.CampTick.ToString();
            }
        }

        void UpdateGoodsParamHandler(object sender, int code, object param)
        {
            if (code == 6)
            {
                m_RankmsgInfo = param as CampScoreInfoMsg_115_6;
                UpdateInfo();
            }
            // Both codes carry a CampScoreInfoMsg_115_6, so either reply rebuilds the whole page.
            if (code == 30)
            {
                m_RankmsgInfo = param as CampScoreInfoMsg_115_6;
                UpdateInfo();
            }
			
        }

        void UpdateInfo() {
            uint scoreA = m_RankmsgInfo.list.Find(o => o.key == 1).val;
            uint scoreB = m_RankmsgInfo.list.Find(o => o.key == 2).val;
            lab_scoreA.text = scoreA.ToString();
            lab_scoreB.text = scoreB.ToString();
            lab_num.text = Singleton<CampMode>.Instance.CampTick.ToString();

            UpdateList();
        }

        void UpdateList()
        {
            // Hides every row first, so rows left over from a longer earlier list stay hidden.
            for (int i = 0; i < this.m_grid.transform.childCount; i++)
            {
                this.m_grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Lists only the side activities whose function is open, in the order the data manager
            // returns them.
            List<SysSideActivityVo> vos= BaseDataMgr.instance.GetDataListByType<SysSideActivityVo>().FindAll(i => GameConfig.isFuncOpen((int)i.id));
            // Padding rule: with four or fewer activities, placeholders fill the grid up to five
            // rows; with more, one placeholder is added. For example, 3 activities give 2
            // placeholders (5 rows), and 6 activities give 1 (7 rows).
            int lostCount = 0;
            if (vos.Count > 4){
                lostCount = 1;
            }
            else{
                lostCount = 5 - vos.Count;
            }
            for (int i = 0; i < vos.Count + lostCount; i++)
            {
                // Existing children are reused by index, and rows beyond them are cloned from the
                // template.
                var obj = i < this.m_grid.transform.childCount ? this.m_grid.transform.GetChild(i).gameObject : this.m_grid.gameObject.AddChild(this.m_ItemObj);
                obj.SetActive(true);
                if (vos.Count > i)
                {
                    uint id = vos[i].id;
                    // The id is copied into a local inside the loop, so each row's click handler
                    // opens the guide for its own activity.
                    obj.FindInChild<UIWidgetContainer>().onClick = p => { UIGuideConst.openByUIGuideID2((int)id); };
                    // The name is indexed at 0 and 1, so each listed activity needs at least two
                    // name entries.
                    obj.FindInChild<UILabel>("lab_name/lab_name1").text = vos[i].name[0];
                    obj.FindInChild<UILabel>("lab_name2").text = vos[i].name[1];
                    obj.FindInChild<UILabel>("lab_time").text = vos[i].time_desc;
                    obj.FindChild("next").SetActive(false);
                    // Only the activity with id 354 has its hhhd marker tracked; it is shown when
                    // either ElfAdventureMode tip flag is set.
                    if (vos[i].id == 354u)
                    {
                        Elfhhhd = obj.FindChild("hhhd");
                        Elfhhhd.SetActive(ElfAdventureMode.Instance.ShowRobTaskTips || ElfAdventureMode.Instance.ShowTaskTips);
                    }
                }
                else
                {
                    // Placeholder rows show the next marker instead of activity data.
                    obj.FindChild("next").SetActive(true);
                }
            }

            m_grid.Reposition();
        }

        string SideJobName(uint id)
        {
            // Returns the fallback text 未知 when CampMode has no side job for the id.
            SysSideJobVo vo = CampMode.GetSideJob(id);
            if (vo == null)
                return "未知";

            return vo.name;
        }
        string GetCampGroup()
        {
            // Groups 0, 1 and 2 each map to their own character; any other value falls back to the
            // group 0 string.
            switch (MeVo.instance.campGroup)
            {
                case 0:
                    return "燃";
                case 1:
                    return "冰";
                case 2:
                    return "暗";
                default:
                    break;
            }
            return "燃";
        }
}

}
