using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>The arena window: the player's rank, best rank and the rivals near his rank.</summary>
    public class ArenaView : BaseView<ArenaView>
    {
        private UILabel rank;
        private UILabel bestRank;
        private UILabel rivals;

        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        protected override void Init()
        {
            rank = FindInChild<UILabel>("rank");
            bestRank = FindInChild<UILabel>("bestRank");
            rivals = FindInChild<UILabel>("rivals");
        }

        /// <summary>Opens the window and asks for the player's standing.</summary>
        public void OpenArenaMainView()
        {
            OpenView();
            Singleton<ArenaMode>.Instance.ApplyArenaInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Refresh();
        }

        public override void DataUpdated(object sender, int code)
        {
            Refresh();
        }

        private void Refresh()
        {
            ArenaMode mode = Singleton<ArenaMode>.Instance;
            rank.text = mode.myArenaVo.rank.ToString();
            bestRank.text = mode.myArenaVo.bestRank.ToString();
            rivals.text = mode.nearList.Count.ToString();
        }
    }
}
