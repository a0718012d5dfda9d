using com.game;
using com.game.module.battle;
using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>The fight panel of an arena challenge and of the god challenge: opened by the battle view on their maps; names the rival.</summary>
    public class ArenaFightView : BaseView<ArenaFightView>, BattleViewNode
    {
        private UILabel rivalName;

        public override string url
        {
            get { return "UI/Arena/ArenaFightView.assetbundle"; }
        }

        protected override void Init()
        {
            rivalName = FindInChild<UILabel>("rivalName");
        }

        protected override void HandleAfterOpenView()
        {
            com.game.vo.PlayerVo rival = Singleton<ArenaMode>.Instance.baseVsPlayerAttr;
            if (MapParser.Instance.IsShenMoDian)
            {
                // The god challenge's fight (ShenMoDianControl closes this view at its end): its defender, and the
                // fight starts with the countdown that turns his AI on; a new fight reports its end again.
                com.game.module.ShenMoDian.ShenMoDianMode god = Singleton<com.game.module.ShenMoDian.ShenMoDianMode>.Instance;
                rival = god.baseVsPlayerAttr;
                god.IsBattleEnd = false;
                god.CountdownArena();
            }
            rivalName.text = rival != null ? rival.Name : string.Empty;
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.MapId != ArenaControl.ARENA_MAP_ID && !MapParser.Instance.IsShenMoDian)
            {
                return false;
            }
            battle.CloseTopView();
            OpenView();
            return true;
        }
    }
}
