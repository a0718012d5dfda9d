/*
 * Builds a trap's scene object from its TrapVo. AddScript adds a BaseControler and, when the trap
 * asks for one, a TrapController. It also starts a skill effect for four trap types and shows a
 * name label after one second. Another one-second timer plays the configured animation. The
 * effect's creation callback passes the spawned object to the TrapController when one exists.
 * SetVo scales GoBase from the data's model_radio, and Dispose releases the TrapController before
 * the base display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.vo;
using com.game.module.effect;
using com.game.utils;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using com.u3d.bases.controller;
using com.u3d.bases.debug;
using UnityEngine;
using XLua;
using com.game.data;

namespace com.u3d.bases.display.character
{
    [Hotfix]
    public class TrapDisplay : ActionDisplay
    {
        private TrapController _trapController;
        /// <summary>
        /// Layer handed to HudView when the trap's name label is created.
        /// </summary>
        private const int DEFAULT_LAYER = 18;

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        public TrapVo GetTrapVo()
        {
            return Vo as TrapVo;
        }

        public TrapController trapController
        {
            get { return _trapController; }
        }

        protected override void AddScript(GameObject go)
        {
            // A BaseControler already on the object means setup has run, so nothing is added
            // twice.
            if (go.GetComponent<BaseControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
            var trapVo = GetTrapVo();
            // Without NeedControlScript, _trapController stays null, which is why
            // EffectCreateCallback and Dispose check it.
            if (trapVo.NeedControlScript)
            {
                _trapController = NGUITools.AddMissingComponent<TrapController>(go);
                _trapController.trapVo = GetTrapVo();
                _trapController.SetCenterController(Controller);
            }
            int type = GetTrapVo().SysTrapVo.type;
            //只有以下4种类型的陷阱，需要绑定动作和特效
            if (type == (int)(SBSprite.TrapType.HIDDEN_SHOW) || type == (int)(SBSprite.TrapType.BRING_HUD) ||
                type == (int)(SBSprite.TrapType.ASSIST) || type == (int)(SBSprite.TrapType.THORN))
            {
                AddDisplay(go);
            }
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            if (GetTrapVo().SysTrapVo.show_name)
            {
                Controller.StartCoroutine(showName());
            }
            GoCloth.transform.localScale = Vector3.one;
            // Turns GoBase around the vertical axis by the configured angle, in degrees.
            GoBase.transform.rotation = Quaternion.AngleAxis(trapVo.SysTrapVo.angle, Vector3.up);

            Animation anim = go.transform.GetChild(0).transform.GetComponent<Animation>();
            // One second later, plays SysTrapVo.action only if the first child's Animation has a
            // state with that exact name. Otherwise nothing plays.
            vp_Timer.In(1f, () =>
            {
                if (anim != null)
                {
                    foreach (AnimationState item in anim)
                    {
                        if (item.name == (GetTrapVo().SysTrapVo.action))
                        {
                            anim.Play(GetTrapVo().SysTrapVo.action);
                        }
                    }
                }
            });
        }


        private IEnumerator showName()
        {
            yield return new WaitForSeconds(1);
            // A destroyed controller tests false, so no label is added if the trap went away
            // during the wait.
            if (Controller)
            {
                GameObject trapName = NGUITools.AddChild(Controller.gameObject);
                GameObject uiHud = HudView.Instance.AddItem(GetTrapVo().SysTrapVo.name, trapName.transform, HudView.Type.Npc, DEFAULT_LAYER);
            }
            
        }

        private void AddDisplay(GameObject go)
        {
            var trapVo = GetTrapVo();
            var effect = new Effect
            {
                URL = UrlUtils.GetMainEffectUrl(trapVo.SysTrapVo.res.ToString()),
                Target = go,
                NeedCache = true,
                AutoDestroy = true,
                CreatedCallback = EffectCreateCallback,
                DelayTime = (float)trapVo.SysTrapVo.delay / 1000
            };

            com.game.module.effect.EffectMgr.Instance.CreateSkillEffect(effect);
        }

        private void EffectCreateCallback(GameObject obj)
        {
            // The effect can be created for traps that have no TrapController, and then the object
            // is not handed on.
            if (_trapController != null)
            {
                _trapController.SetEffectGameObject(obj);
            }
        }


        public override void Dispose()
        {
            if (_trapController != null)
            {
                _trapController.Dispose();
            }
            _trapController = null;
            base.Dispose();
        }

        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            base.SetVo(vo);
            var trap = vo as TrapVo;
            var data = trap.SysTrapVo;
            // model_radio is a percentage, so 150 gives a uniform scale of 1.5 and 100 keeps the
            // model's size.
            var scale = (float)data.model_radio * 0.01f;
            GoBase.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
