/*
 * A SpellAction filled from a pose node: @pose becomes the skill, repeat is switched off, and
 * delay and block are read from the node.
 */
using System;

namespace Com.Game.Module.Story {
    public class PoseAction : SpellAction {
        public PoseAction() { }

        public override void ParseNode(XMLNode node) {
            this.createId = node.GetValue("@id");
            this.skill = Convert.ToInt32(node.GetValue("@pose"));
            this.repeat = false;
            this.delay = Convert.ToSingle(node.GetValue("@delay"));
            base.block = Convert.ToBoolean(node.GetValue("@block"));
        }
    }
}
