/*
 * Shows the holding guild's reward panel: the daily rewards from the first SysSiegeRewardVo row,
 * title icons, the guild's badge count, a ranking list and a repair button. Init builds the fixed
 * parts once. While the view is open, Update asks SiegeMode for the ranking every second, and
 * UpdateHandler redraws the badge count or the ranking rows when the matching notification arrives
 * through dataUpdated. The repair button opens SiegeConfirmView only when badges are available,
 * the siege state is 0 and the player's guildPosition is 1 or 2.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using Object= UnityEngine.Object;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.Manager;

namespace com.game.module.siege
{
    public class SiegeRewardView : BaseView<SiegeRewardView>
    {
        private UILabel num;                                    //勋章数量

        private Button btn_repair;                               //修理按钮

        private UIGrid rewardGrid;                               //奖励列表

        private UIGrid msgGrid;                                  //战况

        private List<SysSiegeRewardVo> list;

        private GameObject gridTitle;

        private UISprite titleFir;

        private UISprite titleSec;

        private GameObject rank;

        /// <summary>
        /// Read from SiegeMode when the view object is created, and read again on each ranking
        /// update.
        /// </summary>
        private List<PGuildSiegeCommitRank> rankList = Singleton<SiegeMode>.Instance.rankList;

        //初始化
        protected override void Init()
        {
            // Only the first row of this table is used below. It must exist and carry two title
            // entries and at least four daily entries.
            list = BaseDataMgr.instance.GetDataListByType<SysSiegeRewardVo>();
            num = FindInChild<UILabel>("num");
            btn_repair = FindInChild<Button>("btn_repair");
            btn_repair.onClick = OnBut;
            rewardGrid = FindInChild<UIGrid>("grid");
            gridTitle = FindChild("gridtitle");
            titleFir = FindInChild<UISprite>("gridtitle/0");
            titleSec = FindInChild<UISprite>("gridtitle/1");
            titleFir.spriteName = list[0].title[0].ToString();
            titleFir.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            titleSec.atlas= Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            titleSec.spriteName = list[0].title[1].ToString();
            NGUITools.SetActive(titleSec, false);
            // Row "0" of the ranking grid serves as the template for cloned rows. It stays hidden
            // until UpdateRank fills it as the first entry.
            rank = FindChild("scrollview/grid/0");
            rank.SetActive(false);
            msgGrid = FindInChild<UIGrid>("scrollview/grid");

            for(int i = 0; i < 4; i++)
            {
                // Reward slots are children named "0" to "3". Each daily entry supplies the value
                // passed to setGoods at index 0 and the item count at index 1.
                var r = NGUITools.FindChild(rewardGrid.gameObject, i.ToString()).AddComponent<ItemContainer>();
                r.initContainer();
                r.setGoods(list[0].daily[i][0], 0u, true, 0);
                r.updateGoodsSprite(true);
                r.setItemCount(list[0].daily[i][1], true, false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // With two or more wins, the title group is moved and the second title is shown beside
            // the first.
            if(Singleton<SiegeMode>.Instance.winNum>=2)
            {
                gridTitle.transform.localPosition = new UnityEngine.Vector3(-320, -320, gridTitle.transform.position.z);
                NGUITools.SetActive(titleSec, true);
            }
        }

        private void UpdateBadge()
        {
            num.text = Singleton<SiegeMode>.Instance.badgeNum.ToString();
        }

        private void UpdateRank()
        {
            rankList = Singleton<SiegeMode>.Instance.rankList;
            if(rankList !=null)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    // Rows are found by their index name, so the template row itself becomes entry
                    // 0. Any missing row is cloned from the template and renamed to its index.
                    var r = NGUITools.FindChild(msgGrid.gameObject, i.ToString());
                    if (r == null)
                    {
                        r = NGUITools.AddChild(msgGrid.gameObject, rank);
                    }
                    r.name = i.ToString();
                    r.SetActive(true);
                    NGUITools.FindInChild<UILabel>(r, "name").text = rankList[i].guildName;
                    NGUITools.FindInChild<UILabel>(r, "rank").text = rankList[i].pos.ToString();
                    NGUITools.FindInChild<UILabel>(r, "num").text = rankList[i].num.ToString();
                    // Odd-indexed rows (1, 3, 5 …) get the alternate background sprite.
                    if (i % 2 == 1||i==1)
                    {
                        NGUITools.FindInChild<UISprite>(r, "bg").spriteName = "liebiaodi1";
                    }
                }
                if (msgGrid != null)
                {
                    msgGrid.Reposition();
                }
            }
            
            
        }

        float lastTime = -1.0f;

        public override void Update()
        {
            if(Time.time - lastTime > 1.0f)
            {
                lastTime = Time.time;
                // Requested every second while the view updates, so the list is redrawn whenever
                // SiegeMode raises GuildBattleRankUpdate.
                Singleton<SiegeMode>.Instance.RefreshRank();
            }
        }

        //维修按钮
        private void OnBut(GameObject go)
        {
            // The checks run in order, so a player with no badges sees the first message even
            // outside state 0.
            if(Singleton<SiegeMode>.Instance.badgeNum ==0)
            {
                MessageManager.Show(LanguageManager.GetWord("SiegeRewardView_100"));
                return;
            }
            if(Singleton<SiegeMode>.Instance.state != 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SiegeRewardView_200"));
                return;
            }
            if(MeVo.instance.guildPosition ==1 || MeVo.instance.guildPosition == 2)
            {
                Singleton<SiegeConfirmView>.Instance.ShowView(go);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SiegeRewardView_300"));
            }
        }

        #region 数据更新

        public override void RegisterUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated -= UpdateHandler;
        }

        private void UpdateHandler(object sender, int code)
        {
            switch(code)
            {
                case (int)Notify.GuildBattleMedalUpdate:
                    UpdateBadge();
                    break;
                case (int)Notify.GuildBattleRankUpdate:
                    UpdateRank();
                    break;
            }
        }
        #endregion
    }
}
