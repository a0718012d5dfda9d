/*
 * Shows an elf list page and a skill list page inside one panel, with two tabs to switch between
 * them. Init binds the two page singletons to the "elflist" and "skilllist" children and routes
 * both toggles to one handler. That handler opens the chosen page, closes the other and records
 * the chosen toggle so a later reopen can select it again. Destroy tears down both pages before
 * the base view.
 */
using com.game.module.test;
using UnityEngine;
using com.game;
using com.game.Public.Message;
using com.game.manager;
using Com.Game;

namespace Com.Game.Module.Elf
{
    class ElfInfoView : BaseView<ElfInfoView>
    {
        UIToggle tog_elf;
        UIToggle tog_skill;
        #region 实现BaseView

        public override int panelID
        {
            get
            {
                return 308;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            tog_elf = this.FindInChild<UIToggle>("togle/grid/item0");
            tog_skill = this.FindInChild<UIToggle>("togle/grid/item1");
            Singleton<ElfElfListView>.Instance.gameObject = FindChild("elflist");
            Singleton<ElfSkillListView>.Instance.gameObject = FindChild("skilllist");

            // Both toggles share one handler, which tells them apart through UIToggle.current.
            tog_elf.onStateChange = tog_skill.onStateChange = OnToggleChangeState;
        }
        UIToggle m_toggle;
        void OnToggleChangeState(bool state)
        {
            // Only the switch-on event is handled, so one tab change opens and closes each page
            // once.
            if (state)
            {
                if (UIToggle.current == tog_elf)
                {
                    Singleton<ElfElfListView>.Instance.OpenView();
                    Singleton<ElfSkillListView>.Instance.CloseView();
                }
                else if (UIToggle.current == tog_skill)
                {
                    Singleton<ElfSkillListView>.Instance.OpenView();
                    Singleton<ElfElfListView>.Instance.CloseView();
                }
                m_toggle = UIToggle.current;
            }
        }
        protected override void HandleAfterOpenView()
        {
            // m_toggle stays null until a tab has first been switched on, and then no tab is
            // forced here.
            if (m_toggle != null)
            {
                m_toggle.value = true;
            }
            base.HandleAfterOpenView();
        }
        public override void CloseView()
        {
            base.CloseView();
        }
        public override void Destroy()
        {
            // Each page is closed, then destroyed, then cleared, and only after that is the base
            // view destroyed.
            Singleton<ElfElfListView>.Instance.CloseView();
            Singleton<ElfSkillListView>.Instance.CloseView();
            Singleton<ElfElfListView>.Instance.Destroy();
            Singleton<ElfSkillListView>.Instance.Destroy();
            Singleton<ElfElfListView>.Instance.Clear();
            Singleton<ElfSkillListView>.Instance.Clear();
            base.Destroy();
        }
        #endregion
    }
}
