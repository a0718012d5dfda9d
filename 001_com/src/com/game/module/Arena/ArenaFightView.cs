using com.game;
using com.game.module.battle;
using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>The fight panel of an arena challenge: opened by the battle view on the arena map; names the rival.</summary>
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
            rivalName.text = rival != null ? rival.Name : string.Empty;
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.MapId != ArenaControl.ARENA_MAP_ID)
            {
                return false;
            }
            battle.CloseTopView();
            OpenView();
            return true;
        }
    }
}
