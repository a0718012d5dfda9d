/*
 * Sets up a guard's display object. When the root has no BaseControler yet, it adds one, attaches
 * a GuardBaseController fed with the guard's data, that base controller and the cloth's ActionMgr,
 * and adds the guard effect component to the cloth.
 */
namespace com.u3d.bases.display
{
    using com.game;
    using com.game.module.map;
    using com.game.vo;
    using com.u3d.bases.controller;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using UnityEngine;

    public class GuardDisplay : ActionDisplay
    {
        public GuardEffectControler effectControler;

        protected override void AddScript(GameObject go)
        {
            // This check makes the setup run once per root object; a second call on the same
            // object adds nothing.
            if (go.GetComponent<BaseControler>() == null)
            {
                this.Controller = go.AddComponent<BaseControler>();
                this.Controller.Me = this;
                GuardBaseController controller = go.AddComponent<GuardBaseController>();
                controller.guardVo = base.GetMeVoByType<GuardVo>();
                controller.baseControler = this.Controller;
                controller.actionMgr = this.GoCloth.GetComponent<ActionMgr>();
                this.effectControler = NGUITools.AddMissingComponent<GuardEffectControler>(this.GoCloth);
                this.BoxCollider = this.GoCloth.GetComponent<BoxCollider>();
                this.BoxCollider.enabled = false;
            }
        }
    }
}
