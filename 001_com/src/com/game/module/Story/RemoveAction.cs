/*
 * Removes the actor created by the story step whose id matches, looked up through StoryMode; an id
 * with no create action does nothing.
 */
using com.game.module.test;

namespace Com.Game.Module.Story {
    public class RemoveAction : BaseAction {
        private string createId;

        public RemoveAction() { }

        public override void ParseNode(XMLNode node) {
            this.createId = node.GetValue("@id");
        }

        public override void Run() {                        
            var ca = StoryMode.Instance.GetCreateAction(createId);
            if (ca != null)
            {
                ca.Remove();
            }            
        }
    }
}
