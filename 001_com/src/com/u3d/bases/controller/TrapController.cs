/*
 * Drives one map trap from its configuration record. Start parses the type, sub type, timings,
 * range and a comma-separated data string into fields, and Update then runs that type's behaviour
 * against the local player each frame. Every trap waits out a delay before it becomes active.
 * Damage traps then hit the player's HP or MP, lock traps cycle with their effect's play time,
 * one-shot thing traps fire once their count is used up, and pickup-style traps report enter and
 * leave to the collect module every half second. Remove ends updates and takes the trap's display
 * off the map.
 */
using Com.Game.Module.Buff;
using Com.Game.Module.Copy;
using com.game.module.copy;
using com.game.autoroad;
using com.game.data;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.manager;
using com.game.vo;
using com.game.module.Task;
using com.game.module.battle;
using com.game.module.ResourceFight;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.sound;
using com.game.utils;
using com.game;
using com.game.module.effect;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// Expects trapVo, SetEffectGameObject and SetCenterController to be filled before Unity calls
    /// Start. Start reads trapVo.SysTrapVo and, for lock sub type 1, moves the center controller.
    /// Update measures every distance from the center controller's position.
    /// </summary>
    public class TrapController : MonoBehaviour
    {
        public TrapVo trapVo;
        /// <summary>
        /// While null, Update returns early for any type not on its exempt list, such as solid,
        /// lock, buff and candy traps; set through SetEffectGameObject.
        /// </summary>
        EffectControler _effectControler;
        BaseControler _centerController;

        /// <summary>
        /// Time the current delay counts from; it is reset at each lock cycle, so the next show
        /// waits _interval seconds.
        /// </summary>
        float _startTime = 0.0f;
        /// <summary>
        /// When false, a lock trap removes itself after its first effect cycle.
        /// </summary>
        bool _loop = false;
        TrapVo.TrapVoIdType _type = TrapVo.TrapVoIdType.TYPE_SOLID;
        int _subType = 0;
        /// <summary>
        /// Seconds before the trap shows: the config delay in milliseconds converted to seconds,
        /// plus trapVo.delay added unscaled; replaced by _interval after each lock cycle.
        /// </summary>
        float _delay = 0.0f;
        float _interval = 0.0f;
        /// <summary>
        /// Compared against distance times 1000, so a range of 1500 reaches 1.5 world units.
        /// </summary>
        float _range = 0.0f;
        /// <summary>
        /// False during the delay phase; while it is false, Update hides the effect object and does
        /// nothing else.
        /// </summary>
        bool _isDisplay = false;
        float _displayTime = 0.0f;
        /// <summary>
        /// Set by a solid sub type 3 trap while the player is in range, and cleared when a later
        /// check finds them out of range; CheckAndReduceSpeed acts only while it is true.
        /// </summary>
        bool _isInJianSuArea = false;
        float _attackTime = 0.0f;
        /// <summary>
        /// _attackValue and _attackInterval change meaning by type. For solid sub type 3 the value
        /// is the speed mode and the interval holds the speed amount divided by 1000, which
        /// CheckAndReduceSpeed multiplies back.
        /// </summary>
        float _attackInterval = 0.0f;
        float _attackValue = 0.0f;
        /// <summary>
        /// Throttles buff and pickup checks to one per half second.
        /// </summary>
        float _lastCheckCollide = 0.0f; 

        int _level = 0;
        /// <summary>
        /// Lock traps only: seconds after showing before the first hit.
        /// </summary>
        float _attackDelay = 0.0f;
        /// <summary>
        /// Thing traps only: the trap fires once this reaches zero through ReduceAttackCount; a
        /// parsed count of 0 fires on the first active frame.
        /// </summary>
        int _attackCount = 0; 

        /// <summary>
        /// Thing extras from the data string. _arg2 is the drop id, effect id or tile range type,
        /// and _arg3 is the HP damage or tile range, depending on the sub type.
        /// </summary>
        int _arg2 = 0;
        int _arg3 = 0;

        /// <summary>
        /// Once set, Update does nothing, so a trap's one-shot actions and Remove run only once.
        /// </summary>
        bool isRemoved = false;
        /// <summary>
        /// Set only when the fourth lock field equals 1; the value is then scaled by max HP in
        /// ten-thousandths.
        /// </summary>
        bool _isPercent = false; //是否是按百分比扣血

        public void Dispose()
        {
            // Clears only the effect controller; it neither calls Remove nor sets isRemoved.
            if (_effectControler != null)
            {
                _effectControler.Clear(true);
            }
        }

        public void SetEffectGameObject(GameObject effect)
        {
            // The object must carry an EffectControler; otherwise the result is null and SetLoop
            // throws.
            _effectControler = effect.GetComponent<EffectControler>() as EffectControler;
            _effectControler.SetLoop(true);
        }

        public void SetCenterController(BaseControler value)
        {
            _centerController = value;
        }
        void Start()
        {
            //默认初始化参数 type,subType, delay, interval, range, data
       
            SysTrapVo trapSysVo = this.trapVo.SysTrapVo as SysTrapVo;
            // All delays are measured from this moment.
            _startTime = Time.time;
            _type = (TrapVo.TrapVoIdType)trapSysVo.type;
            _subType = trapSysVo.subType;
            // Times are converted from milliseconds to seconds once, so Update can compare them
            // with Time.time directly.
            _delay = trapSysVo.delay / 1000.0f + this.trapVo.delay;
            _interval = trapSysVo.interval / 1000.0f;
            _range = trapSysVo.range;
            //是否循环
            _loop = trapSysVo.recycle;
             
            //解析参数
            string trapSysValue = trapSysVo.data;
            string[] dataSplits = null;

            //是否按百分比减血
            _isPercent = false;

            // Only solid, lock and thing traps have their data string parsed; other types keep the
            // zero defaults. Example: lock data "500,300,1000,1" gives a 0.5 s first-hit delay,
            // value 300, a 1 s interval and percent damage.
            switch (_type)
            {
                case TrapVo.TrapVoIdType.TYPE_SOLID:
                    {
                        dataSplits = StringUtils.GetValueListFromString(trapSysValue, ',');
                        // Solid data is value,interval; int.Parse throws on a missing or
                        // non-numeric field.
                        _attackValue = int.Parse(dataSplits[0]);
                        _attackInterval = int.Parse(dataSplits[1]) / 1000.0f;
                    }
                    break;
                case TrapVo.TrapVoIdType.TYPE_LOCK:
                    {
                        dataSplits = StringUtils.GetValueListFromString(trapSysValue, ',');
                        _attackDelay = int.Parse(dataSplits[0]) / 1000.0f;
                        _attackValue = int.Parse(dataSplits[1]);
                        _attackInterval = int.Parse(dataSplits[2]) / 1000.0f;
                        if (dataSplits.Length > 3)
                        {
                            _level = int.Parse(dataSplits[3]);
                             // Only level 1 switches on percent damage; any level is also kept as
                             // the buff level for sub type 5.
                             _isPercent = _level == 1;
                        }
                    }
                    break;
                case TrapVo.TrapVoIdType.TYPE_THING:
                    {
                        dataSplits = StringUtils.GetValueListFromString(trapSysValue, ',');
                        // Thing data is count[,arg2[,arg3]]; missing extras stay 0.
                        _attackCount = int.Parse(dataSplits[0]);
                        if (dataSplits.Length > 1)
                        {
                            _arg2 = int.Parse(dataSplits[1]);
                        }
                        if (dataSplits.Length > 2)
                        {
                            _arg3 = int.Parse(dataSplits[2]);
                        }
                    }
                    break;
            }
            // Lock sub type 1 starts centred on the player. Update repeats this each time the trap
            // shows, so every cycle lands where the player stands at that moment.
            if (_type == TrapVo.TrapVoIdType.TYPE_LOCK && _subType == 1)
            {
                if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                {
                    Vector3 pos = AppMap.Instance.me.Controller.transform.position;
                    _centerController.Me.Pos(pos.x, pos.y, pos.z);
                }
            }

            // The tiles blocked here are unblocked with the same arguments when the thing trap
            // fires, provided the object has not moved.
            if (_type == TrapVo.TrapVoIdType.TYPE_THING && _subType == 3)
            {
                setTileBlock(true, _arg2, _arg3);
            }
            if (trapSysVo.show_name)
            {
                // Only traps flagged show_name that stand on a half-transparent map cell get the
                // 0.3 alpha.
                if (MapParser.Instance.isHalf_Transparent(base.transform.position.x , base.transform.position.z))
                {
                     com.game.manager.ModelEffectManager.ChangeAlpha( base.gameObject,0.3f,false);
                }
                
            }
        }

        /// <summary>
        /// Called per hit from outside. It returns false once the count is used up, and reaching
        /// zero lets Update fire the trap and remove it.
        /// </summary>
        public bool ReduceAttackCount()
        {
            if (_attackCount > 0)
            {
                _attackCount--;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applied from outside while the player stands in a solid sub type 3 area. The amount v is
        /// _attackInterval*1000, the raw second data field. Mode 1 subtracts v from the speed
        /// (speed 5, v 2 gives a ratio of 0.6), and mode 2 subtracts v ten-thousandths (v 2000
        /// gives 0.8). Modes 3 and 4 add in the same two ways. Any other mode leaves the ratio
        /// unchanged but still returns true.
        /// </summary>
        public bool CheckAndReduceSpeed()
        {
            if (_isInJianSuArea)
            {
                ActionControler aiController =  AppMap.Instance.me.Controller as ActionControler;
                if (_attackValue == 1)
                {
                    aiController.MoveSpeedRadio = (aiController.MoveSpeed - _attackInterval * 1000) / aiController.MoveSpeed;
                }
                else if (_attackValue == 2)
                {
                    aiController.MoveSpeedRadio = 1 - _attackInterval * 1000 / 10000;
                }
                else if (_attackValue == 3)
                {
                    aiController.MoveSpeedRadio = (aiController.MoveSpeed + _attackInterval * 1000) / aiController.MoveSpeed;
                }
                else if (_attackValue == 4)
                {
                    aiController.MoveSpeedRadio = 1 + _attackInterval * 1000 / 10000;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets A* walkability around the trap: value true blocks and false unblocks. World x and z
        /// are scaled by 1.6070609 and truncated to tile indices, so x 10 maps to tile 16.
        /// </summary>
        private void setTileBlock(bool value,int rangeType,int range)
        {
             
            Vector3 point = this.gameObject.transform.position;
            AutoRoad.intance.GetAstar().setTileWalkable((int)(point.x * 1.6070609f), (int)(point.z * 1.6070609f), !value);
            // A range of 0 touches only the centre tile.
            if (range != 0)
            {
                if (rangeType == 1)//圆形范围
                {
                   
                }
                else if (rangeType == 2) //矩形范围
                {  
                    // The rectangular type covers a (2r+1) by (2r+1) square; r 1 gives 9 tiles.
                    for (int i = -range; i <= range; i++)
                    {
                        for (int j = -range; j <= range; j++)
                        {
                            AutoRoad.intance.GetAstar().setTileWalkable((int)(point.x * 1.6070609f) + i, (int)(point.z * 1.6070609f) + j, !value);
                        }
                    }
                }
                else if (rangeType == 3) //水平方向
                {
                    // A row of 2r+1 tiles along x.
                    for (int i = -range; i <= range; i++)
                    {
                        AutoRoad.intance.GetAstar().setTileWalkable((int)(point.x * 1.6070609f) + i, (int)(point.z * 1.6070609f), !value);
                    }
                }
                else if (rangeType == 4) //垂直方向
                {
                    // A column of 2r+1 tiles along z.
                    for (int j = -range; j <= range; j++)
                    { 
                        AutoRoad.intance.GetAstar().setTileWalkable((int)(point.x * 1.6070609f), (int)(point.z * 1.6070609f) + j, !value);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: global stops run first, then the delay gate, then exactly one branch for
        /// the trap's type.
        /// </summary>
        void Update()
        {
            //如果已经通关,就不产生作用了
            if (CopyClearManager.Instance.HasOvered || isRemoved)
            {
                return;
            }

            MeDisplay me = AppMap.Instance.me;

            // Skips the frame during story movement, and when the player or its controller is
            // missing or the player VO reports isNoBeAttack. It also skips when the effect
            // controller is missing for a type not listed here; thing, collection and the other
            // pickup-style types run without an effect.
            if (MapMode.InStoryMove || (_effectControler == null && this._type != TrapVo.TrapVoIdType.TYPE_THING && this._type != TrapVo.TrapVoIdType.TYPE_COLLECTION &&
                this._type != TrapVo.TrapVoIdType.TYPE_SKYDROPITEM &&
                this._type != TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT && this._type != TrapVo.TrapVoIdType.TYPE_CRYSTA &&
                this._type != TrapVo.TrapVoIdType.TYPE_MTASK && this._type != TrapVo.TrapVoIdType.TYPE_GUILDWAR && this._type != TrapVo.TrapVoIdType.TYPE_STARWAR
                && this._type != TrapVo.TrapVoIdType.TYPE_CAMP)
                || (me == null || me.Controller == null || me.GetVo().isNoBeAttack()))
            {
                return;
            }
            //延时消逝
            if (_isDisplay == false)
            {
                // The test is strictly greater: with a delay of 0, the trap shows on the first
                // frame whose time has moved past _startTime.
                if (Time.time - _startTime > _delay)
                {
                    _isDisplay = true;
                    _displayTime = Time.time;

                    // Re-centres on every show, so a looping lock trap reappears under the player.
                    if (_type == TrapVo.TrapVoIdType.TYPE_LOCK && _subType == 1)
                    {
                        if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                        {
                            Vector3 pos = AppMap.Instance.me.Controller.transform.position;
                            _centerController.Me.Pos(pos.x, pos.y, pos.z);
                        }
                    }

                    if (_effectControler != null)
                    {
                        _effectControler.Show();
                    }
                }
            }

            if (_isDisplay == false)
            {
                if (_effectControler != null)
                {
                    // Kept inactive on every frame until the delay ends.
                    _effectControler.gameObject.SetActive(false);
                }
                return;
            }

            if (_type == TrapVo.TrapVoIdType.TYPE_SOLID)
            {
                // Sub type 3 checks every frame, because its _attackInterval holds the speed
                // amount, not a period.
                if (Time.time - _attackTime > _attackInterval || _subType == 3)
                {
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    // Leaving range clears the slow flag but not _attackTime, so a player
                    // re-entering after the interval is hit at once.
                    if (dist * 1000 > _range)
                    {
                        _isInJianSuArea = false;
                        return;
                    }
                    else
                    {
                        _attackTime = Time.time;
                    }
                    // The CurHp > 0 test keeps a dead player from being hit or sent a second death
                    // action.
                    if (_subType == 1 && MeVo.instance.CurHp > 0)
                    {
                        // CurHp is unsigned, so the result is clamped to 0 instead of subtracting
                        // past it.
                        if (MeVo.instance.CurHp >= _attackValue)
                        {
                            MeVo.instance.CurHp -= (uint)_attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurHp = 0;
                        }

                        if (MeVo.instance.CurHp == 0)
                        {
                            // At 0 HP a death action is queued instead of the hit number and
                            // effect.
                            ActionVo dActionVo = new ActionVo();
                            dActionVo.ActionType = "death";
                            me.Controller.AttackController.AddAttackList(dActionVo);
                        }
                        else
                        {                           
                            me.Controller.AiController.AddHudView(false, false, false, false, (int)_attackValue, (int)MeVo.instance.CurHp, Color.yellow);
                            Effect effect = new Effect();
                            effect.URL = "Effect/Skill/401141.assetbundle";
                            effect.Offset = new Vector3(0, 0.55f, 0);
                            effect.Target = me.GoBase;
                            effect.Zoom = 1.0f;
                            effect.EulerAngles = Vector3.zero;
                            effect.NeedCache = true;
                            EffectMgr.Instance.CreateSkillEffect(effect);
                            me.StartShowModelBeAttackedEffect();
                        }
                        // When the map needs sync, the HP loss is reported through BuffControl;
                        // the full value is sent even when clamping took less.
                        if (MapParser.Instance.NeedSyn)
                        {
                            Singleton<BuffControl>.Instance.BuffUpdateHpMp((byte)BuffControl.HPMP_TYPE.HP_TYPE,0, (byte)BuffControl.HPMP_REASON.BUFF, (uint)_attackValue);
                        }
                    }
                    else if (_subType == 2)
                    {
                        // MP loss is applied locally and announced with DataUpdate; no sync call
                        // is made.
                        if (MeVo.instance.CurMp >= _attackValue)
                        {
                            MeVo.instance.CurMp -= (uint)_attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurMp = 0;
                        }

                        MeVo.instance.DataUpdate(MeVo.DataHpMpUpdate);
                    }
                    else if (_subType == 3)
                    {
                        // The slow itself is applied by CheckAndReduceSpeed.
                        _isInJianSuArea = true;
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_LOCK)
            {
                // One cycle lasts the effect's action time; a duration of 0 or less never ends the
                // cycle, so the trap keeps attacking.
                float duration = _effectControler.getActionTime();
                if (_effectControler != null && duration > 0 && Time.time - _displayTime > duration)
                {
                    if (_effectControler != null)
                    {
                        _effectControler.Reset();
                    }
                    _startTime = Time.time;
                    // Later cycles wait the configured interval instead of the initial delay.
                    _delay = _interval;
                    _isDisplay = false;
                    if (_loop == false)
                    {
                        // Remove sets isRemoved, so the timers reset above are not used again.
                        Remove();
                    }
                }
                else
                {
                    // A hit needs both the first-hit delay since the show and the attack interval
                    // since the last hit. _attackTime starts at 0, so the first hit comes right
                    // after _attackDelay.
                    if (Time.time - _displayTime > _attackDelay && Time.time - _attackTime > _attackInterval)
                    {
                        float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                        if (dist * 1000 > _range)
                        {
                            return;
                        }
                        else
                        {
                            _attackTime = Time.time;   
                        }

                        if (_subType == 1 || _subType == 2)
                        {
                            float value = _attackValue;
                            if (_isPercent)
                            {
                                // Percent damage is in ten-thousandths of max HP: value 500 with
                                // Hp 20000 gives 1000.
                                value = _attackValue * MeVo.instance.Hp / 10000;
                            }
                            if (MeVo.instance.CurHp >= value)
                            {
                                // value is truncated to uint here and in the HUD and sync calls.
                                MeVo.instance.CurHp -= (uint)value;
                            }
                            else
                            {
                                MeVo.instance.CurHp = 0;
                            }

                            if (MeVo.instance.CurHp == 0)
                            {
                                ActionVo dActionVo = new ActionVo();
                                dActionVo.ActionType = "death";
                                me.Controller.AttackController.AddAttackList(dActionVo);
                            }
                            else
                            {
                                //显示伤害
                                 me.Controller.AiController.AddHudView(false, false, false, false, (int)value, (int)MeVo.instance.CurHp, Color.yellow);
                                Effect effect = new Effect();
                                effect.URL = "Effect/Skill/401141.assetbundle";
                                effect.Offset = new Vector3(0, 0.55f, 0);
                                effect.Target = me.GoBase;
                                effect.Zoom = 1.0f;
                                effect.EulerAngles = Vector3.zero;
                                effect.NeedCache = true;
                                EffectMgr.Instance.CreateSkillEffect(effect);
                                me.StartShowModelBeAttackedEffect();
                            }
                            if (MapParser.Instance.NeedSyn)
                            {
                                Singleton<BuffControl>.Instance.BuffUpdateHpMp((byte)BuffControl.HPMP_TYPE.HP_TYPE, 0, (byte)BuffControl.HPMP_REASON.BUFF, (uint)value);
                            }
                        }
                        else if (_subType == 3)
                        {
                            MeDisplay meDisplay = AppMap.Instance.me;
                            BaseControler control = meDisplay.Controller;
                            Vector3 point = control.transform.position;
                            point.y += control.GetMeByType<ActionDisplay>().BoxCollider.size.y;
                            // Gold sub type: shows "+value" over the player and credits the value
                            // to the battle view and to copy mode.
                            HeadInfoItemManager.Instance.ShowDropTextByTarget(meDisplay, HeadInfoItemType.Gold,
                                "+" + _attackValue,true);
                            Singleton<BattleView>.Instance.AddItemNum(900003, (uint)_attackValue);//加金币
                            Singleton<CopyMode>.Instance.NotifyGetGoldItem((uint)_attackValue,0u);
                        }
                        else if (_subType == 5)
                        {
                            // Buff sub type: _attackValue is the buff id and the fourth data field
                            // is its level; the center's display is passed as the source.
                            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)_attackValue, (uint)_level);
                            Singleton<BuffMode>.Instance.AddBuff(buffVo, AppMap.Instance.me, true, _centerController.Me);
                        }
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_THING)
            {
                // Waits until outside calls to ReduceAttackCount use up the count, then fires once
                // and removes itself.
                if (_attackCount > 0)
                {
                    return;
                }
                if (_subType == 1)
                {
                    SoundMgr.Instance.PlayUIAudio("3020", 0f, false);
                    if (_arg2 != 0)
                    {
                        // A drop id of 0 means no drop.
                        Singleton<MapControl>.Instance.CreateDrop((uint)_arg2, gameObject.transform.position.x, gameObject.transform.position.z);
                    }
                }
                else if (_subType == 2)
                {
                    SoundMgr.Instance.PlayUIAudio("3022", 0f, false);
                    Effect effect = new Effect();
                    // _arg2 is the effect id and _arg3 the HP damage, applied with the same clamp,
                    // death and sync steps as the solid trap.
                    effect.URL = UrlUtils.GetSkillEffectUrl(_arg2.ToString());
                    effect.AutoDestroy = true;
                    effect.BasePosition = base.transform.position;
                    EffectMgr.Instance.CreateSkillEffect(effect);

                    if (MeVo.instance.CurHp >= (ulong)_arg3)
                    {
                        MeVo.instance.CurHp -= (uint)_arg3;
                    }
                    else
                    {
                        MeVo.instance.CurHp = 0;
                    }

                    if (MeVo.instance.CurHp == 0)
                    {
                        ActionVo dActionVo = new ActionVo();
                        dActionVo.ActionType = "death";
                        me.Controller.AttackController.AddAttackList(dActionVo);
                    }
                    else
                    {
                        //显示伤害
                        me.Controller.AiController.AddHudView(false, false, false, false, _arg3, (int)MeVo.instance.CurHp, Color.yellow);
                        Effect effect1 = new Effect();
                        effect1.URL = "Effect/Skill/401141.assetbundle";
                        effect1.Offset = new Vector3(0, 0.55f, 0);
                        effect1.Target = me.GoBase;
                        effect1.Zoom = 1.0f;
                        effect1.EulerAngles = Vector3.zero;
                        effect1.NeedCache = true;
                        EffectMgr.Instance.CreateSkillEffect(effect1);
                        me.StartShowModelBeAttackedEffect();
                    }
                    if (MapParser.Instance.NeedSyn)
                    {
                        Singleton<BuffControl>.Instance.BuffUpdateHpMp((byte)BuffControl.HPMP_TYPE.HP_TYPE, 0, (byte)BuffControl.HPMP_REASON.BUFF, (uint)_arg3);
                    }
                }
                else if (_subType == 3)
                {
                    // Unblocks with the same arguments Start used to block.
                    setTileBlock(false,_arg2, _arg3);
                }
                Remove();
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_BUFF)
            {
                // Buff pickup is requested every half second while the player is in range; this
                // branch never removes the trap.
                if (Time.time - _lastCheckCollide > 0.5f)
                {
                    _lastCheckCollide = Time.time;
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    if (dist * 1000 <= _range)
                    {
                        Singleton<MapControl>.Instance.PickElemBuff(_centerController.Me.GetVo().Id);
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_CANDY ||
                    _type == TrapVo.TrapVoIdType.TYPE_COLLECTION ||
                    _type == TrapVo.TrapVoIdType.TYPE_SKYDROPITEM ||
                    _type == TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT ||
                    _type == TrapVo.TrapVoIdType.TYPE_CRYSTA ||
                    _type == TrapVo.TrapVoIdType.TYPE_MTASK ||
                    _type == TrapVo.TrapVoIdType.TYPE_GUILDWAR ||
                    _type == TrapVo.TrapVoIdType.TYPE_STARWAR ||
                    _type == TrapVo.TrapVoIdType.TYPE_CAMP
                )
            {
                if (Time.time - _lastCheckCollide > 0.5f)
                {
                    // These early returns come before _lastCheckCollide is updated, so the checks
                    // repeat every frame until they pass. A collection trap needs the task model
                    // to report its id as a collection, and a player state or temp state of 11
                    // also skips.
                    if (_type == TrapVo.TrapVoIdType.TYPE_COLLECTION && !Singleton<TaskModel>.Instance.IsCollection(trapVo.SysTrapVo.id) || MeVo.instance.Controller.ACTControler.State == 11 ||
                        MeVo.instance.Controller.ACTControler.TempState == 11)
                    { return; }

                    if (_type == TrapVo.TrapVoIdType.TYPE_CRYSTA && !Singleton<ResourceFightMode>.Instance.HasCrystalCount())
                    { return; }

                    _lastCheckCollide = Time.time;
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    // Reports collect-in when in range and collect-out when not, on every
                    // half-second check rather than only on change.
                    if (dist * 1000 <= _range)
                    {
                        Singleton<CollectMode>.Instance.CollectIn(_centerController.Me.GetVo(), CollectType.Trap);
                    }
                    else
                    {
                        Singleton<CollectMode>.Instance.CollectOut((uint)_centerController.Me.GetVo().Id);
                    }
                }
            }
        }

        void Remove()
        {
            // Set first so Update stops at once, including while the die animation plays.
            isRemoved = true;

            Animation animation = base.gameObject.GetComponentInChildren<Animation>();
            // Compares the raw config type with 3; only then, and only when a die clip exists, is
            // removal delayed by the clip's length.
            if (trapVo.SysTrapVo.type == 3 && animation != null && animation["die"] != null)
            {
                AnimationState dieEffect = animation["die"];
                animation.Play(dieEffect.name);
                vp_Timer.In(dieEffect.length, () =>
                {
                    // Clears the spawn state at the VO's X and Y before removing the display from
                    // the map.
                    TrapSpawnMgr.instance.ClearState(_centerController.Me.GetVo().X, _centerController.Me.GetVo().Y);
                    AppMap.Instance.remove(_centerController.Me, true);
                });
            }
            else
            {
                TrapSpawnMgr.instance.ClearState(_centerController.Me.GetVo().X, _centerController.Me.GetVo().Y);
                AppMap.Instance.remove(_centerController.Me, true);
            }
        }
    }
}
