/*
 * Gives a map display its combat components, health bar and speech bubble. AddScript attaches one
 * ActionControler to the game object, then the skill, attack and hit controllers, and finally an
 * event controller on the model. Each of these is linked back to the controller. InitHealthView
 * and InitSpeakView take UI objects built elsewhere, fill them from the display's data and leave
 * them hidden. setVisible, HpViewHide and SetGoHealthStyle then change that UI.
 */
using UnityEngine;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using com.game.vo;

using System;
using com.game.manager;
using Com.Game.Module.Role;

namespace com.u3d.bases.display
{
    /// <summary>
    /// 动作场景对象
    /// </summary>
    public abstract class ActionDisplay : BaseDisplay
    {
        /// <summary>
        /// 角色碰撞盒
        /// </summary>
        public BoxCollider BoxCollider;
        /// <summary>
        /// 血量显示
        /// </summary>
        protected UISlider _healthSlider;
        /// <summary>
        /// 头顶称呼
        /// </summary>
        protected GameObject _nickName;
        /// <summary>
        /// 血量
        /// </summary>
        protected UIFollowTarget _healthFollowTarget;
        /// <summary>
        /// 冒泡框
        /// </summary>
        public GameObject _speakGameObject;
        /// <summary>
        /// 冒泡信息
        /// </summary>
        public UILabel SpeakLabel;

        public vp_Timer.Handle handler = new vp_Timer.Handle();
        /// <summary>Still playing its entrance; it does not speak meanwhile.</summary>
        public bool IsBorning;

        /// <summary>Shows or hides the model (withHud: its name and hp bar too); the display stays on the map.</summary>
        public void setVisible(bool visible, bool withHud)
        {
            if (GoCloth != null)
            {
                GoCloth.SetActive(visible);
            }
            // The name and hp bar toggle only when withHud is set and a controller exists;
            // otherwise only the model changes.
            if (withHud && Controller != null)
            {
                if (Controller.GoName != null) Controller.GoName.SetActive(visible);
                if (Controller.GoHealth != null) Controller.GoHealth.SetActive(visible);
            }
        }

        /// <summary>Puts the model back where it stands on its root (off a mount or a jump).</summary>
        public void SetStandClothGoPosition()
        {
            if (GoCloth != null)
            {
                GoCloth.transform.localPosition = Vector3.zero;
            }
        }

        public void InitSpeakView(GameObject speakView)
        {
            _speakGameObject = speakView;
            // Transform.Find returns null when no "gantanhao" child exists, so reading gameObject
            // from it would throw.
            SpeakLabel = speakView.FindInChild<UILabel>("msg");
            var hurt = speakView.transform.Find("gantanhao").gameObject;
            hurt.SetActive(false);
            speakView.SetActive(false);
        }

        public void HpViewHide()
        {
            // Hides the slider's parent object; before InitHealthView has run, the call does
            // nothing.
            if (_healthSlider != null)
            {
                _healthSlider.transform.parent.gameObject.SetActive(false);
            }
        }

        public virtual void InitHealthView(GameObject healthView)
        {
            _healthSlider = healthView.FindInChild<UISlider>("health");

            // The bar starts at CurHp over Hp in float, so CurHp 30 and Hp 120 give 0.25. An Hp of
            // 0 yields infinity or NaN rather than an exception. For other types, or a Vo of
            // another class, the value is left unchanged.
            if (Type == ProcessType.NPC)
            {
                var npcVo = Vo as com.game.vo.TrumpVo;
                if (npcVo != null) _healthSlider.value = npcVo.CurHp / (float)npcVo.Hp;
            }
            else if (Type == ProcessType.PLAYER)
            {
                var playerVo = Vo as PlayerVo;
                if (playerVo != null) _healthSlider.value = playerVo.CurHp / (float)playerVo.Hp;
            }

            // Hidden for every type, whatever value was set.
            healthView.SetActive(false);
        }

        public void SetGoHealthStyle(byte style = 0)
        {
            if (_healthSlider == null)
                return;
            var foreGround = _healthSlider.gameObject.FindInChild<UISprite>("foreground");
            if (foreGround == null)
                return;
            // Style 0 and 1 pick a foreground sprite; any other value leaves the current sprite in
            // place.
            switch (style)
            {
                case 0:
                    foreGround.spriteName = "gwxt";
                    break;
                case 1:
                    foreGround.spriteName = "gwxt_1";
                    break;
            }
        }

        protected override void AddScript(GameObject go)
        {
            // A game object that already has an ActionControler is left alone, so a repeated call
            // adds no duplicate components.
            if (go.GetComponent<ActionControler>() != null)
                return;
            //可控角色
            Controller = go.AddComponent<ActionControler>();
            //技能释放
            Controller.Me = this;

            // MeController is assigned before Init, so the skill controller is linked to this
            // controller when it initialises.
            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = Controller as ActionControler;
            Controller.SkillController.Init();
            //攻击控制
            var autoAttack = go.AddComponent<AttackControllerBase>();
            autoAttack.MeController = Controller as ActionControler;
            Controller.AttackController = autoAttack;
            //被攻击控制
            var beAttacked = go.AddComponent<BeAttackedControllerBase>();
            beAttacked.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttacked;

            // Reuses an event controller already on the model, or adds one. GoCloth must be
            // non-null here, and the event controller gets the skill controller created above.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>() ?? GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
        }

        /// <summary>
        /// Player by default; subclasses may override it to report another SkillSynType.
        /// </summary>
        public virtual SkillSynType GetSkillSynType()
        {
            return SkillSynType.Player;
        }
    }

}
