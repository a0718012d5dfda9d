/*
 * Starts the guide script with the parsed id one second after Run, except when the player is on
 * map 30001. The step never holds the story, because CanInterrupt is always true.
 */
using com.game;
using com.game.module.Guide;
using com.game.vo;

namespace Com.Game.Module.Story {
    public class GuideAction : BaseAction {
        private int guide;

        public GuideAction() { }

        public override bool CanInterrupt {
            get {
                return true;
            }
        }

        public override void ParseNode(XMLNode node) {
            // int.Parse throws on a missing or non-numeric @id.
            guide = int.Parse(node.GetValue("@id"));
        }

        public override void Run() {
            if (MeVo.instance.mapId != 30001u)
            {
                vp_Timer.In(1, () => {
                    GuideScriptManager.Instance.BeginScript(guide);
                });
            }
        }
    }
}
