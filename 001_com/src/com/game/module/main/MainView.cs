using com.game.module.battle;
using com.game.module.test;
using Com.Game.Module.Role;

namespace com.game.module.main
{
    /// <summary>
    /// The HUD of the city and the field: one view whose children are the main parts (the
    /// player's head with name and level at "topleft", the exit button under "topright", the
    /// skill buttons at "skillbtns", the fold-out menu of gift packets, titles, settings and flowers
    /// at "function", the buff icon and its list with the world level at "buff"), and the broadcast banner over it. MapControl opens it on every scene entry.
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

        // The HUD stays when a function view closes the others (as BattleView does).
        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        protected override void Init()
        {
            Singleton<MainTopLeftView>.Instance.gameObject = FindChild("topleft");
            Singleton<MainTopRightView>.Instance.gameObject = FindChild("topright");
            Singleton<MainLeftView>.Instance.gameObject = FindChild("left");
            Singleton<MainRightView>.Instance.gameObject = FindChild("right");
            skillView = new BattleSkillsView();
            skillView.buildView(FindChild("skillbtns"));
            Singleton<MainBottomView>.Instance.gameObject = FindChild("bottom");
            Singleton<MainFunctionView>.Instance.gameObject = FindChild("function");
            Singleton<GlobalBuffView>.Instance.gameObject = FindChild("buff");
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MainBottomView>.Instance.OpenView();
            Singleton<MainTopRightView>.Instance.OpenView();
            Singleton<MainLeftView>.Instance.OpenView();
            Singleton<MainRightView>.Instance.OpenView();
            Singleton<MainTopLeftView>.Instance.OpenView();
            Singleton<ChatLaBaView>.Instance.OpenView();
            Singleton<MainFunctionView>.Instance.OpenView();
            Singleton<NoticeController>.Instance.OpenView();
            Singleton<GlobalBuffView>.Instance.OpenView();
            skillView.HandleAfterOpenView();
        }

        // The skill buttons' frame: the held attack, the cooldown covers (Main updates the open views).
        public override void Update()
        {
            if (skillView != null)
            {
                skillView.Update();
            }
        }

        public void SetQuitBtnVisible(bool visible)
        {
            FindChild("topright/container/btn_exit").SetActive(visible);
        }

        // A fight map: the function icons fold away; leaving it brings them back.
        public void OnEnterBattle()
        {
            Singleton<MainBottomRightView>.Instance.QuickHideIcons(true);
        }

        public void OnExitBattle()
        {
            Singleton<MainBottomRightView>.Instance.QuickHideIcons(false);
        }

        // A function button's look: its background and pressed sprites, and the sprite of its name.
        public void SetFuncIcon(Button btn, string background, string pressed, string name)
        {
            if (btn.background != null)
            {
                btn.background.spriteName = background;
            }
            if (btn.highLight != null)
            {
                btn.highLight.spriteName = pressed;
            }
            UISprite nameSprite = btn.FindInChild<UISprite>("name");
            if (nameSprite != null)
            {
                nameSprite.spriteName = name;
            }
        }

        // The pop-up of actions on another player closes when the player acts.
        public void CloseRoleMenu()
        {
            Singleton<PlayerMenuView>.Instance.CloseView();
        }
    }
}
