/*
 * Displays an escorted elf. AddScript wires an AI controller and a hit controller to its
 * ActionControler, subscribes to the elf's data updates and starts a coroutine that builds the
 * name and health HUD after one second. The robbed count drives three things: the guard effect
 * shows once RobbedTimes reaches 3, the health bar shows only below 3, and the goods label counts
 * down from 5. HP updates refresh the bar and schedule it to hide again.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.vo;
    using com.u3d.bases.controller;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using System;
    using System.Collections;
    using UnityEngine;

    public class ElfDisplay : ActionDisplay
    {
        public GuardEffectControler effectController;
        /// <summary>
        /// Filled by showNPCHeadInfo before it calls InitHealthView, which in turn calls
        /// UpdateGoodsNum to write to this label.
        /// </summary>
        protected UILabel _goodsNumLabel;

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<ActionControler>() == null)
            {
                this.Controller = go.AddComponent<ActionControler>();
                this.Controller.Me = this;
                ElfAiController controller = go.AddComponent<ElfAiController>();
                controller.ElfVo = base.GetMeVoByType<ElfVo>();
                controller.ActionController = ((ActionControler) this.Controller);
                controller.MeController = ((ActionControler) this.Controller);
                this.Controller.AiController = controller;
                BeAttackedControllerBase base2 = go.AddComponent<BeAttackedControllerBase>();
                base2.meController = ((ActionControler) this.Controller);
                this.Controller.BeAttackedController = base2;
                this.effectController = NGUITools.AddMissingComponent<GuardEffectControler>(this.GoCloth);
                ElfVo vo = (ElfVo) this.Vo;
                // The effect shows only at 3 or more robberies; for example, RobbedTimes 3 shows
                // it and 2 hides it.
                this.effectController.SetVisible(vo.RobbedTimes >= 3);
                this.BoxCollider = this.GoCloth.GetComponent<BoxCollider>();
                this.BoxCollider.enabled = false;
                // From here on, every data change on the elf's vo reaches DataUpdate.
                vo.DataUpdatedHandler += this.DataUpdate;
                this.Controller.StartCoroutine(this.showNPCHeadInfo());
            }
        }

        private void DataUpdate(int code)
        {
            if ((code == BaseRoleVo.DATA_HP_UPDATE) && (this._healthSlider != null))
            {
                ElfVo meVoByType = base.GetMeVoByType<ElfVo>();
                bool flag = meVoByType.RobbedTimes < 3;
                // The bar fill is the HP fraction; for example, CurHp 300 of Hp 1200 gives 0.25.
                this._healthSlider.value = (meVoByType.CurHp * 1f) / ((float) meVoByType.Hp);
                // At zero HP the whole bar parent is hidden regardless of the robbery count;
                // otherwise it follows the below-3 rule and a hide is queued.
                if (meVoByType.CurHp == 0L)
                {
                    base._healthSlider.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    base._healthSlider.transform.parent.gameObject.SetActive(flag);
                    base._healthSlider.gameObject.SetActive(flag);
                    // Schedules HpViewHide to run five seconds later through base.handler.
                    vp_Timer.In(5f, new vp_Timer.Callback(this.HpViewHide), base.handler);
                }
            }
        }

        private IEnumerator showNPCHeadInfo()
        {
            yield return new WaitForSeconds(1f);
            GameObject target = HudView.Instance.AddItem(((ElfVo) this.Vo).Name, this.Controller.gameObject.transform, HudView.Type.NPC, 18, new Vector3());
            NGUITools.FindInChild<UISprite>(target, "goods").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(target, "goods").spriteName = "610122";
            this._goodsNumLabel = NGUITools.FindInChild<UILabel>(target, "num");
            UILabel label = NGUITools.FindInChild<UILabel>(target, "label");
            // The elf's own name shows yellow when its Id matches the local player; other elves
            // show red when the fight mode marks them as enemies, green otherwise.
            if (this.GetMeVoByType<ElfVo>().Id == MeVo.instance.Id)
            {
                label.color = ColorConst.YELLOW_COLOR;
            }
            else
            {
                label.color = Singleton<SkillMode>.Instance.CheckEmenyByFightMode(this.GetMeVoByType<ElfVo>(), MeVo.instance) ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR;
            }
            // The bar height is the collider's world height plus the cloth's local offset; for
            // example, size.y 2, lossy scale 1.5 and local y 0.5 give 3.5.
            float height = (this.BoxCollider.size.y * this.GoCloth.transform.lossyScale.y) + this.GoCloth.transform.localPosition.y;
            GameObject parent = NGUITools.FindChild(this.GoBase, "name");
            // Reuses an existing child named name, so repeated setup keeps a single anchor.
            if (parent == null)
            {
                parent = NGUITools.AddChild(this.GoBase);
                parent.name = "name";
            }
            parent.transform.localPosition = new Vector3(0f, height, 0f);
            GameObject healthView = HudView.Instance.AddItem("health", parent.transform, HudView.Type.Monster, 18, new Vector3());
            this.InitHealthView(healthView);
            this.Controller.GoHealth = healthView;
        }

        public override void InitHealthView(GameObject healthView)
        {
            this._healthSlider = NGUITools.FindInChild<UISlider>(healthView, "health");
            NGUITools.FindInChild<UISprite>(healthView, "health/foreground").spriteName = "hp6";
            ElfVo vo = (ElfVo) this.Vo;
            if (vo != null)
            {
                this._healthSlider.value = (vo.CurHp * 1f) / ((float) vo.Hp);
            }
            this.UpdateGoodsNum();
            healthView.SetActive(true);
        }

        /// <summary>
        /// The null check is needed because effectController exists only once AddScript has run.
        /// </summary>
        internal void setEffectVisible(bool value = true)
        {
            if (this.effectController != null)
            {
                this.effectController.SetVisible(value);
            }
        }

        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            base.SetVo(vo, true);
            ConvoyVo convoyVo = ((ElfVo) vo).ConvoyVo;
            // model_radio is read as a percentage, so a value of 150 scales the base by 1.5 on
            // every axis.
            float num = convoyVo.model_radio * 0.01f;
            base.GoBase.transform.localScale = new Vector3(num, num, num);
        }

        public void UpdateGoodsNum()
        {
            ElfVo meVoByType = base.GetMeVoByType<ElfVo>();
            if (meVoByType != null)
            {
                // Shows the goods left from a starting stock of 5; for example, 2 robberies give
                // x3.
                this._goodsNumLabel.text = string.Format("x{0}", 5 - meVoByType.RobbedTimes);
            }
        }
    }
}
