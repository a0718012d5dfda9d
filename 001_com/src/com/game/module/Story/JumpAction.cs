/*
 * Moves a story actor in a straight line to a grid cell, with an optional vertical hop of its
 * visual object when the animation is "jump". Run resolves three things by id: the actor's root
 * object, the visual object (the mount when one exists) and the animation manager. It then plays
 * the animation and starts JumpMove as a coroutine. JumpMove steps the position by real elapsed
 * time, then sets the "idel" animation, clears the visual offset and calls Finish. Finish also
 * re-enables the player title that Run hid.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display.controler;
using System;
using System.Collections;
using UnityEngine;

namespace Com.Game.Module.Story {
    public class JumpAction : BaseAction {
        private string createId;        
        private float targetX;        
        private float targetY;        
        private float speed;       
        private string animation;

        GameObject goBase;
        GameObject goCloth;
        ActionMgr actionMgr;
        bool oldTitleShow;

        GameObject goTitle;

        Vector3 targetPos = Vector3.zero;//转换后的世界坐标位置
        public JumpAction() { }

        public string CreateId {
            get {
                return this.createId;
            }
        }

        public float TargetX {
            get {
                return this.targetX;
            }
        }

        public override bool CanInterrupt {
            get {
                // True immediately for nodes flagged block, otherwise only after Finish has run.
                return base.block || base.finished;
            }
        }

        public override void ParseNode(XMLNode node) {
            this.createId = node.GetValue("@id");
            this.targetX = Convert.ToSingle(node.GetValue("@targetX"));
            this.targetY = Convert.ToSingle(node.GetValue("@targetY"));
            // The integer speed is treated as thousandths of a unit per second, and zero or
            // negative falls back to 3888, which gives 3.888 after scaling; @speed 2000 gives 2.0.
            this.speed = Convert.ToInt32(node.GetValue("@speed"));
            base.block = Convert.ToBoolean(node.GetValue("@block"));
            this.animation = node.GetValue("@animation");
            if(this.speed <= 0)
            {
                this.speed = 3888f;
            }
            this.speed *= 0.001f;
        }

        protected override void Finish() {
            base.Finish();
            // goTitle is only set when Run hid an active player title, so only that title is
            // restored.
            if (goTitle)
            {
                goTitle.SetActive(true);
            }
        }

        public override void Run() {                            
            MapMode.InStoryMove = true;
            // Cell indices are centred with +0.5 and scaled by the same factor on both axes;
            // targetX 10 gives 10.5 * 0.62225395, about 6.53.
            targetPos = new Vector3((TargetX + 0.5f) * 0.62225395f, 0, (targetY + 0.5f) * 0.62225395f);

            if ("-1" == createId)
            {
                goBase = AppMap.Instance.me.GoBase;
                goCloth = AppMap.Instance.me.GoCloth;
                actionMgr = (AppMap.Instance.me.Controller as ActionControler).ACTControler;
                // With a mount present, the mount object is lifted instead of the clothing object.
                if (AppMap.Instance.me.GoMount) goCloth = AppMap.Instance.me.GoMount;
                if (AppMap.Instance.me.GoTitle.activeSelf)
                {
                    goTitle = AppMap.Instance.me.GoTitle;
                    goTitle.SetActive(false);
                }
            }
            else if ("-2" == createId)
            {
                var petDisplay = AppMap.Instance.me.StroyPetDisplay;
                // A missing pet, role or create action ends the step at once through Finish
                // instead of moving anything.
                if (petDisplay == null) { Finish(); return; }
                goBase = petDisplay.GoBase;
                goCloth = petDisplay.GoCloth;
                actionMgr = (petDisplay.Controller as ActionControler).ACTControler;
            }
            else
            {
                ActionControler ac = null;
                ulong role_id = StoryMode.Instance.GetSpecialRole(createId);
                if (role_id > 0)
                {
                    var roleDisplay = AppMap.Instance.GetPlayer(role_id.ToString());
                    if (roleDisplay == null) { Finish(); return; }
                    goBase = roleDisplay.GoBase;
                    goCloth = roleDisplay.GoCloth;
                    ac = roleDisplay.Controller as ActionControler;                    
                }
                else
                {
                    var ca = StoryMode.Instance.GetCreateAction(createId);
                    if (ca == null) { Finish(); return; }
                    var m = AppMap.Instance.GetMonster(ca.MonsterId);                    
                    goBase = m.GoBase;
                    goCloth = m.GoCloth;
                    ac = m.Controller as ActionControler;
                }
                actionMgr = ac.ACTControler;                 
            }    
            
            if (actionMgr != null && !string.IsNullOrEmpty(animation))
            {
                // The mount's own animation is used only for "jump"; any other name goes through
                // SetImmediately.
                if (actionMgr.MountAnimation && animation=="jump")
                {
                    actionMgr.MountAnimation.Play(animation);
                }
                else
                {
                    actionMgr.SetImmediately(animation);
                }
            }
           
            // Finish is called only at the end of JumpMove, so a non-blocking node stays
            // uninterruptible until the actor arrives.
            CoroutineManager.StartCoroutine(JumpMove(), true);
        }

        private IEnumerator JumpMove()
        {
            StoryMode.isStoryJump = true;
            goBase.transform.LookAt(targetPos);
            float dt=0;
            float lt = Time.realtimeSinceStartup;
            float height = 0;
            // jumpTime is half the travel time: a distance of 7.776 at speed 3.888 gives 1 second.
            float jumpTime = (goBase.transform.position - targetPos).magnitude * 0.5f / speed;
            float gravity = -10f;
            // The initial upward speed makes height equal 2 at jumpTime: with t = 1 and gravity
            // -10, v = (2 + 5) / 1 = 7, and 7·1 - 5·1² = 2.
            float v = (2f - 0.5f * gravity * jumpTime * jumpTime) / jumpTime;
            // lt is taken before this yield, so the first step's dt also covers the frame spent
            // here.
            yield return 0;

            do
            {
                // realtimeSinceStartup ignores Time.timeScale, so the jump runs at the same pace
                // even when game time is scaled.
                dt = Time.realtimeSinceStartup - lt;
                lt = Time.realtimeSinceStartup;
                goBase.transform.position = Vector3.MoveTowards(goBase.transform.position, targetPos, dt * speed);
                if (animation == "jump" && goCloth != null)
                {                    
                    v += gravity * dt;
                    // Velocity is updated first, and subtracting half of g·dt gives the exact
                    // constant-gravity step v_old·dt + 0.5·g·dt².
                    height += (v - 0.5f * gravity * dt) * dt;
                    // Clamped at zero so the visual never sinks below the root after the arc comes
                    // down.
                    if (height < 0) height = 0;                    
                    goCloth.transform.localPosition = new Vector3(0, height, 0);
                }
                // Within about 0.07 units the position snaps to the target; the loop condition
                // then ends without another frame.
                if ((goBase.transform.position - targetPos).sqrMagnitude < 0.005f)
                {
                    goBase.transform.position = targetPos;
                }
                else
                {
                    yield return 0;
                }
            } while (goBase.transform.position != targetPos);
            
            if(actionMgr!=null && !string.IsNullOrEmpty(animation))
            {
                if (actionMgr.MountAnimation && animation == "jump")
                {
                    // "idel" is the idle animation name as used by the animation manager here.
                    actionMgr.MountAnimation.Play("idel");
                }
                else
                {
                    actionMgr.SetImmediately("idel");
                }
            }
            if (goCloth!=null)
            {
                goCloth.transform.localPosition = Vector3.zero;
            }
            // The flag is cleared before Finish, so it spans only the movement itself.
            StoryMode.isStoryJump = false;
            Finish();
        }
    }
}
