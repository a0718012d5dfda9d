/*
 * Builds the display for the character this code calls me. It wires a MeControler and its
 * sub-controllers onto the game object, and shares one SkillController between the controller and
 * the ActionEventController on GoCloth. It loads two effects asynchronously: a foot effect kept
 * per instance, and a run effect held in a static field whose visibility follows whether GoMount
 * exists. Direction changes trigger a RoleMode status send when the map needs sync, and death ends
 * any collecting in progress.
 */
using com.game.module.test;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.Public.Message;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using UnityEngine;
using com.game.utils;
using com.game.data;
using com.game.module.effect;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game;
using com.game.sound;
using com.game.module.test;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.consts;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game.module.Activity;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.module.Task;
using Proto;
using UnityEngine;
using com.game.Public.Message;

namespace com.u3d.bases.display.character
{
    public class MeDisplay : PlayerDisplay
    {
        private GameObject _footEffect;
        /// <summary>
        /// Static, so it is shared by every MeDisplay: each completed load overwrites it, and
        /// InitNameObj on any instance toggles it.
        /// </summary>
        private static GameObject effectRun;

        public MeDisplay()
            : base()
        {
        }

        protected override string SortingLayer { get { return "Player"; } }

        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            // Whatever the caller passes, reset always reaches the base as true.
            base.SetVo(vo, true);
        }

        protected override void AddScript(GameObject go)
        {
            // If a MeControler already exists it is reused, and the sub-controllers and data
            // handler below are not added again.
            base.Controller = go.GetComponent<MeControler>();

            bool notAdd = false;

            if (base.Controller == null)
            {
                // notAdd is true only when the controller was created here, which gates all
                // one-time wiring further down.
                notAdd = true;
                base.Controller = go.AddComponent<MeControler>();
                (base.Controller as MeControler).Me = this;

                // At this point ActionEventController is still unset, so ResetSkillController
                // skips its last step; the skill controller is instead linked to acc a few lines
                // below.
                ResetSkillController();
            }

            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            // The cloth collider starts disabled.
            BoxCollider.enabled = false;

            // Reuses an existing ActionEventController if there is one and gives it the current
            // skill controller, so action events reach that skill controller.
            ActionEventController acc = GoCloth.GetComponent<ActionEventController>() ?? GoCloth.AddComponent<ActionEventController>();
            acc.SkillController = base.Controller.SkillController;
            base.Controller.ActionEventController = acc;

            if (notAdd)
            {
                // Each sub-controller is given a back-reference to the main controller and is
                // registered on it, so the controllers can reach one another through it.
                PlayerMoveController move = go.AddComponent<PlayerMoveController>() as PlayerMoveController;
                base.Controller.MoveController = move;

                PlayerAttackController attack = go.AddComponent<PlayerAttackController>() as PlayerAttackController;
                attack.MeController = base.Controller as ActionControler;
                base.Controller.AttackController = attack;

                PlayerBeAttackedController beAttacked = go.AddComponent<PlayerBeAttackedController>() as PlayerBeAttackedController;
                beAttacked.meController = base.Controller as ActionControler;
                base.Controller.BeAttackedController = beAttacked;

                PlayerDeathController death = go.AddComponent<PlayerDeathController>() as PlayerDeathController;
                death.MeController = base.Controller as ActionControler;
                base.Controller.DeathController = death;

                MeAiController ai = go.AddComponent<MeAiController>() as MeAiController;
                ai.MeController = base.Controller as MeControler;
                base.Controller.AiController = ai;

                GetMeVoByType<PlayerVo>().Controller = base.Controller as ActionControler;
                // This subscribes only when the controller was newly added, so repeated AddScript
                // calls do not stack handlers.
                GetMeVoByType<PlayerVo>().DataUpdatedHandler += MyDataUpdate;
            }
        }

        public void StopAI()
        {
            if (Controller != null)
            {
                // Full AI and half AI are both switched off before the character is forced to
                // Idle, so neither mode can drive it afterwards.
                Controller.AiController.SetAi(false);
                (Controller.AiController as MeAiController).SetHalfAi2(false, false);
                Controller.ACTControler.SetState(ActState.Idle);
            }
        }

        public void ShowFootEffect()
        {
            if (_footEffect == null)
            {
                string url = UrlUtils.GetMainEffectUrl("20022");
                // On first use the effect is instantiated in LoadFootEffectBack; later calls only
                // reactivate the existing instance.
                AssetManager.Instance.LoadAsset<GameObject>(url, LoadFootEffectBack);
            }
            else
            {
                _footEffect.SetActive(true);
            }
        }

