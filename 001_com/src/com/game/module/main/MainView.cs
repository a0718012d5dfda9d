using com.game.module.battle;
using com.game.module.test;
using Com.Game.Module.Role;

namespace com.game.module.main
{
    /// <summary>
    /// The HUD of the city and the field: one view whose children are the main parts (the
    /// player's head with name and level at "topleft", the exit button under "topright", the
    /// skill buttons at "skillbtns"). MapControl opens it on every scene entry.
    /// </summary>
    public class MainView : BaseView<MainView>
    {
        public BattleSkillsView skillView;

        public override string url
        {
            get { return "UI/Main/MainView.assetbundle"; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        protected override void Init()
        {
            Singleton<MainTopLeftView>.Instance.gameObject = FindChild("topleft");
            skillView = new BattleSkillsView();
            skillView.buildView(FindChild("skillbtns"));
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MainTopLeftView>.Instance.OpenView();
        }

        public void SetQuitBtnVisible(bool visible)
        {
            FindChild("topright/container/btn_exit").SetActive(visible);
        }

        // The pop-up of actions on another player closes when the player acts.
        public void CloseRoleMenu()
        {
            Singleton<PlayerMenuView>.Instance.CloseView();
        }
    }
}
