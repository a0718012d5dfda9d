/*
 * Shows the camp ranking as four groups of players, one per side job id 1 to 4, together with the
 * local player's credit, rank, job and reward. Init builds a CampRankItem for each group, and each
 * opening sends Send115_4. The reply arrives through CampMode's dataUpdatedWithParam event with
 * code 4. It is cached and drives UpdateInfo and then UpdateRank, which clear, refill and
 * reposition every group. RegisterUpdateHandler and CancelUpdateHandler add and remove the same
 * two handlers, so each subscription is matched by a removal.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Proto;
using PCustomDataType;
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Camp
{
    class CampRankView : BaseView<CampRankView>
    {
        /// <summary>
        /// Wraps one rank group and pools its row objects. i_Index counts the rows handed out since
        /// the last ClearItem.
        /// </summary>
        private class CampRankItem
        {
            private GameObject m_gameobj;
            public UIGrid m_grid;
            private GameObject m_itemObj;
            private int i_Index;

            /// <summary>
            /// gameobj must be assigned before SetPos or Add, because the setter resolves the grid
            /// and the row template. Assigning it also resets the fill position.
            /// </summary>
            public GameObject gameobj {
                get { return m_gameobj; }
                set {
                    m_gameobj = value;
                    i_Index = 0;
                    m_grid = NGUITools.FindInChild<UIGrid>(m_gameobj, "grid");
                    m_itemObj = NGUITools.FindChild(m_gameobj, "grid/item");
                    // The template sits under the grid, so Add can hand it out as a reused row
                    // once it is reactivated.
                    m_itemObj.SetActive(false);
                }
            }

			/**
			 * 设置对应阵营
			 * */
            public void SetPos(uint n)
            {
                NGUITools.FindInChild<UILabel>(m_gameobj, "name/lab_name").text = CampMode.GetSideJob(n).name;
                UISprite spr = NGUITools.FindInChild<UISprite>(m_gameobj, "name/spricon");
                spr.atlas = Singleton<Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                // The sprite name counts down from a base: n = 1 gives "400053" and n = 4 gives
                // "400050".
                spr.spriteName = (400054u - n).ToString();
                spr.MakePixelPerfect();
            }

            public void Add(PCampRole info)
            {
                GameObject obj;
                // Existing grid children are reused in order, and a new row is cloned from the
                // template only when every child is already in use.
                if (i_Index < this.m_grid.transform.childCount)
                {
                    obj = this.m_grid.transform.GetChild(i_Index).gameObject;
                }
                else
                {
                    obj = NGUITools.AddChild(m_grid.gameObject, m_itemObj);
                }
                NGUITools.FindInChild<UILabel>(obj, "lab_name").text = info.name;
                NGUITools.FindInChild<UILabel>(obj, "lab_repu").text = info.repu.ToString();

                // 设置奖励列表
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "itemcontainer")).initContainer();
                // The reward comes from the player's side job entry, not from the group the row
                // sits in.
                SysSideJobVo vo = CampMode.GetSideJob(info.jobId);
                ic.setGoods(vo.reward, 0, true);
                ic.updateGoodsSprite(true);

                GameObject go = NGUITools.FindChild(obj, "icon");
                // The head icon is optional in the row prefab and is set up only when an "icon"
                // child exists.
                if (go != null)
                {
                    com.game.module.main.HeadSpriteIcon icon = NGUITools.AddMissingComponent<com.game.module.main.HeadSpriteIcon>(go);
                    icon.gameObject.SetActive(true);
                    icon.SetInfo(info.id, info.job, info.customIcon, false, false);                    
                }
                obj.SetActive(true);
                i_Index++;
            }

            public void ClearItem()
            {
                // Rows are hidden rather than destroyed, so the next fill reuses them from index
                // 0.
                this.i_Index = 0;
                for (int i = 0; i < this.m_grid.transform.childCount; i++)
                {
                    this.m_grid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            public void GridReposition()
            {
                this.m_grid.Reposition();
            }
        }

        #region UI变量

        // 我的阵营
        private UILabel lab_credit;
        // 我的阵营排名
        private UILabel lab_rank;
        // 我的阵营军衔
        private UILabel lab_job;
        // 每周排名奖励
        private ItemContainer ic_reward;

        /// <summary>
        /// Keyed by side job id 1 to 4, matching PCampRole.jobId. Roles whose jobId has no key are
        /// never displayed.
        /// </summary>
        private Dictionary<int, CampRankItem> m_RankList;

        private CampRankMsg_115_4 m_RankmsgInfo;

        #endregion

        #region 生命周期
        public override ViewLayer layerType
        {
            get 
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            // Also passed to RulesView, which selects the rules shown by the "rule" button.
            get { return 295; }
        }

        public override bool waiting
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            // 规则
            this.FindInChild<Button>("rule").onClick = delegate(GameObject o)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };

            this.lab_credit = this.FindInChild<UILabel>("lab_credit");
            this.lab_rank = this.FindInChild<UILabel>("lab_rank");
            this.lab_job = this.FindInChild<UILabel>("lab_job");
            this.ic_reward = NGUITools.AddMissingComponent<ItemContainer>(
                this.FindChild("reward")).initContainer();

            // 构建界面
            this.m_RankList = new Dictionary<int, CampRankItem>();
            for (int i = 1; i <= 4; i++)
            {
                CampRankItem item = new CampRankItem();
                // Group i is bound to the child "ScrollView/rank" + i and keyed by i, so the
                // prefab needs rank1 to rank4.
                item.gameobj = FindChild("ScrollView/rank" + i);
                item.SetPos((uint)i);
                this.m_RankList[i] = item;

                GameObject grid = NGUITools.FindChild(item.gameobj, "grid");
                // Rows already present in the prefab get a placeholder name and a zero reputation
                // until the first reply arrives.
                for (int j = 0; j < grid.transform.childCount; j++)
                {
                    GameObject obj = grid.transform.GetChild(j).gameObject;
                    NGUITools.FindInChild<UILabel>(obj, "lab_name").text = LanguageManager.GetWord("CampRankView_100");
                    NGUITools.FindInChild<UILabel>(obj, "lab_repu").text = "0";
                }
            }
        }

        // 打开界面 需要实时打开请求 实时更新 否则也不会跟新界面
        public override void OpenView()
        {
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Data is requested on every opening, and the view only fills once the reply raises
            // code 4.
            Singleton<CampControl>.Instance.Send115_4();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated += UpdateGoodsHandler;
            Singleton<CampMode>.Instance.dataUpdatedWithParam += UpdateGoodsParamHandler;
        }

        public override void CancelUpdateHandler()
        {
            // 隐藏的时候
            Singleton<CampMode>.Instance.dataUpdated -= UpdateGoodsHandler;
            Singleton<CampMode>.Instance.dataUpdatedWithParam -= UpdateGoodsParamHandler;
        }
        private void UpdateGoodsHandler(object sender, int code)
        {
        }

        private void UpdateGoodsParamHandler(object sender, int code, object param)
        {
            // Only code 4 carries the rank message; other codes are ignored here.
            switch (code)
            {
                case 4:
                    this.m_RankmsgInfo = param as CampRankMsg_115_4;
                    UpdateInfo();
                    break;
            }
        }
        #endregion

        private void UpdateInfo()
        {
            // Reads the camp info CampMode already holds, so the player's own figures come from a
            // separate message, not from the rank reply.
            CampInfoMsg_115_1 info = Singleton<CampMode>.Instance.m_CampInfo;
            lab_credit.text = info.credit.ToString();
            lab_rank.text = info.rank.ToString();
            lab_job.text = SideJobName(info.standbyJobId);

            SysSideJobVo jobvo = CampMode.GetSideJob(info.standbyJobId);
            // When the job id has no table entry, the reward container keeps whatever goods it
            // showed before, and the job label shows the fallback word.
            if (jobvo != null)
            {
                ic_reward.setGoods(jobvo.reward, 0, true);
                ic_reward.updateGoodsSprite(true);
            }
           
            UpdateRank();
        }

        /// <summary>
        /// Three passes are needed: clearing resets every group's row count, adding follows the
        /// message's list order within each group, and repositioning runs last so each grid lays
        /// out only its active rows.
        /// </summary>
        private void UpdateRank()
        {
            // 清空数据
            foreach (KeyValuePair<int, CampRankItem> o in m_RankList)
            {
                o.Value.ClearItem();
            }

            // 重新填充数据
            foreach (PCampRole info in this.m_RankmsgInfo.list)
            {
                if (m_RankList.ContainsKey((int)info.jobId))
                {
                    m_RankList[(int)info.jobId].Add(info);
                }
            }

            // 重新排序
            foreach (KeyValuePair<int, CampRankItem> o in m_RankList)
            {
                o.Value.GridReposition();
            }
        }


		/**
			 * 军衔名字
			 * 
			 * */
        private string SideJobName(uint id)
        {
            SysSideJobVo vo = CampMode.GetSideJob(id);
            // An unknown job id yields the fallback word instead of a name.
            return vo == null ? LanguageManager.GetWord("CampRankView_200") : vo.name;
        }

        private string GetCampGroup()
        {
            // Groups 0, 1 and 2 each map to their own word, and any other value maps to the
            // default word.
            switch (MeVo.instance.campGroup)
            {
				case 0:
                    return LanguageManager.GetWord("CampRankView_300");
				case 1:
                    return LanguageManager.GetWord("CampRankView_400");
				case 2:
					return LanguageManager.GetWord("CampRankView_500");
                default:
					return LanguageManager.GetWord("CampRankView_600");
            }
        }
    }
}