        public void HiddenFootEffect()
        {
            if (_footEffect != null)
            {
                _footEffect.SetActive(false);
            }
        }

        public override GameObject InitNameObj()
        {
            // The run effect is shown only while there is no mount object.
            if (effectRun != null)
                effectRun.SetActive(GoMount == null);
            return base.InitNameObj();
        }

        private void LoadFootEffectBack(GameObject footObject)
        {
            _footEffect = GameObject.Instantiate(footObject) as GameObject;
            ModelEffectManager.ReloadShader(_footEffect);
            if (_footEffect != null)
            {
                // Parenting to GoBase at local zero keeps the effect under the character as it
                // moves.
                _footEffect.transform.parent = GoBase.transform;
                _footEffect.transform.localPosition = Vector3.zero;
            }
        }

        public override void ChangeDire(int dire)
        {
            // CurDire must be read before base.ChangeDire updates it; comparing afterwards would
            // always find no change.
            bool isChanged = dire != CurDire;
            base.ChangeDire(dire);

            // Status is sent only for a real direction change and only on maps whose parser asks
            // for sync.
            if (isChanged && MapParser.Instance.NeedSyn)
            {
                Singleton<RoleMode>.Instance.SendStatuChange();
            }
        }

        public BaseRoleVo GetVo()
        {
            return Vo as BaseRoleVo;
        }

        public override void Death()
        {
            base.Death();

            // Dying while collecting ends the collection, using the id held by CollectView.
            if (Singleton<CollectMode>.Instance.IsCollecting())
            {
                Singleton<CollectMode>.Instance.CollectOut(Singleton<CollectView>.Instance.collectId);
            }
        }

        internal void SetEffectRun()
        {
            // The lambda captures this, so the static callback knows which display to attach to.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20058"), o =>
            {
                effectLoadComplete(o, this);
            });
        }
        private static void effectLoadComplete(GameObject go, MeDisplay me)
        {
            // GoBase is tested with Unity's object truthiness, so a destroyed base also skips the
            // attachment.
            if (go != null && me != null && me.GoBase)
            {
                effectRun = GameObject.Instantiate(go) as GameObject;
                CommonEffectControler.DoGameObject(effectRun, UrlUtils.GetMainEffectUrl("20058"));
                effectRun.transform.parent = me.GoBase.transform;
                effectRun.transform.localPosition = Vector3.zero;
                // Visibility is taken from AppMap.Instance.me's mount, not from the me argument.
                effectRun.SetActive(AppMap.Instance.me != null && AppMap.Instance.me.GoMount == null);
            }

        }

        public void ResetSkillController()
        {
            // Without GoBase the skill controller is left as it was.
            if (GoBase == null)
            {
                return;
            }
            SkillController skillCtrl = GoBase.GetComponent<SkillController>();
            // An existing SkillController on GoBase is reused, then relinked and re-initialised.
            if (skillCtrl == null)
                skillCtrl = GoBase.AddComponent<SkillController>();
            base.Controller.SkillController = skillCtrl;
            base.Controller.SkillController.MeController = Controller as PlayerControler;
            base.Controller.SkillController.Init();

            if (base.Controller.ActionEventController != null)
            {
                base.Controller.ActionEventController.SkillController = base.Controller.SkillController;
            }
        }

        public void ResetReplaceSkin()
        {
            if (Controller != null)
            {
                GameObject obj = Controller.gameObject;
                int childCount = obj.transform.childCount;
                Transform tf = null;
                for (int i = 0; i < childCount; i++)
                {
                    tf = obj.transform.GetChild(i);
                    // Only the first child tagged Replace matters; finding one reapplies fashion,
                    // weapon, wing, mount and mask from the vo.
                    if (tf.tag == "Replace")
                    {
                        BaseRoleVo tpl = GetVo();
                        if (tpl != null)
                        {
                            ChangeFashion(tpl.fashionId, tpl.FashionStar, null, true);
                            ChangeWeapon(tpl.WeaponId, tpl.WeaponStar, true);
                            ChangeWing(tpl.WingId, tpl.WingStar, true);
                            ChangeMount(tpl.MountId, tpl.MountGrade, 0, 0, true);
                            ChangeMask(tpl.MaskId, true);
                        }
                        break;
                    }
                }
            }
        }

        internal void ClearController()
        {
            if (Controller != null)
            {
                MeControler mc = Controller as MeControler;
                // Controller may not be a MeControler, in which case the cast yields null and
                // nothing is cleared.
                if (mc != null)
                {
                    mc.Clear();
                }
            }
        }
    }

}
