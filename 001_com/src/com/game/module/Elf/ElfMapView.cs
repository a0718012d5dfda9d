/*
 * Hosts the same elf list and skill list page singletons as another panel, binding them here to
 * the "list" and "skill" children. Both toggles feed one handler that opens the chosen page and
 * closes the other. Each time the view opens, the elf tab is forced on and the elf page gets its
 * after-open hook.
 */
using com.game.module.test;
using Com.Game;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using com.game.cmd;
using com.game.vo;
using com.game;
using PCustomDataType;
using com.game.Public.UICommon;
using com.game.module.Team;

namespace Com.Game.Module.Elf
{
    public class ElfMapView : BaseView<ElfMapView>
    {
        UIToggle tog_Elf;
        UIToggle tog_Skill;
        #region 实现BaseView

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            Singleton<ElfElfListView>.Instance.gameObject = FindChild("list");
            Singleton<ElfSkillListView>.Instance.gameObject = FindChild("skill");

            tog_Elf = this.FindInChild<UIToggle>("function/tog_Elf");
            tog_Skill = this.FindInChild<UIToggle>("function/tog_Skill");
            
            tog_Elf.onStateChange = tog_Skill.onStateChange = OnTogStateChange;
        }



        
        protected override void HandleAfterOpenView()
        {
            // The elf tab is selected on every open, whatever tab was chosen before.
            tog_Elf.value = true;
            // The elf page's after-open hook is called directly from here.
            Singleton<ElfElfListView>.Instance.TopAfterOpenView();
        }
        UIToggle m_toggle;
        public void OnTogStateChange(bool state)
        {
            // Only the switch-on event is handled; when switching to skills, the elf page is
            // closed before the skill page opens.
            if (state)
            {
                if (UIToggle.current == tog_Elf)
                {
                    Singleton<ElfElfListView>.Instance.OpenView();
                    Singleton<ElfSkillListView>.Instance.CloseView();
                }
                else if (UIToggle.current == tog_Skill)
                {
                    Singleton<ElfElfListView>.Instance.CloseView();
                    Singleton<ElfSkillListView>.Instance.OpenView();
                }
                m_toggle = UIToggle.current;
            }
        }

        #endregion
    }
}
