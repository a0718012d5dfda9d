/*
 * Builds the display for a dropped item. It gives the root a BaseControler with action event
 * handling and turns off the cloth collider. Unless auto pickup is disabled, it also attaches a
 * follow effect, whose controller is cleared again on Dispose.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.data;
    using com.game.module.effect;
    using com.game.vo;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using UnityEngine;
    public class DropDisplay : PlayerDisplay
    {
        private EffectControler _dropThingEffect;

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<BaseControler>() == null)
            {
                this.Controller = go.AddComponent<BaseControler>();
                this.Controller.Me = this;
                // Reuses an existing ActionEventController on the cloth and adds one only when
                // none is present.
                this.Controller.ActionEventController = this.GoCloth.GetComponent<ActionEventController>() ?? this.GoCloth.AddComponent<ActionEventController>();
                this.BoxCollider = this.GoCloth.GetComponent<BoxCollider>();
                this.BoxCollider.enabled = false;
                if (!this.cannotAutoPick)
                {
                    // The effect arrives through a callback, so the display may already be gone
                    // when it runs; the callback handles that case.
                    EffectMgr.Instance.CreateMainFollowEffect("20031", this.GoBase, Vector3.zero, true, null, delegate (GameObject obj) {
                        if (obj != null)
                        {
                            this._dropThingEffect = obj.GetComponent<EffectControler>();
                            // A null GoBase here means the drop was torn down while the effect
                            // loaded, so the effect is cleared at once instead of being kept.
                            if (base.GoBase == null)
                            {
                                this._dropThingEffect.Clear(true);
                                this._dropThingEffect = null;
                            }
                            else
                            {
                                // The effect borrows the local player's SkillController from the
                                // map.
                                this._dropThingEffect.Effect.SkillController = AppMap.Instance.me.Controller.SkillController;
                            }
                        }
                    }, true, false, true);
                }
            }
        }

        public override void Dispose()
        {
            if (this._dropThingEffect != null)
            {
                this._dropThingEffect.Clear(true);
            }
            this._dropThingEffect = null;
            base.Dispose();
        }

        protected override string SortingLayer =>
            "Player";
    }
}
