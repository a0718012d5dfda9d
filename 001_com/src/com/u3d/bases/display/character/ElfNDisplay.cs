/*
 * Displays an elf that may carry a trailing effect. AddScript adds an ActionControler and an
 * ElfNAiController fed with the elf's data and the cloth's ActionMgr, then loads an effect onto a
 * bone named in the elf's info. DisposeEffect destroys the held effect and runs before the load,
 * so an earlier instance is dropped first.
 */
namespace com.u3d.bases.display.character
{
    using com.game.manager;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.controller;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using System;
    using UnityEngine;

    public class ElfNDisplay : ActionDisplay
    {
        /// <summary>
        /// Must be true before AddScript runs for the trailing effect to be loaded.
        /// </summary>
        public bool IsTrailing = false;
        public GameObject m_EffectObj;
        public GameObject m_EffectPos;

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<ActionControler>() == null)
            {
                this.Controller = go.AddComponent<ActionControler>();
                this.Controller.Me = this;
                ElfNAiController controller = go.AddComponent<ElfNAiController>();
                controller.m_ElfNVo = base.GetMeVoByType<ElfNVo>();
                controller.baseControler = this.Controller;
                controller.m_actionMgr = this.GoCloth.GetComponent<ActionMgr>();
                this.BoxCollider = this.GoCloth.GetComponent<BoxCollider>();
                this.BoxCollider.enabled = false;
                this.DisposeEffect();
                this.m_EffectPos = NGUITools.FindChild(this.GoCloth, controller.m_ElfNVo.ElfNInfo.bone_path);
                // Loads only when the bone exists, the info names a positive effect id and
                // trailing is enabled.
                if ((this.m_EffectPos != null) && ((controller.m_ElfNVo.ElfNInfo.effect > 0) && this.IsTrailing))
                {
                    Debug.Log("拖尾");
                    AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(controller.m_ElfNVo.ElfNInfo.effect.ToString()), delegate (GameObject obj) {
                        // Checked again because the asset arrives later and the bone may be gone
                        // by then.
                        if (this.m_EffectPos != null)
                        {
                            this.m_EffectObj = UnityEngine.Object.Instantiate(obj);
                            ModelEffectManager.ReloadShader(this.m_EffectObj);
                            // Parenting to the bone with a zeroed local transform places the
                            // effect exactly on the bone and makes it move with it.
                            this.m_EffectObj.transform.parent = this.m_EffectPos.transform;
                            NGUITools.SetLayer(this.m_EffectObj, this.m_EffectPos.layer);
                            this.m_EffectObj.transform.localPosition = Vector3.zero;
                            this.m_EffectObj.transform.localScale = Vector3.one;
                            this.m_EffectObj.transform.localEulerAngles = Vector3.zero;
                            // Each particle system, inactive ones included, is stopped, has its
                            // start size and speed multiplied by the effect's world x scale, and
                            // is restarted; with x 0.5, a start size of 2 becomes 1.
                            float x = this.m_EffectObj.transform.lossyScale.x;
                            ParticleSystem[] componentsInChildren = this.m_EffectObj.GetComponentsInChildren<ParticleSystem>(true);
                            foreach (ParticleSystem system in componentsInChildren)
                            {
                                system.Stop();
                                system.startSize *= x;
                                system.startSpeed *= x;
                                system.Play();
                            }
                        }
                    }, null, true, true, false);
                }
                else
                {
                    Debug.Log("没找到" + controller.m_ElfNVo.ElfNInfo.bone_path);
                }
            }
        }

        public void DisposeEffect()
        {
            if (this.m_EffectObj != null)
            {
                UnityEngine.Object.Destroy(this.m_EffectObj);
            }
            this.m_EffectObj = null;
        }
    }
}
