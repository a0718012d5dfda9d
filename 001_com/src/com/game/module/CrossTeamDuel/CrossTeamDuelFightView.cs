/*
 * Shows the duel timer and result during a fight on the duel map. TryOpen is the entry point the
 * battle view calls; after the view opens, Refresh fills the labels, and every mode update (with
 * or without a parameter) fills them again from CrossTeamDuelMode.
 */
using com.game.module.battle;
using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>The fight panel of the team duel: opened by the battle view on the duel map; shows the fight's time and its result.</summary>
    public class CrossTeamDuelFightView : BaseView<CrossTeamDuelFightView>, BattleViewNode
    {
        private UILabel time;
        private UILabel result;

        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelFightView.assetbundle"; }
        }

        protected override void Init()
        {
            time = FindInChild<UILabel>("time");
            result = FindInChild<UILabel>("result");
        }

        public override void RegisterUpdateHandler()
        {
            // Both events lead to Refresh; CancelUpdateHandler must remove the same two handlers.
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated += DataUpdated;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            Refresh();
        }

        public override void DataUpdated(object sender, int code)
        {
            Refresh();
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            Refresh();
        }

        private void Refresh()
        {
            CrossTeamDuelMode mode = Singleton<CrossTeamDuelMode>.Instance;
            time.text = mode.fightTime.ToString();
            // The result label stays empty until a battle result has been stored.
            result.text = mode.battleResult != null ? mode.battleResult.result.ToString() : string.Empty;
        }

        public bool TryOpen(BattleView battle)
        {
            // On any other map this returns false and leaves the battle view untouched.
            if (MapParser.Instance.MapId != CrossTeamDuelMode.DUEL_MAP_ID)
            {
                return false;
            }
            // The battle view's top panel is closed before this panel opens.
            battle.CloseTopView();
            OpenView();
            return true;
        }
    }
}
