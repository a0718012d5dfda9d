/*
 * A timed wait in a story sequence: Run records the current game time, and CanInterrupt turns true
 * once the parsed number of seconds of Time.time has passed.
 */
using System;
using UnityEngine;

namespace Com.Game.Module.Story {
    public class DelayAction : BaseAction {
        private float value;
        private float createTime;

        public DelayAction() { }

        public override bool CanInterrupt {
            get {
                // Scaled game time is used here, so pausing through Time.timeScale also stretches
                // the wait.
                return Time.time - createTime >= this.value;
            }
        }

        public override void ParseNode(XMLNode node) {
            this.value = Convert.ToSingle(node.GetValue("@value"));            
        }

        public override void Run() {
            this.createTime = Time.time;
        }
    }
}
