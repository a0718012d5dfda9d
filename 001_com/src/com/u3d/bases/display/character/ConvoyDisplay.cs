/*
 * Builds the display for a convoy escort unit from a ConvoyTaskVo. CreateConvoy derives the model
 * id and asset bundle paths from SysTaskConveyVo, then SetVo applies the base setup and scales
 * GoBase by model_ratio. AddScript attaches an ActionControler, convoy AI and be-attacked
 * controllers and a guard effect on the cloth object. It also starts a coroutine that adds a head
 * label after one second.
 */
using System.Collections;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    public class ConvoyDisplay : ActionDisplay
    {
        public GuardEffectControler effectController;

        public ConvoyDisplay()
        {
        }

        public void SetVo(DisplayVo vo)
        {
            base.SetVo(vo, true);
            // vo must be a ConvoyTaskVo with SysTaskConveyVo set. model_ratio is read as a
            // percentage, so 150 gives a uniform scale of 1.5.
            var mConvoyVo = vo as ConvoyTaskVo;
            var tConvoy = mConvoyVo.SysTaskConveyVo;
            var scale = tConvoy.model_ratio * 0.01f;
            GoBase.transform.localScale = new Vector3(scale, scale, scale);
        }

        public static ConvoyDisplay CreateConvoy(ConvoyTaskVo vo)
        {
            var convoy = new ConvoyDisplay();
            vo.ModelID = vo.SysTaskConveyVo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.SysTaskConveyVo.model + "/Model/" + vo.SysTaskConveyVo.model +
                          ".assetbundle";
            // The material bundle name uses the print field in place of the model number.
            vo.Mapping = "Model/Monster/" + vo.SysTaskConveyVo.model + "/FBX/Materials/" + vo.SysTaskConveyVo.print +
                         ".assetbundle";
            convoy.SetVo(vo);

            return convoy;
        }

        protected override void AddScript(GameObject go)
        {
            var tConvoy = (GetVo() as ConvoyTaskVo).SysTaskConveyVo;
            // Nothing is attached if an ActionControler already exists on the object.
            if (go.GetComponent<ActionControler>() != null)
                return;
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            var aiController = go.AddComponent<ConvoyAiController>();
            // The AI controller takes its move speed from the convoy config.
            aiController.SetMoveSpeed(tConvoy.speed);
            aiController.ActionController = (object) Controller as ActionControler;
            aiController.MeController = (object) Controller as ActionControler;
            Controller.AiController = aiController;
            var beAttackedController = go.AddComponent<BeAttackedControllerBase>();
            beAttackedController.meController = (object) Controller as ActionControler;
            Controller.BeAttackedController = beAttackedController;
            // AddMissingComponent reuses a GuardEffectControler already on GoCloth or adds one.
            // The effect starts out visible.
            effectController = NGUITools.AddMissingComponent<GuardEffectControler>(GoCloth);
            effectController.SetVisible(true);

            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = false;
            // The coroutine is started through Controller because this display class is not a
            // MonoBehaviour and cannot run it itself.
            Controller.StartCoroutine(CreateShowHeadInfo());
        }

        private void DataUpdate(int code)
        {
        }


        private IEnumerator CreateShowHeadInfo()
        {
            // After one second it adds an NPC-type HUD item with the unit's name, passing 18 and a
            // zero offset.
            yield return new WaitForSeconds(1.0f);
            GameObject wHudView = HudView.Instance.AddItem(Vo.Name, Controller.gameObject.transform, HudView.Type.Npc,
                18, Vector3.zero);
        }

        internal void setEffectVisible(bool value = true)
        {
            // Does nothing before AddScript has set effectController.
            if (effectController != null)
            {
                effectController.SetVisible(value);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
