using com.game.module.test;
using Proto;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    /// <summary>
    /// The ranking window: it asks RankControl for the pages of one ranking, joins them, and hands
    /// them to the page that shows that ranking (guilds, pets, or roles for the others). isNormal
    /// false asks for an activity's ranking instead of the live one.
    /// </summary>
    public class TopListView : BaseView<TopListView>
    {
        public GameObject noneObj;
        public bool isNormal = true;

        private ushort rankType = RankMode.LEVEL;
        private TopListViewType listType = TopListViewType.rank;
        private RankInfoMsg_20_1 rankInfo;

        public override string url
        {
            get { return "UI/TopList/TopListView.assetbundle"; }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        protected override void Init()
        {
            noneObj = FindChild("none");
            Singleton<RoleRankView>.Instance.gameObject = FindChild("role");
            Singleton<GuildRankView>.Instance.gameObject = FindChild("guild");
            Singleton<PetRankView>.Instance.gameObject = FindChild("pet");
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => CloseView();
        }

        public override void OpenView()
        {
            OpenView(RankMode.LEVEL);
        }

        /// <summary>revertLastModel: the caller's model is shown again after this window.</summary>
        public void OpenView(int type, bool isNormal = true, bool revertLastModel = false)
        {
            rankType = (ushort)type;
            this.isNormal = isNormal;
            rankInfo = null;
            base.OpenView();
        }

        /// <summary>The week tab: the flowers sent this week.</summary>
        public void OpenWeekRank()
        {
            listType = TopListViewType.weekRank;
            OpenView(RankMode.FLOWER_SEND, false);
        }

        /// <summary>Asks for the page after the last one shown, or the first.</summary>
        public void AddMore()
        {
            byte page = (byte)(rankInfo == null ? 1 : rankInfo.page + 1);
            Singleton<RankControl>.Instance.SendRequestForRankInfo(rankType, page, isNormal);
        }

        protected override void HandleAfterOpenView()
        {
            ShowPage();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<RoleRankView>.Instance.CloseView();
            Singleton<GuildRankView>.Instance.CloseView();
            Singleton<PetRankView>.Instance.CloseView();
            listType = TopListViewType.rank;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>A first page starts the list again; the page after the last one shown is added to it.</summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code != rankType)
            {
                return;
            }
            RankInfoMsg_20_1 msg = Singleton<RankMode>.Instance.GetRankInfo(rankType);
            if (rankInfo == null || msg.page <= 1)
            {
                rankInfo = msg;
            }
            else if (msg.page == rankInfo.page + 1)
            {
                rankInfo.info.AddRange(msg.info);
                rankInfo.page = msg.page;
                rankInfo.pageSum = msg.pageSum;
                rankInfo.pos = msg.pos;
            }
            ShowPage();
        }

        /// <summary>Opens the page of the ranking; with no data yet the page asks for it (AddMore).</summary>
        private void ShowPage()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (rankType == RankMode.GUILD)
            {
                Singleton<GuildRankView>.Instance.OpenView();
                Singleton<GuildRankView>.Instance.SetRank(rankType, rankInfo);
            }
            else if (rankType == RankMode.PET)
            {
                Singleton<PetRankView>.Instance.OpenView();
                Singleton<PetRankView>.Instance.SetRank(rankType, rankInfo);
            }
            else
            {
                Singleton<RoleRankView>.Instance.OpenView();
                Singleton<RoleRankView>.Instance.SetRank(rankType, rankInfo);
            }
        }
    }
}
