/*
 * Drives a pet's per-frame behaviour: following its master, choosing enemies and casting skills at
 * them. Start caches the pet and master data, and Update keeps retrying Init until the master's
 * transform exists; Init sets move speed and decides whether this client reports positions or
 * stays passive. Each Update runs a fixed chain of early exits and teleports the pet back when it
 * is FLY_MAX_DISTANCE or more from the master. It then picks a target and tries a skill, and
 * otherwise closes in with GoToDest or falls back to DoIdleLogic, which keeps the pet near the
 * master's back. Moves go through MoveTo so they can be reported through SendPosition, and
 * _waitTime throttles repeated move orders.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.u3d.bases.controller {
    /// <summary>
    /// Unity calls Start once and Update every frame on this component.
    /// </summary>
    public class PetAiController : AiControllerBase {

        private TrumpVo _meVo;
        private PlayerVo _masterVo;
        private bool _isMyPet;

        private Transform _master;
        /// <summary>
        /// Slot of this pet in the master's lingBaoList; GetCanGoDest only tells 0 apart from any
        /// other value (including -1 from IndexOf), so two pets fan out to opposite sides.
        /// </summary>
        private int _masterPetIndex;
        /// <summary>
        /// Slot of a skill the pet is backing off to use; -1 means none is pending, and while it is
        /// set DoUseSkillToTarget considers only that slot.
        /// </summary>
        private int _chooseIndex = -1; 
        /// <summary>
        /// Last retreat spot picked by GoAwayLine, reused while it still lies far enough from the
        /// target.
        /// </summary>
        private float _chooseX;
        private float _chooseZ;
        public const float MAX_DISTANCE = 2.5f;
        public const float FLY_MAX_DISTANCE = 8f;
        public const float SMOOTH_ANGLE_TIME = 5f;
        /// <summary>
        /// Divisor for skill ranges: the pet retreats when closer than range / DISTANCE_SCALE, so
        /// within half the range at 2.
        /// </summary>
        private int DISTANCE_SCALE = 2;
        /// <summary>
        /// Seconds since the last move order; Update issues no new follow or chase move until it
        /// reaches WAIT_INTERVAL, and each issued move resets it to 0.
        /// </summary>
        private float _waitTime;
        private float WAIT_INTERVAL = 0.6f;
        private bool _init = false;
        /// <summary>
        /// Last coordinates handed to the server, kept so SendPosition can skip repeats.
        /// </summary>
        private float sendX;
        private float sendY;

        public ActionDisplay _currentTarget;
        private int _currentMapType;
        /// <summary>
        /// Set only on synchronised maps for the local player's pet; then every AI move is
        /// reported.
        /// </summary>
        public bool needSendPosition = false;
        /// <summary>
        /// Set for other players' pets on synchronised maps; Update checks it only when the master
        /// has no AI controller.
        /// </summary>
        private bool notAi = false;
        private SkillController _skillController;
        /// <summary>
        /// Reused for every range check; each skill test overwrites its fields before calling
        /// DamageCheck.
        /// </summary>
        private Damage damage = new Damage();

        /// <summary>
        /// Shortest cooldown among learned skills and the slot holding it; only charmed pets use
        /// this pair. It is recomputed only while NormalSkillCd is 0 or less.
        /// </summary>
        private int NormalSkillCd;
        private int NormalSkillIndex;

        /// <summary>
        /// Master position at the last follow move or turn; DoIdleLogic does nothing until the
        /// master leaves it.
        /// </summary>
        private Vector3 _lastMasterPosition;
        /// <summary>
        /// Time of the last idle turn; turns happen at most once per SMOOTH_ANGLE_TIME seconds.
        /// </summary>
        private float _lastSmoothAngleTime;

        private void Start()
        {
            _meVo = MeController.GetMeVoByType<TrumpVo>();
            _masterVo = _meVo.MasterVo;
            // Only a master that is a MeVo makes this the local player's pet; the flag gates path
            // checks, position reports and the follow-mode check.
            _isMyPet = _masterVo is MeVo;
            _masterPetIndex = _masterVo.lingBaoList.IndexOf(_meVo);

            BaseRoleVo = _meVo;

            _waitTime = 0;
            // Init may leave _init false if the master's controller is not ready yet; Update then
            // calls it again each frame.
            Init();
        }
        private void Init()
        {
            // Without the master's controller and transform nothing is set, so _init stays false.
            if (_masterVo.Controller != null && _masterVo.Controller.transform != null)
            {
                _master = _masterVo.Controller.transform;
                _currentMapType = MapParser.Instance.MapVo.type;
                // Map type 1 gets one speed value and every other type the other; the numbers go
                // to ChangeSpeed as they stand.
                if (_currentMapType == 1)
                {
                    MeController.ChangeSpeed(3110);
                }
                else
                {
                    MeController.ChangeSpeed(3888);
                }
                _skillController = MeController.SkillController;
                // Both flags are cleared first, so each Init starts from the non-synchronised case
                // before the map's NeedSyn is applied.
                needSendPosition = notAi = false;
                if(MapParser.Instance.NeedSyn)
                {
                    if(_isMyPet)
                    {
                        needSendPosition = true;
                    }
                    else
                    {
                        notAi = true;
                    }
                }
                _init = true;
            }
        }

        bool CheckCanMove()
        {
            // Other players' pets can always move; the local pet moves only in the follow
            // operation mode, and otherwise it holds position and only fights nearby enemies.
            if (!_isMyPet) return true;

            if (Singleton<MapMode>.Instance.MyPetOperationMode == MapMode.PET_OPERATION_MODE_FOLLOW)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Places the pet beside the master, or at (x, y) when sync is set, then resets follow
        /// state, targets and skill effects. It does nothing at all on IsZiFuFight maps.
        /// </summary>
        public void ReturnToMaster(bool sync = false, float x = 0, float y = 0)
        {
            if (MapParser.Instance.IsZiFuFight) return;

            if (sync)
            {
                MeController.Me.Pos(x, y);
            }
            else
            {
                // The master's position is scaled into pathfinding grid units, checkNode searches
                // around it with 4 as its argument, and the node found is scaled back; the two
                // factors multiply to about 1. If no node is found the pet keeps its place, but
                // the resets below still run.
                Vector2 pos = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);
                Node _node = AutoRoad.intance.GetAstar().checkNode(pos, 4);
                if (_node != null)
                {
                    MeController.Me.Pos(_node.x * 0.62225395f, _node.y * 0.62225395f);
                }
            }
            // Recording the master position makes DoIdleLogic wait until the master moves again,
            // and zeroing _waitTime restarts the move throttle.
            _lastMasterPosition = _master.position;
            _waitTime = 0;
            if (needSendPosition)
            {
                // Sent as momentary, so SendPosition skips its duplicate check.
                SendPosition(transform.position.x, transform.position.z, true);
            }
            MeController.StopWalk(true);
            PetDisplay pet = MeController.Me as PetDisplay;
            if (pet != null)
            {
                pet.ClearPetTarget();
                if (_isMyPet)
                {
                    pet.ShowReliveEffect();
                }
            }
            // Effects of the pet's skills are cleared before AddAroundSkillEffect runs at the new
            // position.
            EffectMgr.Instance.Clear(MeController.SkillController);
            MeController.trumpSkillController.AddAroundSkillEffect();
        }

        public void SendPosition(float x, float z, bool isMoment)
        {
            // Only the local pet on a synchronised map sends anything.
            if (needSendPosition == false) return;

            // A repeat of the last sent pair is skipped unless isMoment forces it. Coordinates
            // travel as truncated hundredths in a ushort: x = 12.345 becomes 1234.
            if (sendX != x || sendY != z || isMoment)
            {
                sendX = x;
                sendY = z;

                Singleton<MapMode>.Instance.SendPetPosition(_meVo.Id, (ushort)(sendX * 100), (ushort)(sendY * 100), isMoment);
            }
        }
        private void MoveTo(float x, float z)
        {
            // Every AI move passes through here, so the destination is reported whenever
            // needSendPosition is set.
            MeController.MoveTo(x, z);
            if (needSendPosition)
            {
                SendPosition(x, z, false);
            }
        }
        private void Update()
        {
            // The order of the early exits matters: pause, late Init, a lost master, story mode,
            // then the AI switch. Only after these does the frame count toward _waitTime.
            if (MapMode.AIPause) return;
            if (_init == false)
            {
                Init();
                return;
            }

            // A missing master normally disposes the pet. While the master display reports
            // ChangedBody, the pet waits instead.
            if (_master == null)
            {
                MeDisplay masterD = _meVo.MasterDisplay as MeDisplay;
                if (masterD != null && masterD.GetVo() != null && masterD.GetVo().ChangedBody)
                {
                    return;
                }
                MeController.Me.Dispose();
                return;
            }

            if (MapMode.InStory) return;
            // Another player's pet follows its master's AI switch and acts only while that
            // master's AI controller has IsAi set. Without such a controller, notAi decides.
            if (!_isMyPet && _masterVo != null && _masterVo.Controller != null && _masterVo.Controller.AiController != null)
            {
                if (!_masterVo.Controller.AiController.IsAi) return;
            }
            else
                if (notAi) return;



            _waitTime += Time.deltaTime;

            // Only the local player's living pet calls SpeakWord, and it does so every frame.
            if (_meVo.MasterVo == MeVo.instance && _meVo.CurHp > 0)
            {
                MeController.GetMeByType<PetDisplay>().SpeakWord();
            }

            // This distance check sits before the busy-state exit, so a movable pet is pulled back
            // even in the middle of a skill.
            if (MeController.ACTControler.State == (int)ACTION_ID.DIE) return;

            if (!MapParser.Instance.IsZiFuFight)
            {
                // Distance is measured on x and z only, so height is ignored. At 8 units or more,
                // a pet that may move jumps back instead of walking.
                float distance = Mathf.Sqrt(
                    (transform.position.x - _master.position.x) * (transform.position.x - _master.position.x) +
                    (transform.position.z - _master.position.z) * (transform.position.z - _master.position.z));
                if (distance >= FLY_MAX_DISTANCE)
                {
                    if (CheckCanMove())
                    {
                        ReturnToMaster();
                        return;
                    }
                }
            }


            // A pet busy in anything other than idle or run continues only if its current skill
            // allows moving.
            if (MeController.ACTControler.State != (int)ACTION_ID.IDLE && MeController.ACTControler.State != (int)ACTION_ID.RUN &&
                _skillController.SkillCanMove == false) return;


            PetDisplay me = MeController.Me as PetDisplay;
            // On IsZiFuFight maps the pet keeps one target and searches for the nearest enemy only
            // when it has none. The frame then continues into the shared target chain below.
            if (MapParser.Instance.IsZiFuFight)
            {
                if (_currentTarget == null)
                {
                    _currentTarget = FindNearestEnemyInMapRange();

                    if (_currentTarget != null)
                        DoUseSkillToTarget(_currentTarget);
                }
            }
            else if (!CheckCanMove())
            {
                // A local pet that is not in follow mode drops its target and only casts at the
                // nearest enemy in range, without moving.
                _currentTarget = null;

                ActionDisplay nearestEnemy = FindNearestEnemyInMapRange();
                if (nearestEnemy != null)
                {
                    DoUseSkillToTarget(nearestEnemy);
                }
                return;
            }


            // Attackers flagged NoBeFind are dropped so the chain below cannot pick them.
            if (me.attackMasterDisplay != null && me.attackMasterDisplay.NoBeFind)
            {
                me.attackMasterDisplay = null;
            }
            if (me.attackPetDisplay != null && me.attackPetDisplay.NoBeFind)
            {
                me.attackPetDisplay = null;
            }

            // Priority order: a charm target overrides everything, then the current target,
            // whoever attacked the master, whoever attacked the pet, and whatever the master
            // attacks. Each needs a controller and HP above 0, and a successful cast ends the
            // frame. When none qualifies, all remembered targets are cleared.
            if (_meVo.IsCharm())
            {
                _currentTarget = GetCharmTarget();
                if (_currentTarget != null && _currentTarget.Controller != null && DoUseNormalSkillToTarget(_currentTarget))
                {
                    return;
                }
            }
            else if (_currentTarget != null && _currentTarget.Controller != null && _currentTarget.GetMeVoByType<BaseRoleVo>().CurHp > 0)
            {
                if (DoUseSkillToTarget(_currentTarget))
                {
                    return;
                }
            }
            else if (me.attackMasterDisplay != null && me.attackMasterDisplay.Controller != null && me.attackMasterDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
            {
                _currentTarget = (MeController.Me as PetDisplay).attackMasterDisplay;
                if (DoUseSkillToTarget(_currentTarget))
                {
                    return;
                }
            }
            else if (me.attackPetDisplay != null && me.attackPetDisplay.Controller != null && me.attackPetDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
            {
                _currentTarget = (MeController.Me as PetDisplay).attackPetDisplay;
                if (DoUseSkillToTarget(_currentTarget))
                {
                    return;
                }
            }
            else if (me.masterAttackDisplay != null && me.masterAttackDisplay.Controller != null && me.masterAttackDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
            {
                _currentTarget = (MeController.Me as PetDisplay).masterAttackDisplay;
                if (DoUseSkillToTarget(_currentTarget))
                {
                    return;
                }
            }
            else
            {
                _currentTarget = null;
                me.attackMasterDisplay = null;
                me.attackPetDisplay = null;
                me.masterAttackDisplay = null;
            }

            // Pets with zero speed or a no-move state stop here, after any skill attempt.
            if (MeController.MoveSpeed == 0 || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove()) return;
            // Reached only when a skill allows moving; the pet then chases the nearest enemy
            // without waiting for the throttle.
            if (MeController.ACTControler.State != (int)ACTION_ID.IDLE && MeController.ACTControler.State != (int)ACTION_ID.RUN)
            {
                ActionDisplay enemy = FindNearestEnemyInMapRange();
                if (enemy != null)
                {
                    GoToDest(enemy);
                    return;
                }
            }

            if (_waitTime < WAIT_INTERVAL) return;

            // On IsZiFuFight maps the earlier follow-mode check was skipped, so a local pet not in
            // follow mode is stopped here.
            if (!CheckCanMove())
            {
                if (MeController.IsWalking)
                    MeController.StopWalk(true);

                return;
            }

            // When GoToDest cannot bring the pet toward the target, every remembered target is
            // dropped so the next frame picks again.
            if (_currentTarget != null && _currentTarget.Controller != null)
            {
                if (GoToDest(_currentTarget))
                {
                    _waitTime = 0;
                }
                else
                {
                    _currentTarget = null;
                    me.attackMasterDisplay = null;
                    me.attackPetDisplay = null;
                    me.masterAttackDisplay = null;
                }
            }
            else
            {
               DoIdleLogic();
            }
        }

        /// <summary>
        /// Caches the learned slot with the smallest cooldown; ties keep the earlier slot. For cds
        /// [3000, 1000, 1000], slot 0 is taken first, then slot 1 replaces it, and slot 2 is not
        /// smaller, so slot 1 stays. It casts only when that skill is ready, open and covers the
        /// target, and it returns whether a cast was requested.
        /// </summary>
        private bool DoUseNormalSkillToTarget(ActionDisplay target)
        {
            if (NormalSkillCd <= 0)
            {
                for (int i = 0; i < _skillController.LearnedSkillList.Count; i++)
                {
                    if (_skillController.LearnedSkillList[i] == 0) continue;
                    SysSkillBaseVo baseSkill = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);

                    if (NormalSkillCd <= 0 || baseSkill.cd < NormalSkillCd)
                    {
                        NormalSkillCd = baseSkill.cd;
                        NormalSkillIndex = i;
                    }
                }
            }

            if (_skillController.IsSkillCdReady(NormalSkillIndex) && CheckSkillOpen(_skillController.LearnedSkillList[NormalSkillIndex]))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[NormalSkillIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;

                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, target, true, false, false))
                {
                    // The pet stops, faces the target, then requests the cast.
                    MeController.StopWalk();
                    MeController.transform.LookAt(target.Controller.transform.position);
                    _skillController.RequestUseSkill(NormalSkillIndex);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Works only from idle or run. Slots are scanned from the second-to-last down to 0, so the
        /// last slot is never used here and higher slots win. For each ready, open, active skill,
        /// the pet backs off when the target is too close, or casts when the target is covered.
        /// Returns true when either happened.
        /// </summary>
        private bool DoUseSkillToTarget(ActionDisplay target)
        {
            if (MeController.ACTControler.State != (int)ACTION_ID.IDLE && MeController.ACTControler.State != (int)ACTION_ID.RUN) return false;

            float deltaX = target.Controller.transform.position.x - transform.position.x;
            float deltaZ = target.Controller.transform.position.z - transform.position.z;
            float distance = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);

            for (int i = _skillController.LearnedSkillList.Count - 2; i >= 0; i--)
            {
                if (_skillController.LearnedSkillList[i] == 0) continue;

                // While a retreat is pending, every other slot is ignored until the chosen one is
                // cast.
                if (_chooseIndex != -1 && i != _chooseIndex) continue;

                if (_skillController.IsSkillCdReady(i) && CheckSkillOpen(_skillController.LearnedSkillList[i]))
                {
                    SysSkillBaseVo baseSkill = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                    if (!baseSkill.active) continue;

                    damage.skillVo = baseSkill;
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = MeController.transform;
                    damage.checkedTime = 0;

                    // mon_spacing is scaled by 0.001. With 4000 the range is 4, so the pet
                    // retreats when the target is closer than 2.
                    if (distance < damage.skillVo.mon_spacing * 0.001f / DISTANCE_SCALE)
                    {
                        GoAwayLine(target, damage.skillVo.mon_spacing * 0.001f);
                        _chooseIndex = i;
                        return true;
                    }

                    if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, target, true, false, false))
                    {
                        MeController.StopWalk();
                        // LockEnemy and clearing _chooseIndex happen only when RequestUseSkill
                        // returns nonzero; the method reports true either way.
                        if (_skillController.RequestUseSkill(i) != 0)
                        {
                            _skillController.LockEnemy = target;
                            _chooseIndex = -1;
                        }
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Compares squared distances against a start of 1000000, so enemies 1000 units or more
        /// away never count. Dead enemies are skipped, and so are players on IsZiFuFight maps.
        /// Returns null when nothing qualifies.
        /// </summary>
        ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay nearDisplay = null;
            float distance = 1000000.0f;

            IList<ActionDisplay> enemys = MeController.SkillController.GetEnemyDisplay(null, false);
            int count = 0;
            foreach (ActionDisplay enemy in enemys)
            {
                if (enemy.Controller == null) continue;
                if (enemy.GetMeVoByType<BaseRoleVo>().CurHp == 0 || (MapParser.Instance.IsZiFuFight && enemy.Type == EntityType.ET_PLAYER)) continue;
                count++;

                Vector3 dis = enemy.Controller.transform.position - this.transform.position;
                float tmpDis = dis.sqrMagnitude;
                if (tmpDis < distance)
                {
                    nearDisplay = enemy;
                    distance = tmpDis;
                }
            }
            return nearDisplay;
        }

        /// <summary>
        /// A skill missing from the trump's normalSkillList counts as open. A listed one returns
        /// the isOpen flag of its first match.
        /// </summary>
        bool CheckSkillOpen(uint skillId)
        {
            List<TrumpNormalSkillVo> trumpNormalSkillVo = MeController.Me.GetMeVoByType<TrumpVo>().normalSkillList;
            for (int index = 0; index < trumpNormalSkillVo.Count; index++)
            {
                if (trumpNormalSkillVo[index].id == skillId)
                {
                    return trumpNormalSkillVo[index].isOpen;
                }
            }
            return true;
        }

        void DoIdleLogic()
        {
            if (MapParser.Instance.IsZiFuFight) return;

            // Nothing happens until the master has moved since the last follow or turn. Vector3 ==
            // compares within a small tolerance.
            if (_lastMasterPosition == _master.position) return;
            //设置宠物到我距离不超过某个值
            float deltaX = transform.position.x - _master.position.x;
            float deltaZ = transform.position.z - _master.position.z;
            float distance = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);

            // Inside MAX_DISTANCE the pet does not walk. If both the pet and the master are idle,
            // and the last turn was over SMOOTH_ANGLE_TIME seconds ago, it turns to the master's
            // facing.
            if (distance < MAX_DISTANCE)
            {
                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME)
                {
                    //如果方向改变则转向
                    if (MeController.ACTControler.State == (int)ACTION_ID.IDLE && _masterVo.Controller != null &&
                        _masterVo.Controller.ACTControler.State == (int)ACTION_ID.IDLE)
                    {
                        MeController.SmoothAngleChangeByAngle((int)_master.rotation.eulerAngles.y);
                        _lastSmoothAngleTime = Time.time;
                        _lastMasterPosition = _master.position;
                        _waitTime = 0;
                    }
                }
                return;
            }
            
            // For the local pet, route choice is wrapped in UnLockAllBarrier(true) and
            // UnLockAllBarrier(false), so the second call runs on every path out below.
            if (_isMyPet)
            {
                MapParser.Instance.UnLockAllBarrier(true);
            }
           
            Vector3 dest = GetCanGoDest();
            // Vector3.zero is GetCanGoDest's value for nothing found.
            if (dest != Vector3.zero)
            {
                _lastMasterPosition = _master.position;
                MoveTo(dest.x, dest.z);
                _waitTime = 0;
            }
            else
            {
                // Fallback A* path from the pet to the master in grid units. Each cell is shifted
                // by 0.5, scaled back and sent as hundredths: cell x 10 gives 10.5 * 100 *
                // 0.62225395 ≈ 653.4, stored as 653.
                Vector2 mypos = new Vector2(transform.position.x * 1.6070609f, transform.position.z * 1.6070609f);
                Vector2 targetpos = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);
                List<Vector2> path = AutoRoad.intance.GetAstar().FindPath(mypos, targetpos, 2);
                if (null != path && path.Count > 0)
                {
                    List<PPath> lst = new List<PPath>();
                    for (int i=0;i<path.Count;i++)
                    {
                        PPath point = new PPath();
                        point.x = (ushort)((path[i].x + 0.5f) * 100f * 0.62225395f);
                        point.y = (ushort)((path[i].y + 0.5f) * 100f * 0.62225395f);
                        lst.Add(point);
                    }
                    MeController.SetMovePath(lst, null);
                    _lastMasterPosition = _master.position;
                    _waitTime = 0;
                }
            }
            if (_isMyPet)
            {
                MapParser.Instance.UnLockAllBarrier(false);
            }
        }
        /// <summary>
        /// Takes the smallest mon_spacing * 0.001 over the nonzero slots before the last two, then
        /// scales it by the pet's x scale. With two or fewer slots no slot qualifies, and
        /// float.MaxValue itself is scaled.
        /// </summary>
        float GetMyMinDistance()
        {
            float distance = float.MaxValue;
            for (int i = 0; i < _skillController.LearnedSkillList.Count - 2; i++)
            {
                if (_skillController.LearnedSkillList[i] == 0) continue;
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;

                float tmp = damage.skillVo.mon_spacing * 0.001f;
                if (distance > tmp)
                {
                    distance = tmp;
                }
            }
            distance *= transform.localScale.x;
            return distance;
        }
        /// <summary>
        /// Tries first to get within the shortest skill range. If that range is unavailable or
        /// GoLine fails, distance 0 sends the pet straight at the target. Returns false only when
        /// both attempts fail.
        /// </summary>
        bool GoToDest(ActionDisplay target)
        {
            float maxDistance = GetMyMinDistance();
            if (maxDistance != float.MaxValue && GoLine(target, maxDistance)) return true;
            if (GoLine(target, 0)) return true;
            return false;
        }

        /// <summary>
        /// Reuses the previous retreat spot while it still lies more than distance / DISTANCE_SCALE
        /// from the target's current position. Otherwise it tries up to 10 random directions at
        /// exactly distance from the target and moves to the first one checkCanGo accepts. Returns
        /// true in every case.
        /// </summary>
        bool GoAwayLine(ActionDisplay target, float distance)
        {
            if (_chooseIndex != -1)
            {
                float deltaX = _chooseX - target.Controller.transform.position.x;
                float deltaZ = _chooseZ - target.Controller.transform.position.z;
                float moveDistance = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
                if (moveDistance > distance / DISTANCE_SCALE)
                {
                    MoveTo(_chooseX, _chooseZ);
                    return true;
                }
            }

            for (int i = 10; i > 0; i--)
            {
                Vector3 dest = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f, 1.0f));
                float randomX = 1.0f;
                dest = dest.normalized;
                dest = target.Controller.transform.position + dest * (randomX * distance);

                if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, dest.x, dest.z))
                {
                    MoveTo(dest.x, dest.z);
                    _chooseX = dest.x;
                    _chooseZ = dest.z;
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Reports true without moving when the pet is already within distance. Otherwise it tries
        /// to move and returns whether a move was issued.
        /// </summary>
        bool GoLine(ActionDisplay target, float distance)
        {
            //计算与目标距离
            float deltaX = target.Controller.transform.position.x - transform.position.x;
            float deltaZ = target.Controller.transform.position.z - transform.position.z;
            float distanceTarget = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);

            //如果已经够近了 啥都不做
            if (distanceTarget <= distance) return true;

            // Distance 0 means walking onto the target itself. The local pet goes only along a
            // straight line checkCanGo accepts, while other pets go unchecked.
            if (distance == 0)
            {
                if (_isMyPet)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z,
                        target.Controller.transform.position.x, target.Controller.transform.position.z))
                    {
                        MoveTo(target.Controller.transform.position.x, target.Controller.transform.position.z);
                        return true;
                    }
                    return false;
                }
                else
                {
                    MoveTo(target.Controller.transform.position.x, target.Controller.transform.position.z);
                    return true;
                }
            }

            // Up to 10 random points are tried at 20–80% of distance from the target. For other
            // players' pets the first point is taken without a check.
            for (int i = 10; i > 0; i--)
            {
                Vector3 dest = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f, 1.0f));
                float randomX = UnityEngine.Random.Range(0.2f, 0.8f);
                dest = dest.normalized;
                dest = target.Controller.transform.position + dest * (randomX * distance); ;

                if (_isMyPet)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, dest.x, dest.z))
                    {
                        MoveTo(dest.x, dest.z);
                        return true;
                    }
                }
                else
                {
                    MoveTo(dest.x, dest.z);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Up to 20 tries for a spot behind the master at 0.6–0.8 of MAX_DISTANCE. Each try starts
        /// from -forward and rotates toward right by randomZ * 90 degrees, and a negative value
        /// turns the other way. For example, randomZ 1 and randomX 0.7 give a point 1.75 units to
        /// the master's right.
        /// </summary>
        Vector3 GetCanGoDest()
        {
            Vector3 myPosition = transform.position;
            int count = 20;
            while (count > 0)
            {
                float randomX = UnityEngine.Random.Range(0.6f, 0.8f);
                count--;
                float randomZ = 0;
                // count is decremented first, so counts 19 to 15 make the first five tries. Those
                // use one side (negative for slot 0), and the remaining fifteen use the other, so
                // pets in slot 0 and in other slots prefer opposite sides.
                if (count < 15)
                {
                    randomZ = _masterPetIndex == 0 ? UnityEngine.Random.Range(0.0f, 1.0f) : UnityEngine.Random.Range(-1.0f, 0);
                }
                else
                {
                    randomZ = _masterPetIndex == 0 ? UnityEngine.Random.Range(-1.0f, 0.0f) : UnityEngine.Random.Range(0.0f, 1.0f);
                }
                Vector3 dest = Vector3.RotateTowards(-_master.forward, _master.right, randomZ * (float)Math.PI / 2, 1f);
                dest = dest.normalized;
                dest = _master.position + dest * MAX_DISTANCE * randomX;

                // Other players' pets accept the first candidate; only the local pet checks that a
                // straight line reaches it.
                if (_isMyPet == false || AutoRoad.intance.GetAstar().checkCanGo(myPosition.x, myPosition.z, dest.x, dest.z))
                {
                    return dest;
                }
            }
            return Vector3.zero;
        }
    }
}
