/*
 * Turns a story actor about the vertical axis to a fixed heading read from the node. Run resolves
 * the actor's transform once: -1 is the player, -2 the story pet, any other id a special role or
 * else a monster found through its create action. Run then records the starting angle. Each read
 * of CanInterrupt advances that angle toward the target and writes it to the transform, so the
 * turn only progresses while the property is polled.
 */
using com.game;
using com.game.module.test;
using System;
using UnityEngine;

namespace Com.Game.Module.Story {
    public class DirectionAction : BaseAction {
        private string createId;
        private int dir;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;

        public DirectionAction() { }

        public override bool CanInterrupt {
            get {
                // When no transform was resolved, for example because the story pet is absent, the
                // step counts as done at once.
                if (tf == null) return true;
                // Moves at most 15 degrees per read, and ends once the yaw is within 0.1 of the
                // target.
                curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15);
                tf.eulerAngles = curEulerAngles;
                var v = curEulerAngles.y - eulerAngles.y;
                if (v >= -0.1 && v <= 0.1) return true;
                return false;
            }
        }

        public override void ParseNode(XMLNode node) {
            this.createId = node.GetValue("@id");
            // The heading is offset by -45 and wrapped upward into non-negative degrees, so @dir
            // 30 gives -15 and then 345; values already at 360 or more are kept as they are.
            dir = Convert.ToInt32(node.GetValue("@dir")) - 45;
            while (dir < 0) dir += 360;
            this.eulerAngles = new Vector3(0, dir, 0);
        }

        public override void Run() {
            // The transform is resolved only on the first Run, so calling Run again does not reset
            // the starting angle.
            if(tf==null)
            {
                if ("-1" == createId)
                {
                    tf = AppMap.Instance.me.Controller.transform;
                }   
                else if("-2"==createId)
                {
                    var picDisplay = AppMap.Instance.me.StroyPetDisplay;
                    if (picDisplay == null) return;
                    tf = picDisplay.Controller.transform;
                }             
                else
                {
                    ulong role_id = StoryMode.Instance.GetSpecialRole(createId);
                    if (role_id > 0)
                    {
                        var to = AppMap.Instance.GetPlayer(role_id.ToString());
                        if (to == null) return;
                        tf = to.Controller.transform;
                    }
                    else
                    {
                        var ca = StoryMode.Instance.GetCreateAction(createId);
                        var m = AppMap.Instance.GetMonster(ca.MonsterId);
                        tf = m.Controller.transform; 
                    }                                      
                }
                curEulerAngles = tf.eulerAngles;
                // Transform angles read back in 0..360, so a gap over 180 is bridged the short
                // way: with a current angle of 350 and a target of 10, current becomes -10 and
                // rises 20 degrees to 10.
                if (Math.Abs(curEulerAngles.y - eulerAngles.y) > 180)
                {
                    if (curEulerAngles.y > eulerAngles.y)
                    {
                        curEulerAngles.y -= 360;
                    }
                    else
                    {
                        curEulerAngles.y += 360;
                    }
                }
            }
            
        }
    }
}
