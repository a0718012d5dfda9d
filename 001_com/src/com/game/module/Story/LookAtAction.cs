/*
 * Turns one story actor to face another, animating the turn across polls. Run resolves the turning
 * transform and the target transform by id: -1 is the player, -2 the story pet, anything else a
 * special role or a monster found through its create action. It calls LookAt only to read the
 * facing angles and then restores the original rotation, so nothing changes visibly yet. Each read
 * of CanInterrupt moves the stored angles toward the facing and writes them, and the turn ends
 * when the yaw is within 0.1.
 */
using com.game;
using com.game.Public.Message;
using com.game.vo;
using System;
using UnityEngine;

namespace Com.Game.Module.Story {
    public class LookAtAction : BaseAction {
        private string createId;
        private string target;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;

        public LookAtAction() { }

        public override bool CanInterrupt {
            get {
                if (tf == null) return true;
                // MoveTowards limits the whole angle vector to 15 per read, so any pitch from
                // LookAt shares that step, although completion checks only yaw.
                curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15);
                tf.eulerAngles = curEulerAngles;
                var v = curEulerAngles.y - eulerAngles.y;
                if (v >= -0.1 && v <= 0.1) return true;
                return false;
            }
        }

        public override void ParseNode(XMLNode node) {
            this.createId = node.GetValue("@id");
            this.target = node.GetValue("@target");
        }

        public override void Run() {
            // The transforms are resolved only on the first Run; later calls keep the turn already
            // in progress.
            if(tf==null)
            {
                if ("-1" == createId)
                {
                    tf = AppMap.Instance.me.Controller.transform;
                    curEulerAngles = tf.eulerAngles;
                    Transform t;
                    if ("-2" == target)
                    {
                        var petDisplay = AppMap.Instance.me.StroyPetDisplay;
                        // tf is cleared again when the pet is absent, so CanInterrupt returns true
                        // at once instead of rotating the player.
                        if( petDisplay == null) { tf = null; return; }
                        t = petDisplay.Controller.transform;
                    }
                    else
                    {
                        var ca = StoryMode.Instance.GetCreateAction(target);
                        t = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                    }
                    tf.LookAt(t);
                    eulerAngles = tf.eulerAngles;
                    // Putting the old rotation back leaves the visible turn to CanInterrupt.
                    tf.eulerAngles = curEulerAngles;
                }
                else if("-2" == createId)
                {
                    var petDisplay = AppMap.Instance.me.StroyPetDisplay;
                    if (petDisplay == null) return;
                    tf = petDisplay.Controller.transform;
                    curEulerAngles = tf.eulerAngles;
                    Transform t;
                    if ("-1" == target)
                    {
                        t = AppMap.Instance.me.Controller.transform;
                    }
                    else
                    {
                        var ca = StoryMode.Instance.GetCreateAction(target);
                        t = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                    }
                    tf.LookAt(t);
                    eulerAngles = tf.eulerAngles;
                    tf.eulerAngles = curEulerAngles;
                }
                else
                {
                    ulong role_id = StoryMode.Instance.GetSpecialRole(createId);
                    if (role_id > 0)
                    {
                        var roleDisplay = AppMap.Instance.GetPlayer(role_id.ToString());
                        // Returning before tf is set makes the step finish immediately on the next
                        // CanInterrupt.
                        if (roleDisplay == null) return;
                        tf = roleDisplay.Controller.transform;
                    }
                    else
                    {
                        var ca = StoryMode.Instance.GetCreateAction(createId);
                        if (ca == null) return;
                        var m = AppMap.Instance.GetMonster(ca.MonsterId);
                        tf = m.Controller.transform;
                    }

                    curEulerAngles = tf.eulerAngles;

                    Transform t;
                    if ("-1" == target)
                    {                        
                        t = AppMap.Instance.me.Controller.transform;
                    }
                    else if ("-2" == target)
                    {
                        var petDisplay = AppMap.Instance.me.StroyPetDisplay;
                        if (petDisplay == null) return;
                        t = petDisplay.Controller.transform;
                    }                    
                    else
                    {
                        // role_id is reused for the target lookup, so a special role takes
                        // precedence over a create action for the target as well.
                        role_id = StoryMode.Instance.GetSpecialRole(target);
                        if (role_id > 0)
                        {
                            var to = AppMap.Instance.GetPlayer(role_id.ToString());
                            if (to == null) return;
                            t = to.Controller.transform;
                        }
                        else
                        {
                            var ca = StoryMode.Instance.GetCreateAction(target);
                            if (ca == null) return;
                            var m = AppMap.Instance.GetMonster(ca.MonsterId);
                            t = m.Controller.transform;
                        }
                    }
                    tf.LookAt(t);
                    eulerAngles = tf.eulerAngles;
                    tf.eulerAngles = curEulerAngles;                    
                }
                // Same shortest-turn adjustment as for the actor's heading: with a current yaw of
                // 10 and a target of 300, the gap is 290, current becomes 370 and then falls 70
                // degrees to 300.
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
