/*
 * Runs a pet's talent skill and its passive special effects. Start reads the pet, its master and
 * the skill tables through MeController and spawns the start effects. Each frame Update ends a
 * timed body change, runs the revive countdown while the pet has no HP, and once a second runs the
 * area buff and periodic heal checks. Combat code calls UseTalentSkill, PetAttackOther,
 * PetBeAttack and the static helpers. Effects live in _trumpVo.trumpSpecialEffects, keyed by
 * TrumpSpecialType. The value and effectTime of an entry act as counters and timers. On synced
 * maps, most changes are applied and reported only for the local player's pet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Hud;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Trump;
using Com.Game.Module.Copy;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class TrumpTalentSkillController : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance. GetMinFollowId returns the current value and then increments
        /// it, so the first call returns 1, the next 2, and so on.
        /// </summary>
        private static uint minFollowId = 1;

        public static uint GetMinFollowId()
        {
            return minFollowId++;
        }

        public float LastAttackTime;

        /// <summary>
        /// Must be set before Start runs. Every method reaches the pet's display, vo and skill
        /// controller through it.
        /// </summary>
        public ActionControler MeController;
        /// <summary>
        /// The master, pet and skill fields are filled in Start. _talentSkillActionVo stays null
        /// when the talent skill id has no base skill entry.
        /// </summary>
        private PlayerDisplay _masterDisplay;
        private PlayerVo _masterVo;
        private TrumpVo _trumpVo;
        private PetDisplay _petDisplay;
        private SysSkillBaseVo _talentSkillVo;
        private SysSkillActionVo _talentSkillActionVo;
        private bool isAutoUse = false;

        private bool isFlying = false;
        /// <summary>
        /// True when the master is the very MeVo.instance object. Many checks use it to decide
        /// whether this client applies and reports an effect on a synced map.
        /// </summary>
        private bool _isMyPet = false;

        /// <summary>
        /// Filled by LoadEffect as start effects are created. OnDestroy clears these effects.
        /// </summary>
        List<EffectControler> effects;

        /// <summary>
        /// Time.time at which the pet revives. A value of 0 means no countdown is pending. PetDead
        /// sets it, and Relive and BeginRelive reset it to 0.
        /// </summary>
        public float reliveEndTime;
        /// <summary>
        /// Length of the whole countdown in seconds. DoReliveLogic divides by it to get the
        /// fraction left for the pet view.
        /// </summary>
        public float reliveTime = 1;

        /// <summary>
        /// Time.time of the last once-per-second check in Update.
        /// </summary>
        private float lastCheck = 0;

        /// <summary>
        /// Enemies that received the area buff from CheckScopeReduceAttack. They are kept so the
        /// buff can be removed once they leave the radius.
        /// </summary>
        private List<ActionDisplay> reduceAttackTargets = new List<ActionDisplay>();

        private int index;
        private List<int> methods;
        /// <summary>
        /// Toggled by DoMyChangeBody. While it is true, Update compares bodyChangeEndtime with
        /// Time.time to end the transformation.
        /// </summary>
        private bool _isChangeBody = false;
        private float bodyChangeEndtime;
        /// <summary>
        /// Set while the local player's model is reloading for a body change. DoMyChangeBody
        /// refuses to toggle until ChangeBodyCallback clears it.
        /// </summary>
        public bool isChangeingBody = false;

        /// <summary>
        /// Flight state used by UseTalentSkill2 and the Shoot coroutine. Speeds are in units per
        /// second because Shoot multiplies them by Time.deltaTime.
        /// </summary>
        private bool move;
        private Vector3 targetPos;
        private float speed = 150;
        private float speedMin = 80;
        private float speedMax = 400;
        private float speedDelta = 35;
        private float distanceToTarget;//target离自己的横向距离  

        /// <summary>
        /// Reusable buffer of PHurt records. It is cleared before each use and sent in one batch
        /// through SkillMode when not empty.
        /// </summary>
        private List<PHurt> damageList = new List<PHurt>();

        public void Update()
        {
            // Once the transformation time has run out, it is reverted right away if the master
            // display or controller is gone, or if the master's action state is 0, 1 or 11.
            // Otherwise the end time stays in the past, so this branch is retried on every later
            // frame until the state allows the revert.
            if (this._isChangeBody && this.bodyChangeEndtime <= Time.time)
            {
                if (this._masterDisplay == null || this._masterDisplay.Controller == null || this._masterDisplay.Controller.ACTControler.State == 1 || this._masterDisplay.Controller.ACTControler.State == 0 || this._masterDisplay.Controller.ACTControler.State == 11)
                {
                    this.DoMyChangeBody();
                }
                else
                {
                    MeAiController mc = this._masterDisplay.Controller.AiController as MeAiController;
                    if (mc != null && mc.isHalfAi)
                    {
                        mc.SetHalfAi2(false, false);
                    }
                }
            }
            // A pet with no HP skips the periodic checks below. Only the revive countdown runs for
            // it.
            if (this._trumpVo.CurHp <= 0)
            {
                this.DoReliveLogic();
                return;
            }
            // Throttles the checks to at most once a second. Because lastCheck starts at 0, the
            // first check runs once Time.time reaches 1.
            if (Time.time - this.lastCheck >= 1)
            {
                this.lastCheck = Time.time;
                // On local maps every pet runs these checks. On synced maps only the local
                // player's pet runs them on this client, so other players' pets are skipped here.
                if (!MapParser.Instance.NeedSyn || this._isMyPet)
                {
                    this.CheckScopeReduceAttack();
                    this.CheckInternalAddHp();
                    this.CheckInternalAddMasterHp();
                    this.CheckInternalAddPetMasterHp();
                }
            }
        }

        public void Start()
        {
            // Unity calls Start before the first Update, so every field Update reads is set here
            // first.
            _trumpVo = MeController.GetMeVoByType<TrumpVo>();
            _petDisplay = MeController.GetMeByType<PetDisplay>();
            _talentSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_trumpVo.talentSkill);
            if (_talentSkillVo != null)
            {
                // The action entry is looked up only when the base skill exists. It is used later
                // for the target effect ids in tar_eff.
                _talentSkillActionVo = BaseDataMgr.instance.GetSysSkillActionVo(_talentSkillVo.skill_group);
            }
            _masterVo = _trumpVo.MasterVo;
            _masterDisplay = _trumpVo.MasterDisplay;
            // A reference comparison with the local player's vo. It decides _isMyPet for the whole
            // life of the component.
            _isMyPet = _masterVo == MeVo.instance;
            effects = new List<EffectControler>();
            // For each special effect entry with a positive startEffect, a follow effect is
            // attached to the pet's cloth object.
            foreach (var key in _trumpVo.trumpSpecialEffects.Keys)
            {
                List<TrumpSpecialEffectVo> list = _trumpVo.trumpSpecialEffects[key];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].startEffect > 0)
                    {
                        GameObject parent = MeController.Me.GoCloth;
                        ActionDisplay ad = MeController.Me as ActionDisplay;
                        BoxCollider boxCollider = ad.BoxCollider;
                        // k is the bottom of the box collider in local space, the center minus
                        // half the height. For example, center.y 1 and size.y 2 give 0. k is then
                        // scaled by the cloth's y scale and raised by 0.1 so the effect sits just
                        // above the feet.
                        float k = boxCollider.center.y - boxCollider.size.y / 2f;
                        float effectYOffset = k * ad.GoCloth.transform.localScale.y + 0.1f;
                        Vector3 effectOffset = new Vector3(0, effectYOffset, 0);
                        // The numeric effect id is passed as its string name. LoadEffect is the
                        // callback, so each created effect is recorded in effects and cleared in
                        // OnDestroy.
                        EffectMgr.Instance.CreateMainFollowEffect(list[i].startEffect.ToString(), parent, effectOffset, false, null, LoadEffect, true, false, true);
                    }
                }
            }
            AddAroundSkillEffect();
        }

        private void LoadEffect(GameObject obj)
        {
            // A null object is ignored. The stored component can still be null if the object has
            // no EffectControler, and OnDestroy skips such entries.
            if (obj != null)
            {
                effects.Add(obj.GetComponent<EffectControler>());
            }
        }

        public void AddAroundSkillEffect()
        {
            // Shows the effect of every special effect entry with a positive skillId through the
            // pet's SkillController. It runs from Start and again after a revive, to restore these
            // effects on the re-shown model.
            if (_trumpVo != null && _trumpVo.trumpSpecialEffects.Count > 0)
            {
                foreach (var key in _trumpVo.trumpSpecialEffects.Keys)
                {
                    List<TrumpSpecialEffectVo> list = _trumpVo.trumpSpecialEffects[key];
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].skillId > 0)
                        {
                            SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)list[i].skillId);
                            // The action data is fetched by the base skill's skill_group, in the
                            // same way Start fetches the talent skill's action data.
                            SysSkillActionVo actionVo = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", skillBaseVo.skill_group);
                            MeController.SkillController.ShowSkillEffect(actionVo, skillBaseVo);
                        }
                    }
                }
            }
        }

        #region Relive
        private void DoReliveLogic()
        {
            // Only acts while a countdown is pending, the countdown has a positive length and the
            // master is alive. While the master is dead nothing happens. Once the master is alive
            // again and the end time has already passed, the pet revives on the next check.
            if (reliveEndTime > 0 && reliveTime > 0 && _masterVo.CurHp > 0)
            {
                if (Time.time >= reliveEndTime)
                {
                    Relive();
                }
                else
                {
                    // For example, with reliveTime 5 and 2.3 seconds left, the local player's pet
                    // view gets the fraction 0.46 and 3 whole seconds (rounded up).
                    float leftTime = reliveEndTime - Time.time;
                    if (_masterVo.Id == MeVo.instance.Id)
                    {
                        BattleView.Instance.PetView.UpdatePetRelive((uint)_trumpVo.Id, leftTime / reliveTime, (int)Math.Ceiling(leftTime));
                    }
                }
            }
        }

        public void Relive()
        {
            // Re-reads the pet vo from MeController instead of using _trumpVo.
            TrumpVo trumpVo = MeController.GetMeVoByType<TrumpVo>();
            if (_masterVo == null)
            {
                // Fills _masterVo if Relive runs before Start has set it.
                _masterVo = MeController.GetMeVoByType<TrumpVo>().MasterVo;
            }
            // Only the local player's pet reports its restored HP to the server, hides the dead
            // marker and plays the revive effect.
            if (_masterVo != null && _masterVo.Id == MeVo.instance.Id)
            {
                TrumpControl.Instance.SendHpChange(trumpVo.Id, (uint)trumpVo.Hp);
                BattleView.Instance.PetView.HidePetDead((uint)trumpVo.Id);
                PetDisplay petDisplay = MeController.Me as PetDisplay;
                if (petDisplay != null)
                {
                    petDisplay.ShowReliveEffect();
                }
            }
            // Hides the death object, shows the model again and puts it into the "idel" action at
            // once, so the pet stands visible before its HP is restored.
            if (MeController.GoDeath != null)
            {
                MeController.GoDeath.SetActive(false);
            }
            MeController.Me.GoCloth.SetActive(true);
            MeController.ACTControler.SetImmediately("idel");
            MeController.Me.ShowFootShadow(true);
            MeController.trumpSkillController.AddAroundSkillEffect();
            // Restoring CurHp makes Update leave the revive path. Resetting reliveEndTime stops
            // DoReliveLogic from reviving the pet a second time.
            trumpVo.CurHp = trumpVo.Hp;
            reliveEndTime = 0;
        }

        public void BeginRelive()
        {
            // Same steps as Relive but without the revive effect, and with Hp passed to
            // SendHpChange without the uint cast.
            TrumpVo trumpVo = MeController.GetMeVoByType<TrumpVo>();
            if (_masterVo == null)
            {
                _masterVo = MeController.GetMeVoByType<TrumpVo>().MasterVo;
            }
            if (_masterVo != null && _masterVo.Id == MeVo.instance.Id)
            {
                TrumpControl.Instance.SendHpChange(trumpVo.Id, trumpVo.Hp);
                BattleView.Instance.PetView.HidePetDead((uint)trumpVo.Id);
            }
            if (MeController.GoDeath != null)
            {
                MeController.GoDeath.SetActive(false);
            }
            MeController.Me.GoCloth.SetActive(true);
            MeController.ACTControler.SetImmediately("idel");
            MeController.Me.ShowFootShadow(true);
            MeController.trumpSkillController.AddAroundSkillEffect();
            trumpVo.CurHp = trumpVo.Hp;
            reliveEndTime = 0;
        }

        public void PetDead()
        {
            // The revive delay comes from the map the local player is on, given in milliseconds.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            int leftSeconds = 0;
            if (mapVo.pet_revive > 0)
            {
                // For example, pet_revive 3000 gives an end time 3 seconds from now, reliveTime 3
                // and a countdown label of 3.
                reliveEndTime = Time.time + mapVo.pet_revive / 1000f;
                reliveTime = mapVo.pet_revive / 1000f;
                leftSeconds = (int)Math.Ceiling(reliveTime);
            }
            else
            {
                // With no revive delay, reliveTime is 0. DoReliveLogic then never revives the pet,
                // which stays dead until Relive or BeginRelive is called.
                reliveTime = 0;
            }
            // The dead marker is shown only for the local player's pet and only when the pet view
            // exists. leftSeconds stays 0 when there is no automatic revive.
            if (_masterVo.Id == MeVo.instance.Id && BattleView.Instance.PetView != null)
            {
                BattleView.Instance.PetView.ShowPetDead((uint)_trumpVo.Id, leftSeconds);
            }
        }
        #endregion

        #region Check
        public bool CheckCanUseTalentSkill(bool bAuto)
        {
            // Returns true for both values of bAuto.
            return true;
        }

        private void CheckScopeReduceAttack()
        {
            // Area buff around the pet. intArg1 is the radius in thousandths of a unit, because
            // the distance is multiplied by 1000; for example, 3000 covers enemies within 3 units.
            // intArg2 is the buff id, and intArg3 is passed as the second argument of AddBuff.
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.SCOPE_ERG_REDUCE_ATTACK))
            {
                TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.SCOPE_ERG_REDUCE_ATTACK][0];
                IList<ActionDisplay> enemyDisplays = MeController.SkillController.GetEnemyDisplay();
                foreach (ActionDisplay display in enemyDisplays)
                {
                    BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
                    // Skips enemies without a controller, with no HP, or marked by isNoBeAttack.
                    if (display.Controller == null || enemyVo.CurHp == 0 || enemyVo.isNoBeAttack())
                    {
                        continue;
                    }
                    float dis = Vector3.Distance(transform.position, display.Controller.transform.position);
                    if (dis * 1000 > specVo.intArg1)
                    {
                        continue;
                    }
                    // The buff id is looked up on the pet's own vo, not on the enemy. While the
                    // pet itself carries that buff, no enemy is buffed on this pass.
                    if (_trumpVo.GetBuffForBuffId((uint)specVo.intArg2) != null)
                    {
                        continue;//已经有该buff 或已经加入了 不再加buff
                    }
                    BuffMode.Instance.AddBuff((uint)specVo.intArg2, (uint)specVo.intArg3, display, false, MeController.Me);
                    // Each enemy is listed once, so a later pass can find it to remove the buff.
                    if (!this.reduceAttackTargets.Contains(display))
                    {
                        this.reduceAttackTargets.Add(display);
                    }
                }
                // Walks backwards so Remove does not skip the next entry. Enemies whose controller
                // is gone are only dropped from the list. Enemies now outside the radius also lose
                // the buff.
                for (int i = this.reduceAttackTargets.Count - 1; i >= 0; i--)
                {
                    ActionDisplay display= reduceAttackTargets[i];
                    if (display.Controller == null)
                    {
                        reduceAttackTargets.Remove(display);
                        continue;
                    }
                    float dis = Vector3.Distance(this.transform.position, display.Controller.transform.position);
                    if (dis * 1000 > specVo.intArg1)
                    {
                        BuffMode.Instance.RemoveBuff((uint)specVo.intArg2, display, false);
                        reduceAttackTargets.Remove(display);
                    }
                }
            }
        }

        private void CheckInternalAddHp()
        {
            // Periodic self heal of the pet. intArg1 is the interval in milliseconds, and
            // effectTime on the entry holds the time of the last heal.
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.INTERNAL_INCREASE_HP))
            {
                // If isNouseHp is true for the pet, no heal is done and the timer is not touched.
                if (_trumpVo.isNouseHp())
                {
                    return;
                }
                // The timer is only checked and advanced while the pet is alive and below full HP,
                // so a full pet heals as soon as it takes damage.
                if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp)
                {
                    TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.INTERNAL_INCREASE_HP][0];
                    if (Time.time - specVo.effectTime < specVo.intArg1 / 1000f)
                    {
                        return;
                    }
                    specVo.effectTime = Time.time;
                    int addHp = specVo.intArg3;
                    // When intArg2 is 1, intArg3 is a share of max HP in ten-thousandths. For
                    // example, Hp 5000 and intArg3 200 give ceil(100) = 100. Otherwise intArg3 is
                    // a flat amount.
                    if (specVo.intArg2 == 1)
                    {
                        addHp = (int)Math.Ceiling((uint)_trumpVo.Hp * specVo.intArg3 / 10000f);
                    }
                    // On synced maps the local player's pet reports the heal with kind 3 and the
                    // pet id before applying it locally.
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        BuffControl.Instance.BuffUpdateHpMp(3, (uint)_trumpVo.Id, 1, (uint)addHp);
                    }

                    // Clamps so CurHp never goes above Hp.
                    if ((uint)_trumpVo.CurHp + addHp < (uint)_trumpVo.Hp)
                    {
                        _trumpVo.CurHp += (uint)addHp;
                    }
                    else
                    {
                        _trumpVo.CurHp = _trumpVo.Hp;
                    }
                    Vector3 pos = this.transform.position;
                    // The floating text is placed above the pet at the height of its collider.
                    pos.y += (MeController.Me as PetDisplay).BoxCollider.size.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_100") + addHp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                }
            }
        }

        private void CheckInternalAddMasterHp()
        {
            // The same periodic heal applied to the master. Because the master's HP state is
            // checked before the timer, the interval is not used up while the master is full or
            // dead.
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.INTERNAL_INCREASE_MASTER_HP) && _masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp)
            {
                if (_masterVo.isNouseHp())
                {
                    return;
                }
                TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.INTERNAL_INCREASE_MASTER_HP][0];
                if (Time.time - specVo.effectTime < specVo.intArg1 / 1000f)
                {
                    return;
                }
                specVo.effectTime = Time.time;
                long addHp = specVo.intArg3;
                if (specVo.intArg2 == 1)
                {
                    // Percent mode as in CheckInternalAddHp, using the master's max HP. For
                    // example, Hp 20000 and intArg3 150 give 300.
                    addHp = (int)Math.Ceiling((float)((long)_masterVo.Hp * specVo.intArg3) / 10000f);
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    // The master is reported with kind 2 and id 0, whereas the pet heal uses kind
                    // 3 with the pet id.
                    BuffControl.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
                }

                // The sum is done in ulong, and the result is clamped to the master's max HP.
                if (_masterVo.CurHp + (ulong)addHp < _masterVo.Hp)
                {
                    _masterVo.CurHp += (uint)addHp;
                }
                else
                {
                    _masterVo.CurHp = _masterVo.Hp;
                }
                Vector3 pos = _masterDisplay.Controller.transform.position;
                pos.y += _masterDisplay.BoxCollider.size.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_200") + addHp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
            }
        }

        private void CheckInternalAddPetMasterHp()
        {
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.INTERNAL_PET_MASTER_INCREASE_HP))
            {
                // One timer drives both the master heal and the pet heal.
                TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.INTERNAL_PET_MASTER_INCREASE_HP][0];
                if (Time.time - specVo.effectTime < specVo.intArg1 / 1000f)
                {
                    return;
                }
                // The timer is advanced before the HP checks, so a tick where both are full or
                // dead still uses up the interval.
                specVo.effectTime = Time.time;
                if (_masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp && !_masterVo.isNouseHp())
                {
                    // Amount from intArg3, or in percent mode a ten-thousandths share of the
                    // master's max HP, rounded up.
                    int addHp = specVo.intArg3;
                    if (specVo.intArg2 == 1)
                    {
                        addHp = (int)Math.Ceiling((float)((long)_masterVo.Hp * specVo.intArg3) / 10000f);
                    }
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        BuffControl.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
                    }

                    if (_masterVo.CurHp + (ulong)addHp < _masterVo.Hp)
                    {
                        _masterVo.CurHp += (uint)addHp;
                    }
                    else
                    {
                        _masterVo.CurHp = _masterVo.Hp;
                    }
                    // The master's text is shown only when its display and controller still exist.
                    // The heal itself is applied either way.
                    if (_masterDisplay != null && _masterDisplay.Controller != null)
                    {
                        Vector3 pos = _masterDisplay.Controller.transform.position;
                        pos.y += _masterDisplay.BoxCollider.size.y;
                        HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_300") + addHp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                    }
                }
                // The pet heal is independent of the master heal. Both can fire on the same tick,
                // each scaled by its own max HP.
                if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp && !_trumpVo.isNouseHp())
                {
                    int addHp = specVo.intArg3;
                    if (specVo.intArg2 == 1)
                    {
                        addHp = (int)Math.Ceiling((float)((long)_trumpVo.Hp * specVo.intArg3) / 10000f);
                    }
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        BuffControl.Instance.BuffUpdateHpMp(3, (uint)_trumpVo.Id, 1, (uint)addHp);
                    }

                    if (_trumpVo.CurHp + (ulong)addHp < _trumpVo.Hp)
                    {
                        _trumpVo.CurHp += (uint)addHp;
                    }
                    else
                    {
                        _trumpVo.CurHp = _trumpVo.Hp;
                    }
                    Vector3 pos = this.transform.position;
                    pos.y += (MeController.Me as PetDisplay).BoxCollider.size.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_400") + addHp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                }
            }
        }

        private void CheckInternalHurt()
        {
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.INTERNAL_HURT))
            {
                TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.INTERNAL_HURT][0];
                if (specVo.effectTime > Time.time)
                {
                    return;
                }
                specVo.effectTime = Time.time + specVo.intArg1 / 1000f;
                damageList.Clear();
                IList<ActionDisplay> enemyDisplays = MeController.SkillController.GetEnemyDisplay();
                foreach (ActionDisplay display in enemyDisplays)
                {
                    BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
                    if (display.Controller == null || enemyVo.CurHp == 0 || enemyVo.isNoBeAttack())
                    {
                        continue;
                    }
                    float dis = Vector3.Distance(this.transform.position, display.Controller.transform.position);
                    if (dis * 1000 > specVo.intArg2)
                    {
                        continue;
                    }
                    ulong hurtHp = 0;
                    if (enemyVo.CurHp >= (ulong)specVo.intArg3)
                    {
                        enemyVo.CurHp -= (uint)specVo.intArg3;
                        hurtHp = (ulong)specVo.intArg3;
                    }
                    else
                    {
                        hurtHp = enemyVo.CurHp;
                        enemyVo.CurHp = 0;
                    }
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        PHurt damage = DamageCheck.Instance.GetSkillPDamage(enemyVo, this._petDisplay, hurtHp, 0, 0);
                        damageList.Add(damage);
                    }

                    if (enemyVo.CurHp == 0)
                    {
                        ActionVo action = new ActionVo();
                        action.ActionType = "death";
                        display.Controller.AttackController.AddAttackList(action);
                    }
                    else
                    {
                        display.Controller.AiController.AddHudView(false, false, false, false, specVo.intArg3, (long)enemyVo.CurHp, ColorConst.Blood, false, false);
                        display.StartShowModelBeAttackedEffect();
                    }
                }
                if (damageList.Count > 0)
                {
                    SkillMode.Instance.SendHeroSkillDamageList(damageList);
                }
            }
        }

        public bool IsSkillCdReady()
        {
            // Ready when the first cooldown slot of the pet's skill controller is zero or below.
            return MeController.SkillController.LeftCdTimes[0] <= 0;
        }        
        #endregion

        #region ChangeBody
        public bool DoMyChangeBody()
        {
            // Returns false without changing anything while a model reload is pending, while the
            // master display or its base object is missing, or while the master is already
            // transformed by a different pet.
            if (isChangeingBody)
            {
                return false;
            }
            if (_masterDisplay == null || _masterDisplay.GoBase == null)
            {
                return false;
            }
            if (_masterDisplay.ChangeBodyPet != null && _masterDisplay.ChangeBodyPet != MeController.Me)
            {
                return false;
            }
            // Flips the flag first, so one call both starts and ends a transformation depending on
            // the old state.
            _isChangeBody = !_isChangeBody;
            if (_isChangeBody)
            {
                int[] args = _talentSkillVo.spcArg;
                // spcArg[0] is the length in milliseconds. For example, 10000 makes Update end the
                // transformation 10 seconds later.
                bodyChangeEndtime = Time.time + args[0] / 1000f;
                _masterDisplay.ChangeBodyPet = MeController.Me as PetDisplay;
                PlayerVo vo = _masterVo;
                DisplayCreater.SetPetChangeVo(vo, _trumpVo.trumpId);
                // Only the local player waits for ChangeBodyCallback and blocks further toggles.
                // Other players get no load callback.
                if (vo == MeVo.instance)
                {
                    isChangeingBody = true;
                    vo.ModelLoadCallBack = ChangeBodyCallback;
                }
                else
                {
                    vo.ModelLoadCallBack = null;
                }
                _masterDisplay.ChangeBody(vo, true, 1, 1);
            }
            else
            {
                // Ending the transformation frees the master for other pets, then restores the
                // master's own model.
                _masterDisplay.ChangeBodyPet = null;
                PlayerVo vo = _masterVo;
                if (vo == MeVo.instance)
                {
                    isChangeingBody = true;
                    DisplayCreater.SetMeVoNoChange(vo, ChangeBodyCallback);
                }
                else
                {
                    DisplayCreater.SetMeVoNoChange(vo, null);
                }
                _masterDisplay.ChangeBody(vo, false, -1, 1);
            }
            return true;
        }

        private void ChangeBodyCallback(BaseDisplay player)
        {
            // Gives the skill view whether the master is transformed and the seconds left. This
            // value can be zero or negative when the callback follows a revert.
            MainView.Instance.skillView.MeChangeBody(_masterVo.ChangedBody, bodyChangeEndtime - Time.time);
            isChangeingBody = false;
            (player as PlayerDisplay).NoBeFind = false;
            if (player is MeDisplay && BattleMode.Instance.IsHalfAutoSystem)
            {
                player.Controller.AiController.SetHalfAi(true);
            }
            // If the player died during the reload, the die action is queued through a zero-delay
            // timer. HP is checked again inside the timer before the die action plays.
            if ((player as PlayerDisplay).GetMeVoByType<PlayerVo>().CurHp <= 0)
            {
                vp_Timer.In(0f, () =>
                {
                    if ((player as PlayerDisplay).GetMeVoByType<PlayerVo>().CurHp <= 0)
                    {
                        player.Controller.ACTControler.SetImmediately("die");
                        player.Controller.Me.ShowFootShadow(false);
                    }
                });
            }
            // When a win animation is waiting, a transformed master is reverted first. That revert
            // runs this callback again with ChangedBody false, and the win animation then plays on
            // a timer.
            if (AwardControl.Instance.bWaitPlayWinAnim)
            {
                if (_masterVo.ChangedBody)
                {
                    DoMyChangeBody();
                }
                else
                {
                    vp_Timer.In(0f, new vp_Timer.Callback(AwardControl.Instance.PlayWinAnim));
                }
            }
        }
        #endregion

        #region UseTalentSkill
        public void UseTalentSkill()
        {
            // Does nothing without a master display, master vo or talent skill, or while the
            // master is dead.
            if (_masterDisplay == null || _masterVo == null || _talentSkillVo == null || _masterVo.CurHp <= 0) return;

            // INTERNAL_HURT talents return here, before the switch and before any skill buffs.
            if (_talentSkillVo.spcID == (int)TrumpTalent.INTERNAL_HURT)
            {
                return;
            }

            switch (_talentSkillVo.spcID)
            {
                case (int)TrumpTalent.CHANGE_BODY:
                    // The transformation needs map permission. For the local player's pet it is
                    // also refused while the player is transformed with ChangedTriggerType 1.
                    if (!MapControl.Instance.CanChangeBody) return;
                    if (_isMyPet)
                    {
                        if (MeVo.instance.ChangedBody && MeVo.instance.ChangedTriggerType == 1)
                        {
                            return;
                        }
                        // Zooms to 90% of the map zoom over 0.2 seconds, then back to the full
                        // zoom after 0.2 seconds, with a camera shake. For example, zoom 100 gives
                        // 0.9 and then 1.0. These run before DoMyChangeBody and are not undone if
                        // it fails.
                        MapControl.Instance.MyCamera.ZoomCamera(MapControl.Instance.CurMapVo.zoom * 0.01f * 0.9f, 0.2f);
                        vp_Timer.In(0.2f, () =>
                        {
                            MapControl.Instance.MyCamera.ZoomCamera(MapControl.Instance.CurMapVo.zoom * 0.01f, 0.2f);                           
                        });
                        CameraEffectManager.TweenShakeCamera(0.4f, 0.5f);                        
                    }                 
                    // If the toggle is refused, the method returns before the skill buffs below
                    // are applied.
                    if (!DoMyChangeBody()) return;
                    break;
                case (int)TrumpTalent.ADD_HP:
                    if (!MapParser.Instance.NeedSyn || _isMyPet)
                    {
                        // The master's HP and MP gains are applied one second later by timer.
                        // AddPlayerHp and AddPlayerMp check again then that the master is alive.
                        vp_Timer.In(1.0f, new vp_Timer.Callback(AddPlayerHp));
                    }
                    break;
                case (int)TrumpTalent.ADD_MP:
                    if (!MapParser.Instance.NeedSyn || _isMyPet)
                    {
                        vp_Timer.In(1.0f, new vp_Timer.Callback(AddPlayerMp));
                    }
                    break;
                case (int)TrumpTalent.CLEAR_BUFF:
                    // Debuff clearing has no sync check, so it runs on every client.
                    ClearDebuff();
                    break;
                case (int)TrumpTalent.ADD_HP_TO_SELF:
                    if (!MapParser.Instance.NeedSyn || _isMyPet)
                    {
                        AddSelfPlayerHp();
                    }
                    break;
                case (int)TrumpTalent.ADD_CRYSTAL_SHIELD:
                    // Only the local player's pet creates the shield, and AddCrystalShield reports
                    // it on synced maps.
                    if (this._isMyPet)
                    {
                        this.AddCrystalShield();
                    }
                    break;
                default:
                    break;
            }

            // Skill buffs are applied locally, or on synced maps only by the local player's pet.
            if (!MapParser.Instance.NeedSyn || _isMyPet)
            {
                // DoSkillBuff is called four times with two target kinds each. The pet gets OWNER
                // and DEF, and the master gets MASTER and DEF.
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, MeController.GetMeByType<ActionDisplay>(), MapParser.Instance.NeedSyn, (int)TrumpSkillBuffTarget.OWNER, MeController.Me);
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, MeController.GetMeByType<ActionDisplay>(), MapParser.Instance.NeedSyn, (int)TrumpSkillBuffTarget.DEF, MeController.Me);

                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, _masterDisplay, MapParser.Instance.NeedSyn, (int)TrumpSkillBuffTarget.MASTER, MeController.Me);
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, _masterDisplay, MapParser.Instance.NeedSyn, (int)TrumpSkillBuffTarget.DEF, MeController.Me);
                //给附近所有敌人加buff
                if (_talentSkillVo.buff_target == 5)
                {
                    // When buff_target is 5, every enemy from GetEnemyDisplay(_talentSkillVo) also
                    // gets the buff, with buff_target passed as the target kind.
                    IList<ActionDisplay> enemyDisplays = MeController.SkillController.GetEnemyDisplay(_talentSkillVo);
                    foreach (ActionDisplay display in enemyDisplays)
                    {
                        DamageCheck.Instance.DoSkillBuff(_talentSkillVo, display, MapParser.Instance.NeedSyn, _talentSkillVo.buff_target, MeController.Me);
                    }
                }
            }
        }

        public void UseTalentSkill2()
        {
            // Cancels any timers registered under the "TrumpTalentHide" name before the flight
            // begins.
            isFlying = true;
            vp_Timer.CancelAll("TrumpTalentHide");

            // The trump button's position goes from the UI camera to screen space, then to world
            // space with the main camera, so the pet starts where the button appears.
            Vector3 pos = MainView.Instance.skillView.btnSkillTrump.view.transform.position;
            pos = MapControl.Instance.MyCamera.UiCamera.WorldToScreenPoint(pos);
            pos = MapControl.Instance.MyCamera.MainCamera.ScreenToWorldPoint(pos);

            Vector3 tarPos = _masterDisplay.GoBase.transform.position;
            // The flight ends 1.6 units above the master's base position.
            Vector3 masterHeadPos = new Vector3(tarPos.x, tarPos.y + 1.6f, tarPos.z);
            MeController.Me.GoBase.transform.position = pos;
            MeController.Me.GoBase.SetActive(true);
            // When isAutoUse is set, the pet is placed at the master at once and FlyEnd runs after
            // 0.2 seconds. Otherwise the Shoot coroutine moves it there, starting at speedMax.
            if (this.isAutoUse)
            {
                MeController.Me.GoBase.transform.position = masterHeadPos;
                vp_Timer.In(0.2f, new vp_Timer.Callback(FlyEnd));
            }
            else
            {
                // distanceToTarget keeps the starting distance. Shoot compares the remaining
                // distance against it to size the pitch tilt.
                this.distanceToTarget = Vector3.Distance(pos, masterHeadPos);
                this.targetPos = masterHeadPos;
                move = true;
                speed = speedMax;
                speedDelta = 3.5f;
                StartCoroutine(Shoot());
            }
        }

        public void FlyEnd()
        {
            isFlying = false;
            vp_Timer.CancelAll("TrumpTalentHide");
        }

        #endregion

        IEnumerator Shoot()
        {
            // Runs once a frame until move is cleared.
            while (move)
            {
                float heightOffset;//高度偏移 
                MeController.Me.GoBase.transform.LookAt(targetPos);
                // heightOffset is the remaining fraction of the start distance, times 45. It is
                // clamped to at most 1.5 degrees of pitch. For example, halfway through it is
                // 22.5, so the tilt stays at -1.5 degrees until the pet is within 1/30 of the
                // start distance.
                heightOffset = Mathf.Min(1f, Vector3.Distance(MeController.Me.GoBase.transform.position, targetPos) / distanceToTarget) * 45f;
                MeController.Me.GoBase.transform.rotation = MeController.Me.GoBase.transform.rotation * Quaternion.Euler(Mathf.Clamp(-heightOffset, -1.5f, 1.5f), 0, 0);
                //得到横向距离
                float _distanceX = Vector3.Distance(MeController.Me.GoBase.transform.position, targetPos);
                // Within 0.5 units the loop stops after this frame, and FlyEnd runs 0.2 seconds
                // later.
                if (_distanceX < 0.5F)
                {
                    move = false;
                    vp_Timer.In(0.2f, new vp_Timer.Callback(FlyEnd));
                }
                /*两个较小值 为了精度问题 判断使识别靠近 然后跳出*/
                Vector3 move2dis = Vector3.forward * Mathf.Min(speed * Time.deltaTime * 0.98f, _distanceX);
                MeController.Me.GoBase.transform.Translate(move2dis);
                MeController.Me.GoBase.transform.localRotation = Quaternion.identity;

                // Speed drops by 35 every frame and stops at speedMin. From 400 it reaches 85
                // after nine frames and 80 on the tenth.
                speed -= 35f;
                if (speed < speedMin)
                {
                    speed = speedMin;
                }

                yield return null;
            }
            yield break;
        }

        private void ShowAddFightEnd(float time, float fromAlpha, float toAlpha)
        {
            TweenAlpha tween = MeController.Me.GoBase.GetComponent<TweenAlpha>();
            if (null != tween)
            {
                Destroy(tween);
            }
            tween = (TweenAlpha)MeController.Me.GoBase.gameObject.AddComponent<TweenAlpha>();
            tween.from = fromAlpha;
            tween.to = toAlpha;
            tween.style = UITweener.Style.Once;
            tween.method = (UITweener.Method)25;
            EventDelegate.Add(tween.OnEnd, () =>
            {
                MeController.Me.GoBase.SetActive(true);
            });
            tween.duration = time;
        }

        public void ClearBuff()
        {
            List<ActionDisplay> enemies = FindNearestEnemyInMapRange(4);
            foreach (ActionDisplay enemy in enemies)
            {
            }

        }
        public void ClearDebuff()
        {
            int[] args = _talentSkillVo.spcArg;
            // Removes the master's buffs of the BUFF_ALL_DEBUFF category, with spcArg[0] as the
            // third argument.
            BuffMode.Instance.RemoveAllBuff(_masterDisplay, BuffMode.Instance.BUFF_ALL_DEBUFF, args[0]);
        }

        private void SplitFollow()
        {
            int attrPer = _talentSkillVo.data_per;
            int num = _talentSkillVo.data_fixed;

            List<Vector3> poses = GetFollowPoses(num);

            foreach (Vector3 pos in poses)
            {
                PlayerVo vo = new PlayerVo();
                vo.job = _masterVo.job;
                vo.Id = GetMinFollowId();
                vo.Name = _masterVo.Name;
                vo.sex = _masterVo.sex;
                vo.Level = _masterVo.Level;
                vo.WeaponId = _masterVo.WeaponId;
                vo.FightPoint = (ulong)((long)_masterVo.FightPoint * attrPer) / 10000;
                vo.setAttrWithDiv(_masterVo, 10000f / attrPer, false);
                vo.resetHpMp(); //此时属性已经起效了 需要重新清空一下血量了
                vo.mapId = MapParser.Instance.MapId;
                vo.X = pos.x;
                vo.Y = pos.z;
                vo.followMasterId = _masterVo.Id;
                PlayerMgr.instance.addFollow(vo);
            }
        }

        private List<Vector3> GetFollowPoses(int num)
        {
            List<Vector3> poses = new List<Vector3>();
            List<Vector3> candidates = new List<Vector3>();

            float f_x = _masterDisplay.GoBase.transform.position.x;
            float f_z = _masterDisplay.GoBase.transform.position.z;
            int x = (int)(f_x * 1.6070609f);
            int z = (int)(f_z * 1.6070609f);
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }

                    if (MapParser.Instance.isCanMoveByTile(x + i, z + j))
                    {
                        f_x = (x + i + 0.5f) * 0.62225395f;
                        f_z = (z + j + 0.5f) * 0.62225395f;
                        Vector3 pos = new Vector3(f_x, 0, f_z);
                        candidates.Add(pos);
                    }
                }
            }

            List<Vector3> candidates2 = new List<Vector3>();
            foreach (Vector3 pos in candidates)
            {
                candidates2.Insert(MathUtils.Random(candidates2.Count + 1), pos);
            }
            foreach (Vector3 pos in candidates2)
            {
                poses.Add(pos);
                if (poses.Count >= num)
                {
                    return poses;
                }
            }
            return poses;//这种情况应该不可能出现
        }
        /// <summary>
        /// 查找地图指定半径定框呢最近个怪物
        /// 
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private List<ActionDisplay> FindNearestEnemyInMapRange(float range)
        {
            // The radius is scaled by a fixed factor, then compared as a squared distance to avoid
            // a square root.
            range = 0.62225395f * range;

            Vector3 myPosition = MeController.transform.position;

            List<ActionDisplay> result = new List<ActionDisplay>();
            IList<ActionDisplay> enemies = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();

            // If the pet's vo id equals the local player's id, the candidates are monsters plus
            // every other player. Otherwise they are monsters plus the local player.
            if (MeController.GetMeVo().Id == AppMap.Instance.me.GetVo().Id)
            {
                foreach (PlayerDisplay display in AppMap.Instance.playerList)
                {
                    if (display != AppMap.Instance.me)
                    {
                        enemies.Add(display);
                    }
                }
            }
            else
            {
                enemies.Add(AppMap.Instance.me);
            }

            foreach (ActionDisplay display in enemies)
            {
                // Candidates with no HP are skipped.
                if (display.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                {
                    continue;
                }

                Vector3 delta = display.Controller.transform.position - myPosition;
                float sqrMagnitude = delta.sqrMagnitude;
                if (sqrMagnitude <= range * range)
                {
                    result.Add(display);
                }
            }

            return result;
        }

        private void AddPlayerHp()
        {
            // This runs one second after the skill, so it checks again that the master is alive
            // and still has a display.
            if (_masterVo.CurHp <= 0 || _masterDisplay == null || _masterDisplay.GoBase == null)
            {
                return;
            }
            // addHp is data_per ten-thousandths of max HP plus data_fixed, truncated. For example,
            // Hp 8000, data_per 500 and data_fixed 100 give 400 + 100 = 500.
            long addHp = (long)((float)((long)_masterVo.Hp * _talentSkillVo.data_per) / 10000f + _talentSkillVo.data_fixed);
            ulong masterHp = _masterVo.CurHp + (ulong)addHp;
            // The result is clamped to max HP. The full amount is still shown and reported.
            _masterVo.CurHp = masterHp < _masterVo.Hp ? masterHp : _masterVo.Hp;
            ShowMasterAddHp(addHp);
            // The first tar_eff id of the talent action, if there is one, is played on the master.
            uint[] ents = _talentSkillActionVo.tar_eff;
            if (ents != null && ents.Length > 0)
            {
                Effect effect = new Effect();
                effect.URL = UrlUtils.GetSkillEffectUrl(ents[0].ToString());
                effect.BasePosition = _masterDisplay.GoBase.transform.position;
                effect.Target = _masterDisplay.GoBase;
                effect.NeedCache = true;
                EffectMgr.Instance.CreateSkillEffect(effect, false, false);
            }
            // The server is told of the master heal only on synced maps and only by the local
            // player's pet.
            if (MapParser.Instance.NeedSyn && _isMyPet)
            {
                BuffControl.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
            }
        }

        private void AddSelfPlayerHp()
        {
            // The master is healed only while alive and below full HP.
            if (_masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp && _masterDisplay != null && _masterDisplay.GoBase != null)
            {
                long addHp = (long)((float)((long)_masterVo.Hp * _talentSkillVo.data_per) / 10000f + _talentSkillVo.data_fixed);
                ulong masterHp = _masterVo.CurHp + (ulong)addHp;
                _masterVo.CurHp = masterHp < _masterVo.Hp ? masterHp : _masterVo.Hp;
                ShowMasterAddHp(addHp);
                uint[] ents = _talentSkillActionVo.tar_eff;
                if (ents != null && ents.Length > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetSkillEffectUrl(ents[0].ToString());
                    effect.BasePosition = _masterDisplay.GoBase.transform.position;
                    effect.Target = _masterDisplay.GoBase;
                    effect.NeedCache = true;
                    EffectMgr.Instance.CreateSkillEffect(effect, false, false);
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    BuffControl.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
                }
            }
            // The pet is healed separately, with the same formula on its own max HP. The floating
            // text goes above the pet, and the sync kind is 3 with the pet id.
            if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp)
            {
                long addHp = (long)((float)((long)_trumpVo.Hp * _talentSkillVo.data_per) / 10000f + _talentSkillVo.data_fixed);
                ulong trumpHp = _trumpVo.CurHp + (ulong)addHp;
                _trumpVo.CurHp = trumpHp < _trumpVo.Hp ? trumpHp : _trumpVo.Hp;
                ShowMasterAddHp(addHp, false);
                PetDisplay trumpDis = MeController.GetMeByType<PetDisplay>();
                uint[] ents = _talentSkillActionVo.tar_eff;
                if (ents != null && ents.Length > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetSkillEffectUrl(ents[0].ToString());
                    effect.BasePosition = trumpDis.GoBase.transform.position;
                    effect.Target = trumpDis.GoBase;
                    effect.NeedCache = true;
                    EffectMgr.Instance.CreateSkillEffect(effect, false, false);
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    BuffControl.Instance.BuffUpdateHpMp(3, (uint)_trumpVo.Id, 1, (uint)addHp);
                }
            }
        }

        private void AddCrystalShield()
        {
            // The shield is registered for the master and the talent skill at the master's
            // position. A null result means no shield was added, and nothing is sent.
            CrystalShieldItem csi = CrystalShieldMgr.instance.addShield(this._masterVo.Id, (uint)this._talentSkillVo.id, this._masterDisplay.GoBase.transform.position);
            if (csi == null)
            {
                return;
            }
            if (MapParser.Instance.NeedSyn)
            {

                // The position is scaled by a fixed factor and truncated to ushort before being
                // sent, together with the shield's skill id, pet id and max HP.
                ushort x = (ushort)(this._masterDisplay.GoBase.transform.position.x * 1.6070609f);
                ushort z = (ushort)(this._masterDisplay.GoBase.transform.position.z * 1.6070609f);
                SkillMode.Instance.AddCrystalShield(csi.skillId, (uint)this._trumpVo.Id, x, z, csi.MaxHp);
            }
        }

        private void AddPlayerMp()
        {
            // Checked one second after the skill, like AddPlayerHp.
            if (_masterVo.CurHp <= 0 || _masterDisplay == null || _masterDisplay.GoBase == null)
            {
                return;
            }
            // The MP gain is data_per ten-thousandths of max MP plus data_fixed. For example, Mp
            // 2000, data_per 1000 and data_fixed 50 give 250. The total is clamped to Mp.
            int addMp = (int)((_masterVo.Mp * _talentSkillVo.data_per) / 10000f + _talentSkillVo.data_fixed);
            unchecked
            {
                uint playerMp = (uint)(_masterVo.CurMp + addMp);
                _masterVo.CurMp = playerMp < _masterVo.Mp ? playerMp : _masterVo.Mp;
            }
            // Unlike the HP text, the MP text is placed at the master's controller position with
            // no height added.
            Vector3 headPos = _masterDisplay.Controller.transform.position;
            HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_700") + addMp, ColorConst.FIGHT_FALI, headPos, 4, HeadInfoItemType.TypePetTalentMp, 1.4f, 36);
            uint[] ents = _talentSkillActionVo.tar_eff;
            if (ents != null && ents.Length > 0)
            {
                Effect effect = new Effect();
                effect.URL = UrlUtils.GetSkillEffectUrl(ents[0].ToString());
                effect.BasePosition = _masterDisplay.GoBase.transform.position;
                effect.Target = _masterDisplay.GoBase;
                effect.NeedCache = true;
                EffectMgr.Instance.CreateSkillEffect(effect, false, false);
            }
        }

        private void ShowMasterAddHp(long addHp, bool isMaster = true)
        {
            ActionDisplay showDisplay;
            // The master is the default target. Passing false shows the text above the pet
            // instead.
            if (isMaster)
            {
                showDisplay = _masterDisplay;
            }
            else
            {
                PetDisplay trumpDis = MeController.GetMeByType<PetDisplay>();
                showDisplay = trumpDis;                
            }
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(showDisplay, HeadInfoItemType.HP, "+" + addHp, 1);
        }

        private void ShowTargetEffect()
        {
            uint[] ents = _talentSkillActionVo.tar_eff;
            if (ents.Length > 0)
            {
                string URL = ents[0].ToString();
                GameObject target = _masterDisplay.Controller.gameObject;
                Effect effect = new Effect
                {
                    URL = UrlUtils.GetSkillEffectUrl(URL),
                    BasePosition = MeController.transform.position,
                    Offset = new Vector3(0, 0, 0),
                    Target = target,
                    Zoom = 1.0f,
                    EulerAngles = new Vector3(0, 0, 0),
                    NeedCache = true
                };
                EffectMgr.Instance.CreateSkillEffect(effect, false, false);
            }
        }

        public void PetAttackOther(PetDisplay petDisplay, TrumpVo trumpVo, com.u3d.bases.display.ActionDisplay enemyDisplay, BaseRoleVo enemyVo)
        {
            // Runs on every pet hit. EXTERNAL_BUFF entries meant for enemies go on the hit target,
            // and entries meant for the master go on the master.
            AddSpecBuff(enemyDisplay, trumpVo, (int)TrumpSkillBuffTarget.ENEMY);
            AddSpecBuff(this._masterDisplay, trumpVo, (int)TrumpSkillBuffTarget.MASTER);
            // MP drain applies only when the target is a player.
            if (enemyVo.Type == EntityType.ET_PLAYER && trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.REDUCE_ENEMY_MAGIC))
            {
                ReduceEnemyMagic(trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.REDUCE_ENEMY_MAGIC][0], enemyDisplay, enemyVo);
            }
            if (trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.USE_TIME))
            {
                // Counts the pet's attacks. CheckCrit reads this counter and resets it once it
                // reaches intArg1.
                TrumpSpecialEffectVo tsef = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.USE_TIME][0];
                tsef.value++;
            }
        }

        public void PetBeAttack(ActionDisplay attackDisplay, ulong cutHp)
        {
            // Ignored without an attacker or pet vo.
            if (attackDisplay == null || this._trumpVo == null)
            {
                return;
            }
            // The hit counter for the area strike advances on every client. The shield effects run
            // only on local maps. The reflected damage is handled last.
            CheckScopeRehurt();
            if (!MapParser.Instance.NeedSyn)
            {                
                CheckHurtAddShieldMissBuff(cutHp, attackDisplay);
                CheckHurtAddShieldBuff(cutHp);
            }
            CheckReflectDamage(attackDisplay, cutHp);
        }

        public void AddSpecBuff(ActionDisplay display, TrumpVo trumpVo, int target)
        {
            // Does nothing unless the pet has EXTERNAL_BUFF entries.
            if (!trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.EXTERNAL_BUFF))
            {
                return;
            }
            List<TrumpSpecialEffectVo> list1 = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.EXTERNAL_BUFF];
            for (int l = 0; l < list1.Count; l++)
            {
                // Only entries whose intArg3 equals the requested target kind are used. Each
                // matching entry rolls its own rate, so several buffs can land at once.
                if (list1[l].intArg3 != target)
                {
                    continue;
                }
                if (CheckTrumpRate(list1[l].rate))
                {
                    // intArg1 is the buff id and intArg2 its second argument. strArg is shown
                    // above the target.
                    BuffMode.Instance.AddBuff((uint)list1[l].intArg1, (uint)list1[l].intArg2, display, false, this.MeController.Me);
                    Vector3 pos = display.Controller.transform.position;
                    pos.y += display.BoxCollider.size.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(list1[l].strArg, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                }
            }
        }

        /// <summary>
        /// 13	触发几率吸血
        /// </summary>
        /// <param name="petDisplay"></param>
        /// <param name="trumpVo"></param>
        /// <param name="cutHp"></param>
        public void BloodSucking(PetDisplay petDisplay, TrumpVo trumpVo, ulong cutHp)
        {
            // Needs the BLOOD_SUCKING effect and a living pet.
            if (!trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.BLOOD_SUCKING) || trumpVo.CurHp <= 0)
            {
                return;
            }
            TrumpSpecialEffectVo tsef = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.BLOOD_SUCKING][0];
            if (CheckTrumpRate(tsef.rate))
            {
                // The heal is intArg1 ten-thousandths of the damage dealt, rounded up and capped
                // at intArg2. For example, a 3000 damage hit with intArg1 500 gives 150, which a
                // cap of 100 lowers to 100.
                ulong addhp = (ulong)Math.Ceiling((float)((long)cutHp * tsef.intArg1) / 10000f);
                addhp = addhp > (ulong)tsef.intArg2 ? (ulong)tsef.intArg2 : addhp;
                // The rate roll happens before this check, so a full-HP pet still uses up the roll
                // with no effect.
                if (trumpVo.CurHp >= trumpVo.Hp)
                {
                    return;
                }
                if (trumpVo.CurHp + addhp >= trumpVo.Hp)
                {
                    trumpVo.CurHp = trumpVo.Hp;
                }
                else
                {
                    trumpVo.CurHp += addhp;
                }
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(petDisplay, HeadInfoItemType.HP, "+" + addhp, 1);
            }
        }

        /// <summary>
        /// 14	触发几率吸蓝
        /// </summary>
        /// <param name="specVo"></param>
        /// <param name="enemyDisplay"></param>
        /// <param name="enemyVo"></param>
        public void ReduceEnemyMagic(TrumpSpecialEffectVo specVo, ActionDisplay enemyDisplay, BaseRoleVo enemyVo)
        {
            // One rate roll decides the whole drain.
            if (!CheckTrumpRate(specVo.rate))
            {
                return;
            }
            // Drains at most intArg1 and never more than the enemy has. For example, 30 MP left
            // and intArg1 50 drain 30. Nothing happens at 0 MP.
            int reduceMagic = Math.Min(specVo.intArg1, (int)enemyVo.CurMp);
            if (reduceMagic <= 0)
            {
                return;
            }
            enemyVo.CurMp -= (uint)reduceMagic;
            
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(enemyDisplay, HeadInfoItemType.MP, "-" + reduceMagic, -1);
            if (enemyVo.Type == EntityType.ET_PLAYER)
            {
                // The change is sent to the server only on the listed map kinds.
                if (MapParser.Instance.IsPVPMap || MapParser.Instance.IsGuildPreBattleMap || MapParser.Instance.isBraveDuel || MapParser.Instance.IsGuildPromotionMap || MapParser.Instance.IsKingWarRank)
                {
                    SkillMode.Instance.SendChangeOtherMp(enemyVo.Id, (ushort)reduceMagic);
                }
            }
        }

        /// <summary>
        /// 第15效果 产生范围伤害
        /// </summary>
        private void CheckScopeRehurt()
        {
            // Counts the hits the pet takes. Every intArg1 hits, the pet strikes nearby enemies.
            if (_trumpVo == null || _trumpVo.trumpSpecialEffects == null)
            {
                return;
            }
            if (!_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.INCRE_TRUMP_HP))
            {
                return;
            }
            TrumpSpecialEffectVo tsef_HP = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.INCRE_TRUMP_HP][0];
            // The counter is reset to 0 as soon as it reaches intArg1, even if no enemy is in
            // range.
            tsef_HP.value++;
            if (tsef_HP.value >= tsef_HP.intArg1)
            {
                tsef_HP.value = 0;
                // effects[0] is played at the pet's position when the threshold is reached.
                if (tsef_HP.effects != null && tsef_HP.effects[0] > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetMainEffectUrl(tsef_HP.effects[0].ToString());
                    effect.AutoDestroy = true;
                    effect.BasePosition = transform.position;
                    EffectMgr.Instance.CreateSkillEffect(effect, false, false);
                }
                IList<ActionDisplay> enemyDisplays = MeController.SkillController.GetEnemyDisplay();
                List<ActionDisplay> searchEnemies = new List<ActionDisplay>();
                foreach (ActionDisplay display in enemyDisplays)
                {
                    BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
                    // Living, attackable enemies within intArg3 thousandths of a unit are
                    // collected.
                    if (display.Controller == null || enemyVo.CurHp == 0 || enemyVo.isNoBeAttack())
                    {
                        continue;
                    }
                    // Distance is read after the null controller check above.
                    float dis = Vector3.Distance(transform.position, display.Controller.transform.position);
                    if (dis * 1000 > tsef_HP.intArg3)
                    {
                        continue;
                    }
                    searchEnemies.Add(display);
                }
                if (searchEnemies.Count == 0)
                {
                    return;
                }
                // effects[1] follows the pet, 0.55 units up, when at least one enemy was hit.
                if (tsef_HP.effects != null && tsef_HP.effects[1] > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetMainEffectUrl(tsef_HP.effects[1].ToString());
                    effect.Offset = new Vector3(0, 0.55f, 0);
                    effect.Target = _petDisplay.GoBase;
                    effect.Zoom = 1.0f;
                    effect.EulerAngles = Vector3.zero;
                    effect.NeedCache = true;
                    EffectMgr.Instance.CreateSkillEffect(effect, false, false);
                }
                Vector3 pos = this._petDisplay.Controller.transform.position;
                pos.y += this._petDisplay.BoxCollider.size.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1200"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                // The buffer is cleared before the sync check. On a synced map another player's
                // pet shows the effect and text here but deals no damage.
                this.damageList.Clear();
                if (MapParser.Instance.NeedSyn && !_isMyPet)
                {
                    return;
                }
                // intArg2 is split evenly between the enemies, rounded up. For example, 1000 over
                // 3 enemies gives 334 each.
                long hurt = (int)Math.Ceiling(1f * tsef_HP.intArg2 / searchEnemies.Count);
                foreach (ActionDisplay display in searchEnemies)
                {
                    BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
                   
                    if (MapParser.Instance.NeedSyn && this._isMyPet)
                    {
                        PHurt pdamage = DamageCheck.Instance.GetSkillPDamage(enemyVo, this._petDisplay, (uint)hurt, 0, 0);
                        this.damageList.Add(pdamage);
                    }
                    // Damage is capped at the enemy's HP. An enemy at 0 HP gets a queued "death"
                    // action, and the others show a hit effect and a yellow HUD number.
                    if (enemyVo.CurHp >= (ulong)hurt)
                    {
                        enemyVo.CurHp -= (ulong)hurt;
                    }
                    else
                    {
                        enemyVo.CurHp = 0;
                    }
                    if (enemyVo.CurHp == 0)
                    {
                        ActionVo action = new ActionVo();
                        action.ActionType = "death";
                        display.Controller.AttackController.AddAttackList(action);
                    }
                    else
                    {
                        display.StartShowModelBeAttackedEffect();
                        display.Controller.AiController.AddHudView(false, false, false, false, hurt, (long)enemyVo.CurHp, Color.yellow, false, false);
                    }
                }
                if (this.damageList.Count > 0)
                {
                    SkillMode.Instance.SendHeroSkillDamageList(this.damageList);
                }
            }
        }

        /// <summary>
        /// 盾挡伤害
        /// </summary>
        /// <param name="cutHp"></param>
        private void CheckHurtAddShieldBuff(ulong cutHp)
        {
            // Skipped when the pet is dead or when isNouseHp is true for it.
            if (_trumpVo == null || _trumpVo.CurHp <= 0)
            {
                return;
            }
            if (_trumpVo.isNouseHp())
            {
                return;
            }
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.ADD_SHIELD_BY_HURT_BUFF))
            {
                TrumpSpecialEffectVo tsef_buff = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.ADD_SHIELD_BY_HURT_BUFF][0];
                // A successful roll restarts the shield. value becomes the capacity intArg3, and
                // effectTime becomes now plus the buff's last_val in milliseconds.
                if (CheckTrumpRate(tsef_buff.rate))
                {
                    SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)tsef_buff.intArg1, (uint)tsef_buff.intArg2);
                    tsef_buff.value = tsef_buff.intArg3;
                    tsef_buff.effectTime = Time.time + buffVo.last_val / 1000f;
                    BuffMode.Instance.AddBuff((uint)tsef_buff.intArg1, (uint)tsef_buff.intArg2, _petDisplay, false, MeController.Me);
                    Vector3 pos = _petDisplay.Controller.transform.position;
                    pos.y += _petDisplay.BoxCollider.size.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1300"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypeNormal, 2.0f, 36);
                }
                // While the shield lasts, each hit gives back HP up to the capacity left. For
                // example, with a capacity of 500, a 300 hit gives back 300 and leaves 200, and a
                // following 400 hit gives back 200 and leaves 0. The hit that starts the shield is
                // covered too.
                if (Time.time <= tsef_buff.effectTime && tsef_buff.value > 0 && cutHp > 0)
                {
                    ulong hp = Math.Min((ulong)tsef_buff.value, cutHp);
                    tsef_buff.value -= (int)hp;
                    // The restored HP is clamped to max HP.
                    if (_trumpVo.CurHp + hp < _trumpVo.Hp)
                    {
                        _trumpVo.CurHp += hp;
                    }
                    else
                    {
                        _trumpVo.CurHp = _trumpVo.Hp;
                    }
                    HeadInfoItemManager.Instance.ShowHeadInfoByTarget(_petDisplay, HeadInfoItemType.HP, "+" + hp, 1);
                }
            }
        }

        /// <summary>
        /// 召唤妖盾
        /// </summary>
        /// <param name="cutHp"></param>
        /// <param name="attackDisplay"></param>
        private void CheckHurtAddShieldMissBuff(ulong cutHp, BaseDisplay attackDisplay)
        {
            // Arms the block shield when the pet, while alive, is hit and the rate roll succeeds.
            if (this._trumpVo == null || this._trumpVo.CurHp <= 0)
            {
                return;
            }
            if (this._trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.ADD_SHIELD_MISS_BUFF))
            {
                var tsef_Miss = this._trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.ADD_SHIELD_MISS_BUFF][0];
                // The roll goes through the trumpSkillController of the pet display's controller
                // instead of this.
                if (this._petDisplay.Controller.trumpSkillController.CheckTrumpRate(tsef_Miss.rate))
                {
                    var buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)tsef_Miss.intArg1, (uint)tsef_Miss.intArg2);
                    // value is set to intArg3, the number of hits the shield can block. The time
                    // limit comes from the buff's last_val in milliseconds. The attacker is passed
                    // as the buff's source.
                    tsef_Miss.value = tsef_Miss.intArg3;
                    tsef_Miss.effectTime = Time.time + buffVo.last_val / 1000f;
                    BuffMode.Instance.AddBuff((uint)tsef_Miss.intArg1, (uint)tsef_Miss.intArg2, _petDisplay, false, attackDisplay);
                    Vector3 pos = _petDisplay.Controller.transform.position;
                    pos.y += _petDisplay.BoxCollider.size.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1500"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentMp, 2.0f, 36);
                }
            }
        }

        /// <summary>
        /// 是否妖盾免招
        /// </summary>
        /// <param name="trumpVo"></param>
        /// <returns></returns>
        public static bool CheckHurtAddShieldMiss(TrumpVo trumpVo)
        {
            // Static, so damage code can ask whether a hit on the pet is blocked. It returns true
            // while the shield is armed and has hits left.
            if (trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.ADD_SHIELD_MISS_BUFF))
            {
                TrumpSpecialEffectVo tsef_Miss = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.ADD_SHIELD_MISS_BUFF][0];
                if (tsef_Miss.effectTime >= Time.time && tsef_Miss.value > 0)
                {
                    // Each blocked hit uses one charge. For example, intArg3 2 blocks two hits.
                    // The buff is removed from the pet when the last charge is used and the pet
                    // display is found.
                    tsef_Miss.value -= 1;
                    var display = AppMap.Instance.GetPet(trumpVo.Id.ToString());
                    if (tsef_Miss.value <= 0 && display != null)
                    {
                        BuffMode.Instance.RemoveBuff((uint)tsef_Miss.intArg1, display, false);
                    }
                    return true;    //这次防挡了下来
                }
            }
            return false;
        }

        public static bool CheckCrit(TrumpVo trumpVo)
        {
            // The attack-count crit comes first. When PetAttackOther has counted intArg1 attacks,
            // the ratio is intArg2/1000 (1500 gives 1.5), the counter resets and critType is 2.
            if (trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.USE_TIME))
            {
                TrumpSpecialEffectVo tsef_UseTime = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.USE_TIME][0];
                if (tsef_UseTime.value >= tsef_UseTime.intArg1)
                {
                    trumpVo.critRatio = tsef_UseTime.intArg2 / 1000f;
                    tsef_UseTime.value = 0;
                    trumpVo.critType = 2;
                    return true;
                }
            }
            if (trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.RATE_CRITICAL))
            {
                // Otherwise a RATE_CRITICAL roll through the pet display's controller gives ratio
                // intArg1/1000 and critType 1.
                TrumpSpecialEffectVo tsef_UseTime = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.RATE_CRITICAL][0];
                var display = AppMap.Instance.GetPet(trumpVo.Id.ToString());  
                if (display.Controller.trumpSkillController.CheckTrumpRate(tsef_UseTime.rate))
                {
                    trumpVo.critRatio = tsef_UseTime.intArg1 / 1000f;
                    trumpVo.critType = 1;
                    return true;
                }
            }
            // With no crit, critType is 0 and the ratio is 1, so each call overwrites the result
            // of the last one.
            trumpVo.critType = 0;
            trumpVo.critRatio = 1.0f;
            return false;
        }

        //是否显示暴击飘字
        public static bool CheckShowCrit(TrumpVo trumpVo, ActionDisplay enemyDisplay, ulong cutHp)
        {
            // Shows the poison damage stored by CheckAddDamage above the enemy, then clears it so
            // it is shown only once.
            if (trumpVo.poisonHurt > 0)
            {
                Vector3 pos2 = enemyDisplay.Controller.transform.position;
                pos2.y += enemyDisplay.BoxCollider.size.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1600") + trumpVo.poisonHurt, ColorConst.FIGHT_SHENGMING, pos2, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                trumpVo.poisonHurt = 0;
            }
            // The crit text depends on critType, 1 or 2. critType is left as it is here, and
            // CheckCrit sets it again on the next attack.
            if (trumpVo.critType > 0)
            {
                //飞出暴击
                Vector3 pos = enemyDisplay.Controller.transform.position;
                pos.y += enemyDisplay.BoxCollider.size.y;
                if (trumpVo.critType == 1)
                {
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1700") + cutHp, ColorConst.FIGHT_BAOJI, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                }
                else
                {
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1800") + cutHp, ColorConst.FIGHT_BAOJI, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 反弹伤害
        /// </summary>
        /// <param name="enemyDisplay"></param>
        /// <param name="cutHp"></param>
        public void CheckReflectDamage(ActionDisplay enemyDisplay, ulong cutHp)
        {
            if (this._trumpVo == null)
            {
                return;
            }
            // Attackers marked NoBeFind take no reflected damage.
            if (enemyDisplay.NoBeFind)
            {
                return;
            }
            // The buffer is cleared before the sync check. On a synced map another player's pet
            // neither reflects damage nor sends it.
            this.damageList.Clear();
            if (MapParser.Instance.NeedSyn && !this._isMyPet)
            {
                return;
            }
            if(this._trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.REFLECT_DAMAGE))
            {
                BaseRoleVo enemyVo = enemyDisplay.GetMeVoByType<BaseRoleVo>();
                if (enemyVo.CurHp <= 0)
                {
                    return;
                }
                ulong hurt = 0;
                // Iterates once per REFLECT_DAMAGE entry and sums their reflected amounts.
                for (int i = 0; i < this._trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.REFLECT_DAMAGE].Count; i++)
                {
                    TrumpSpecialEffectVo specVo = this._trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.REFLECT_DAMAGE][i];
                    // Each entry reflects intArg1 ten-thousandths of the damage taken, rounded up.
                    // For example, a 2000 hit with entries 1000 and 500 reflects 200 + 100 = 300.
                    hurt += (ulong)Math.Ceiling((float)(specVo.intArg1 * (long)cutHp) / 10000f);
                }
                if (MapParser.Instance.NeedSyn && this._isMyPet)
                {
                    var damage = DamageCheck.Instance.GetSkillPDamage(enemyVo, this._petDisplay, hurt, 0, 0);
                    this.damageList.Add(damage);
                }
                // Damage is capped at the enemy's current HP.
                if (enemyVo.CurHp >= hurt)
                {
                    enemyVo.CurHp -= hurt;
                }
                else
                {
                    enemyVo.CurHp = 0;
                }
                // At 0 HP a "death" action is queued through the vo's controller. The HUD number
                // and hit effect are still shown after it.
                if (enemyVo.CurHp <= 0)
                {
                    ActionVo action = new ActionVo();
                    action.ActionType = "death";
                    enemyVo.Controller.AttackController.AddAttackList(action);
                }
                enemyVo.Controller.AiController.AddHudView(false, false, false, false, (long)hurt, (long)enemyVo.CurHp, Color.yellow, false, false);
                enemyDisplay.StartShowModelBeAttackedEffect();
            }
            if (this.damageList.Count > 0)
            {
                SkillMode.Instance.SendHeroSkillDamageList(this.damageList);
            }
        }

        /// <summary>
        /// 增加目标和攻击者的增吸效果
        /// </summary>
        /// <param name="trumpVo"></param>
        /// <param name="derVo"></param>
        /// <param name="damage"></param>
        public static int CheckAddDamage(TrumpVo trumpVo, BaseRoleVo derVo, int damage)
        {
            int tempDamage = damage;
            // The poison amount is reset on every call, so CheckShowCrit shows only the poison
            // from this hit.
            trumpVo.poisonHurt = 0;
            if (trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.ADD_DAMAGE))
            {
                TrumpSpecialEffectVo tsef_add = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.ADD_DAMAGE][0];
                // ADD_DAMAGE scales by 1 + intArg1/10000, truncated. For example, 1000 damage with
                // intArg1 2000 becomes 1200.
                tempDamage = (int)(damage * (1 + tsef_add.intArg1 / 10000f));
            }
            if (trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.POISON_HURT))
            {
                // The MonsterVo cast runs only for monsters, because || stops when the target is
                // not a monster. Poison is skipped for monsters with id 910000.
                if (derVo.Type != EntityType.ET_MONSTER || (derVo as MonsterVo).monsterId != 910000)
                {
                    TrumpSpecialEffectVo tsef_add = trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.POISON_HURT][0];
                    var pet = AppMap.Instance.GetPet(trumpVo.Id.ToString());
                    if (pet.Controller.trumpSkillController.CheckTrumpRate(tsef_add.rate))
                    {
                        // Poison is intArg1 ten-thousandths of the target's max HP. For example,
                        // Hp 10000 and intArg1 300 add 300 to the damage.
                        trumpVo.poisonHurt = (int)((float)((long)derVo.Hp * tsef_add.intArg1) / 10000f);
                        tempDamage += trumpVo.poisonHurt;
                    }
                }
            }
            // Returns the damage with the bonuses; poisonHurt is also stored on the pet for
            // CheckShowCrit to display.
            return tempDamage;
        }

        /// <summary>
        /// 降低宝宝收到的debuff几率
        /// </summary>
        public int CheckDebuffResistant()
        {
            // Returns intArg1 of the DEBUFF_RESISTANT entry, or 0 when the pet has none.
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.DEBUFF_RESISTANT))
            {
                TrumpSpecialEffectVo tsef_move = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.DEBUFF_RESISTANT][0];
                return tsef_move.intArg1;
            }
            return 0;
        }

        /// <summary>
        /// 掉血加攻
        /// </summary>
        /// <param name="cutHp"></param>
        public void CheckAddAttackByHurt(uint cutHp)
        {
            if (_trumpVo != null && _trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.CHECK_ADD_ATTACK_BY_HURT))
            {
                TrumpSpecialEffectVo tsef_move = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.CHECK_ADD_ATTACK_BY_HURT][0];
                // Integer steps: for every full intArg1 of cutHp, the bonus grows by intArg2
                // ten-thousandths. For example, cutHp 2500, intArg1 1000 and intArg2 300 give 2 ×
                // 300 = 600.
                int per = (int)(cutHp / tsef_move.intArg1) * tsef_move.intArg2;
                if (per != _trumpVo.attackByHurtPer)
                {
                    _trumpVo.attackByHurtPer = per;
                    // The old bonus is subtracted first so the new one is based on the base attack
                    // and does not compound. For example, Att 5300 with an old bonus of 300 gives
                    // 5000, and 600 then gives ceil(300) = 300.
                    int att = (int)_trumpVo.Att - _trumpVo.attackByHurt;

                    int newAttackByHurt = (int)Math.Ceiling(att * per / 10000f);
                    int diff = newAttackByHurt - _trumpVo.attackByHurt;
                    _trumpVo.attackByHurt = newAttackByHurt;
                    // Only a rise in the bonus is shown. A fall lowers attackByHurt with no text.
                    if (diff > 0)
                    {
                        Vector3 pos = transform.position;
                        pos.y += (this.MeController.Me as PetDisplay).BoxCollider.size.y;
                        HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1900"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                        HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_2000") + diff, Color.cyan, pos, 2, HeadInfoItemType.TypePetTalentHp, 2.0f, 36);
                    }
                }
            }
        }

        public int CheckAddDestroyShield(int skillId)
        {
            // Returns intArg1 only when the skill is the first one the pet has learned. Otherwise
            // it returns 0.
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.CHECK_ADD_DESTROY_SHIELD) && this.MeController.SkillController.LearnedSkillList.Count > 0 && this.MeController.SkillController.LearnedSkillList[0] == skillId)
            {
                TrumpSpecialEffectVo tsef_move = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.CHECK_ADD_DESTROY_SHIELD][0];
                return tsef_move.intArg1;
            }
            return 0;
        }

        public bool CheckTrumpRate(int rate)
        {
            // One MathUtils.Random roll against the rate. A TRUMP_RATE entry adds its own rate
            // first. For example, a rate of 2000 plus 500 succeeds when the roll is below 2500.
            int i = MathUtils.Random();
            if (_trumpVo.trumpSpecialEffects.ContainsKey((int)TrumpSpecialType.TRUMP_RATE))
            {
                TrumpSpecialEffectVo tsef_move = _trumpVo.trumpSpecialEffects[(int)TrumpSpecialType.TRUMP_RATE][0];
                rate += tsef_move.rate;
            }
            return i < rate;
        }

        public void OnDestroy()
        {
            // effects is null if Start never ran. Each recorded effect is cleared with
            // Clear(true), skipping null entries, and the list is then emptied.
            if (effects != null)
            {
                for (int i = 0; i < effects.Count; i++)
                {
                    if (effects[i] != null)
                    {
                        effects[i].Clear(true);
                    }
                }
                effects.Clear();
            }
        }
    }
}
