/*
 * Shows or hides a story actor by activating or deactivating its game object. The id -1 means the
 * player, -2 the story pet, and any other id a monster found through its create action. For the
 * player and the pet, the name label follows visibility only when StoryMode's RoleGoActive or
 * PetGoActive flag is set, and for the player the title does too. A missing pet, create action or
 * monster makes Run do nothing.
 */
using com.game;
using com.game.module.test;
using System;

namespace Com.Game.Module.Story {
    public class VisibleAction : BaseAction {
        private string createId;
        private bool visible;
        public VisibleAction() { }

        public override void ParseNode(XMLNode node) {
            this.createId = node.GetValue("@id");
            // Convert.ToBoolean accepts "true" or "false" in any letter case, returns false for
            // null and throws for other text.
            this.visible = Convert.ToBoolean(node.GetValue("@visible"));
        }

        private void ShowMe(bool visible) {            
            AppMap.Instance.me.Controller.gameObject.SetActive(visible);
            // The root object is toggled regardless of this flag; only the name and the title
            // depend on it.
            if (StoryMode.Instance.RoleGoActive)
            {
                if (null != AppMap.Instance.me.Controller.GoName)
                {
                    AppMap.Instance.me.Controller.SetGoNameVisible(visible);
                }
                if (null != AppMap.Instance.me.GoTitle)
                {
                    // The title is changed through MeVo rather than by activating the title object
                    // directly.
                    com.game.vo.MeVo.instance.SetTitleActive(visible);
                }
            }                                                                     
        }

        private void ShowMePet(bool visible)
        {
            if (AppMap.Instance.me.StroyPetDisplay == null) return;
            AppMap.Instance.me.StroyPetDisplay.Controller.gameObject.SetActive(visible);
            if (StoryMode.Instance.PetGoActive && null != AppMap.Instance.me.StroyPetDisplay.Controller.GoName)
            {
                AppMap.Instance.me.StroyPetDisplay.Controller.SetGoNameVisible(visible);
            }
        }

        public override void Run() {
            if("-1"==createId)
            {
                ShowMe(visible);
            }
            else if("-2"==createId)
            {
                ShowMePet(visible);
            }
            else
            {
                var ca = StoryMode.Instance.GetCreateAction(createId);
                if (ca == null) return;
                var monster = AppMap.Instance.GetMonster(ca.MonsterId);
                if (monster == null) return;
                monster.Controller.gameObject.SetActive(visible);
            }
        }
    }
}
