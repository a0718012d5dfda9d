/*
 * Drives one monster's decisions every frame. Start reads the monster's config (ranges, decision
 * interval, AI mode, drop table) and speeds the monster up when the player's fight power is below
 * the map's requirement. Update runs a chain of early-exit guards and then takes one of three
 * paths: a special mode (patrol circle, flee, run to a point, follow the player as a protected
 * NPC), an HP-triggered extra skill, or, once per decision interval, target selection, a skill
 * attempt by AI mode and movement through a cruise/chase/return state machine anchored at the
 * spawn point. Every skill check writes into one shared Damage object. A warning effect or a
 * turn-around sets _isWarning or _isTurningArround, and these hold Update back until the effect
 * callback or the coroutine clears them. Hurt drops are rolled by the public CheckHurtDrop, which
 * Update does not call, and their totals are read back through GetDropItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.copy;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Task;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Com.Game.Module.Buff;
using Com.Game.Module.GuardShengZong;
using PCustomDataType;
using UnityEngine;
using com.game.module.Guide;
using XLua;


namespace com.u3d.bases.controller
{
    /// <summary>
    /// XLua's Hotfix attribute lets this class's methods be replaced from Lua at runtime.
    /// </summary>
    [Hotfix]
    public class MonsterAiController : AiControllerBase
    {
        /// <summary>
        /// Cast from MonsterVO.ai in Start. AI_NORMAL scans every ready skill in TryToUseSkill.
        /// AI_ORDER steps _aiIndex through the learned skills. AI_PROBABILITY rolls _aiIndex from
        /// weighted skill entries.
        /// </summary>
        public enum MonsterAi
        {
            AI_NORMAL,
            AI_ORDER,
            AI_PROBABILITY
        }
        /// <summary>
        /// The first number of each ai_list entry; getAiBehaviour checks Hp and no other condition.
        /// </summary>
        private enum ExtAiCondition
        {
            Hp = 1,
        }

        /// <summary>
        /// The first element of the list getAiBehaviour returns; doAiBehaviour acts on Skill and
        /// ignores any other value.
        /// </summary>
        private enum ExtAiBehaviour
        {
            Skill = 1,
        }

        /// <summary>
        /// Movement state machine at the end of Update. CRUISE becomes ZHUIJI when the target is in
        /// sight and a reachable spot is found. ZHUIJI becomes FANHUI when the target leaves sight,
        /// and the monster then heads back to its spawn point. FANHUI goes back to ZHUIJI on a new
        /// sighting, or to CRUISE once the action state is normal. TryToUseSkill also sets ZHUIJI
        /// when it walks toward a skill's reach.
        /// </summary>
        public enum MonsterStatus
        {
            STATUS_CRUISE,//巡航状态
            STATUS_ZHUIJI,//追击状态
            STATUS_FANHUI//返回状态
        }
        //当前AI状态
        private MonsterAi _ai;
        /// <summary>
        /// Index into LearnedSkillList for the order and probability modes. TryToUseSpecialSkill
        /// wraps it to 0 once it runs past the end of the list.
        /// </summary>
        private int _aiIndex;
        /// <summary>
        /// Cumulative weights. Example: weights 30, 50 and 20 give [30, 80, 100], with
        /// _totalProbability at 100.
        /// </summary>
        private int[] _probability;
        private int _totalProbability;
        /// <summary>
        /// A weighted pick is rolled once and then kept until TryToUseSpecialSkill fires a skill
        /// and clears this flag.
        /// </summary>
        private bool _hasProbabilitied;

        //MonsterVo
        private MonsterVo _meEnemyVo;
        //私有变量
        private Transform _selfTransform;
        private bool _isStart;
        /// <summary>
        /// World distance, set in Start to the smallest mon_spacing among the learned skills,
        /// starting from 10. GetCanGoDest places chase points at this distance from the target.
        /// </summary>
        private float _attackRange;

        /// <summary>
        /// Picks the ranged branch in GetCanGoNearDest and GetCanGoDest, which stop at attack range
        /// instead of circling close to the target.
        /// </summary>
        private bool _isLongAttackMonster;
        /// <summary>
        /// True when quality equals 3. Bosses fire only after a second check (a sector check for
        /// bullet skills, or a further IsSkillCovered call); other monsters fire as soon as the
        /// skill covers the target and snap to face it.
        /// </summary>
        private bool _isBoss;
        /// <summary>
        /// Seconds between AI decisions in Update, from the config value divided by 1000. Start may
        /// shrink it by the power gap.
        /// </summary>
        private float _attackAccuracy;
        /// <summary>
        /// Time of the last decision. Start sets it to 0 so the first frame decides at once; cruise
        /// and chase also reset it.
        /// </summary>
        private float _lastAccuracyTime;
        /// <summary>
        /// Radius around the spawn point for random wandering, from the config value divided by
        /// 100.
        /// </summary>
        private float _cruiseRange;
        /// <summary>
        /// Maximum distance from the monster to the target for isEnermyInMySight.
        /// </summary>
        private float _sightRange;
        /// <summary>
        /// Maximum distance from the spawn point, both for the target in isEnermyInMySight and for
        /// any chase destination.
        /// </summary>
        private float _trackRange;
        /// <summary>
        /// Chance in 0..1, from the config value divided by 10000, that the monster steps toward
        /// the target right after using a skill.
        /// </summary>
        private float _attackMovePro;
        /// <summary>
        /// Set to the position on each Start. It anchors cruising, the track range and the return
        /// trip.
        /// </summary>
        private Vector3 _bornPoint;
        /// <summary>
        /// Vector3.zero means no destination is known yet for RunToPointLogic.
        /// </summary>
        private Vector3 _targetPoint = Vector3.zero;
        private MonsterStatus _currentStatus;
        /// <summary>
        /// Enemy and self positions saved at the last chase move. When both still match exactly,
        /// Update treats the pair as possibly stuck.
        /// </summary>
        private Vector3 _lastZhuiJiPoint;
        private Vector3 _lastMePoint;
        /// <summary>
        /// Together with _AttackRunTimeInterval (0.6 s), this limits how often a chasing monster
        /// picks a new move.
        /// </summary>
        private float _lastAttackRunTime;
        private float _AttackRunTimeInterval = 0.6f;
        /// <summary>
        /// Distance under which the protected NPC stops following and only turns to face the
        /// player's heading.
        /// </summary>
        public const float MAX_DISTANCE = 2;
        /// <summary>
        /// Minimum seconds between two facing turns of the protected NPC.
        /// </summary>
        public const float SMOOTH_ANGLE_TIME = 5;
        /// <summary>
        /// Seconds that _readyTime must build up between the protected NPC's actions.
        /// </summary>
        private float WAIT_INTERVAL = 0.5f;
        /// <summary>
        /// Player position when the protected NPC last acted; if the player has not moved since, it
        /// does nothing.
        /// </summary>
        private Vector3 _lastMasterPosition;

        private float _lastSmoothAngleTime;

        private float _lastAngryTime;    //上一次触发怒速时间
        private int _angrySpeed;       //怒速增加速度
        private float _angryLast;        //怒速持续时间
        /// <summary>
        /// Set by GeneralAngleParam. Update restores _myMoveSpeed once _angryLast seconds have
        /// passed since _lastAngryTime.
        /// </summary>
        private bool isAngry = false;
        private int _myMoveSpeed;         //原始移动速度

        /// <summary>
        /// While true, Update returns right after its guards. The warning effect's callback sets it
        /// back to false.
        /// </summary>
        public bool _isWarning = false;  //是否处于技能预警状态（预警表现时为true，发动技能时为false）

        public bool _isTurningArround = false; //是否处于转身发动技能状态

        private bool _isWaitingAi = false;

        /// <summary>
        /// The first in-sight chase from cruise sets this, triggers the anger speed-up once and
        /// shows the GTH object.
        /// </summary>
        public bool _hasFindEnermy = false;

        /// <summary>
        /// Time the GTH object was shown; 0 means it is not being timed. Update hides it after
        /// GTH_TIME (0.8 s).
        /// </summary>
        private float _startGTHTime;
        private float GTH_TIME = 0.8f;
        /// <summary>
        /// Seconds counted toward MonsterVO.expire. Reset clears it.
        /// </summary>
        private float lifeTime;
        /// <summary>
        /// True when the last decision found a target, false when FindNearestEnemyInMapRange
        /// returned null.
        /// </summary>
        public bool IsRunAI;

        //掉落数据
        private bool _hurtDrop;
        /// <summary>
        /// Per-record HP marks: the HP reference for the next roll, the HP per roll, item id, item
        /// count and roll rate.
        /// </summary>
        private long[] lastHps;
        private long[] dropHps;
        private int[] dropIds;
        private int[] dropNums;
        private int[] dropRates;
        private int dropNum;
        /// <summary>
        /// Running totals of dropped item counts, by item id, returned by GetDropItems.
        /// </summary>
        private Dictionary<int, uint> dropItems;

        /// <summary>
        /// model_radio taken as a percentage; it scales the warning effects' width and depth.
        /// </summary>
        private float modelRadio;

        private UnityEngine.Transform _protectTarget;
        /// <summary>
        /// Adds _angrySpeed on top of the stored base speed. Update puts the base speed back after
        /// _angryLast seconds.
        /// </summary>
        public void GeneralAngleParam(ActionVo action)
        {
            isAngry = true;
            _lastAngryTime = Time.time;
            MeController.ChangeSpeed(_angrySpeed + _myMoveSpeed);   //改变本怪物移动速度
        }

        /// <summary>
        /// Unity calls OnEnable before the first Start, when _meEnemyVo is still null, so only a
        /// later re-enable of a display in use runs Start again to set everything up fresh.
        /// </summary>
        private void OnEnable()
        {
            if (_meEnemyVo != null && MeController.Me.IsUsing)
            {
                Start();
            }
        }
        /// <summary>
        /// Can run more than once (see OnEnable), so it reassigns every piece of state it depends
        /// on instead of assuming defaults.
        /// </summary>
        private void Start()
        {
            _bornPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            _meEnemyVo = MeController.Me.GetVo() as MonsterVo;

            modelRadio = _meEnemyVo.MonsterVO.model_radio * 0.01f;

            // A new dictionary on each Start re-arms every HP-triggered extra behaviour.
            aiListActived = new Dictionary<string, bool>();

            aiList = _meEnemyVo.MonsterVO.ai_list;

            behaviour = new List<uint>();

            this.BaseRoleVo = _meEnemyVo;

            _selfTransform = MeController.transform;

            // The map's monster_ai id selects the tuning for the power-gap adjustment below.
            var monsterAiVo = BaseDataMgr.instance.getMonsterAiVo((uint)MapParser.Instance.MapVo.monster_ai);

            // Example: attackAccuracy 1500 gives 1.5 s between decisions, and cruise_range 300
            // gives 3 world units.
            _attackAccuracy = _meEnemyVo.MonsterVO.attackAccuracy / 1000.0f;
            _cruiseRange = _meEnemyVo.MonsterVO.cruise_range / 100.0f;
            _sightRange = _meEnemyVo.MonsterVO.sight_range / 100.0f;
            _trackRange = _meEnemyVo.MonsterVO.track_range / 100.0f;
            _attackMovePro = _meEnemyVo.MonsterVO.attackMovePro / 10000.0f;
            _lastAccuracyTime = 0;
            _currentStatus = MonsterStatus.STATUS_CRUISE;
            // Start runs again through OnEnable, and a disable stops a turn's wait before it clears this.
            _isTurningArround = false;

            _angrySpeed = _meEnemyVo.MonsterVO.angry_speed;
            _angryLast = _meEnemyVo.MonsterVO.angry_last / 1000.0f;

            //战力影响
            var mePower = (int)MeVo.instance.FightPoint;
            var needPower = MapParser.Instance.MapVo.fight_capacity;
            var powerInfluence = monsterAiVo.fight_capacity_influence;
            float moveSpeed = _meEnemyVo.MonsterVO.speed[0];
            var speedGain = monsterAiVo.move_speed_add;
            var attackTimeGain = monsterAiVo.attack_speed_reduce;

            // Only a player weaker than the map requirement changes the monster. Example: need
            // 10000, player 8000 and influence 5 give subP = 2000/10000*100/5 = 4. With
            // attack_speed_reduce 10 the interval becomes 0.6 times as long, and with
            // move_speed_add 5 the speed becomes 1.2 times as fast. subP is capped at 10.
            var subPower = mePower - needPower;
            if (subPower < 0)
            {
                var subP = (-subPower) * 1.0f / needPower * 100.0f / powerInfluence;
                if (subP > 10) {
                    subP = 10;
                }

                _attackAccuracy = _attackAccuracy * (1.0f - subP * attackTimeGain / 100);
                // Clamped so a large reduction cannot make the interval negative; 0 means a
                // decision every frame.
                if (_attackAccuracy < 0) {
                    _attackAccuracy = 0;
                }

                moveSpeed = moveSpeed * (1.0f + subP * speedGain / 100);
            }

            // The adjusted speed is applied and kept as _myMoveSpeed, the value the anger timeout
            // restores.
            MeController.ChangeSpeed((int)(moveSpeed));

            _myMoveSpeed = (int)(moveSpeed);   //储存移动速度

            _ai = (MonsterAi)_meEnemyVo.MonsterVO.ai;
            if (_ai == MonsterAi.AI_PROBABILITY)
            {
                // Each entry of skill_ids is split on commas, and its second field is that skill's
                // weight.
                String[] tmp = StringUtils.GetValueListFromString1(_meEnemyVo.MonsterVO.skill_ids);
                _probability = new int[tmp.Length];
                // Start runs again through OnEnable, so the total starts from zero each time.
                _totalProbability = 0;
                for (int i = 0; i < tmp.Length; i++)
                {
                    String[] tmp2 = StringUtils.GetValueListFromString(tmp[i], ',');
                    _totalProbability = _totalProbability + Int32.Parse(tmp2[1]);
                    _probability[i] = _totalProbability;
                }
            }

            var skillIdList = MeController.SkillController.LearnedSkillList;
            // 10 is the starting cap: skills with a larger spacing leave it at 10, and a monster
            // with no valid skills keeps 10.
            _attackRange = 10;
            _isLongAttackMonster = MeController.GetMeVoByType<MonsterVo>().MonsterVO.attack_long;
            _isBoss = MeController.GetMeVoByType<MonsterVo>().MonsterVO.quality == 3;
            foreach (var skillId in skillIdList)
            {
                var skillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                if (skillBaseVo == null)
                {
                    continue;
                }
                SysSkillActionVo skillActionVo = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", skillBaseVo.skill_group);
                // mon_spacing is in thousandths. Example: 2500 gives 2.5 world units.
                float range = skillBaseVo.mon_spacing * 0.001f;
                if (_attackRange > range)
                {
                    _attackRange = range;
                }
            }

            //掉落
            int[] drops = StringUtils.GetArrayStringToInt(_meEnemyVo.MonsterVO.goods_normal);
            int readSize = 4;
            if (drops.Length >= readSize && !MapParser.Instance.NeedSyn)
            {
                _hurtDrop = true;

                dropNum = drops.Length / readSize;
                lastHps = new long[dropNum];
                dropHps = new long[dropNum];
                dropIds = new int[dropNum];
                dropRates = new int[dropNum];
                dropNums = new int[dropNum];

                for (int i = 0; i < dropNum; i++)
                {
                    // Every record starts from full HP, so the first roll comes after the first
                    // threshold of HP is lost.
                    lastHps[i] = (long)_meEnemyVo.Hp;
                    // HP that must be lost before each roll. Example: a value of 2500 on a 40000
                    // HP monster means a roll every 10000 HP lost. A value of 0, or HP so small
                    // that the threshold truncates to 0, gives a threshold of 0: no roll then.
                    dropHps[i] = (long)(drops[i * readSize] * lastHps[i]/10000.0);
                    dropIds[i] = drops[i * readSize + 1];
                    dropNums[i] = drops[i * readSize + 2];
                    dropRates[i] = drops[i * readSize + 3];

                }

                // Created only on this branch; every reader checks _hurtDrop first.
                dropItems = new Dictionary<int, UInt32>();
            }

            // On synced maps the initial buffs from the data object are applied here.
            if (MapParser.Instance.NeedSyn && _meEnemyVo.InitBuffList != null && _meEnemyVo.InitBuffList.Count > 0)
            {
                Singleton<BuffMode>.Instance.BuffListChange(MeController.GetMeByType<ActionDisplay>(), _meEnemyVo.InitBuffList);
            }
           
        }

        #region 掉落
        private bool CheckDropType()
        {
            return _hurtDrop;
        }
        /// <summary>
        /// Gathers the successful rolls of all records first, so DropHurtItems can ask for one set
        /// of scatter points sized to the whole batch.
        /// </summary>
        public void CheckHurtDrop()
        {
            if (!CheckDropType())
            {
                return;
            }

            List<PKeyValue> drops = new List<PKeyValue>();
            for (int i = 0; i < dropNum; i++)
            {
                CheckHurtDropOne(i, drops);
            }

            if (drops.Count > 0)
            {
                DropHurtItems(drops);
            }

            
        }

        /// <summary>
        /// Builds a list of item id and total count from the accumulated rolls; the list is empty
        /// when drops are off or nothing has dropped yet.
        /// </summary>
        public List<PGoodsSimple> GetDropItems()
        {
            var list = new List<PGoodsSimple>();

            if (!CheckDropType())
            {
                return list;
            }
            foreach (var t in dropItems.Keys)
            {
                var kv = new PGoodsSimple();
                kv.id = (uint)t;
                kv.count = dropItems[t];
                list.Add(kv);
            }
            return list;
        }

        /// <summary>
        /// A single large hit can cross several thresholds, so the loop rolls once per threshold
        /// crossed. Example: a threshold of 10000 and 25000 HP lost gives two rolls, and the
        /// remaining 5000 carries over to the next call. A threshold of 0 never rolls.
        /// </summary>
        private void CheckHurtDropOne(int index, List<PKeyValue> drops)
        {
            while (dropHps[index] > 0 && lastHps[index] - (long)_meEnemyVo.CurHp >= dropHps[index])
            {
                lastHps[index] -= dropHps[index];
                // A roll succeeds when this value is not above the record's dropRates entry.
                int tmpNum = MathUtils.Random();
                if (tmpNum <= dropRates[index])
                {
                    PKeyValue drop = new PKeyValue();
                    drop.key = (uint)dropIds[index];
                    drop.val = (uint)dropNums[index];
                    
                    drops.Add(drop);
                }
            }
        }

        /// <summary>
        /// Every successful roll is added to dropItems, even when the map returns fewer positions
        /// than drops; only drops that get a position are spawned in the scene.
        /// </summary>
        private void DropHurtItems(List<PKeyValue> drops)
        {
            List<Vector3> positions = Singleton<MapControl>.Instance.GetDropHurtPoints(MeController.Me.GoBase.transform.position.x, MeController.Me.GoBase.transform.position.z, drops.Count);
            for (int i = 0; i < drops.Count; i++)
            {
                PKeyValue drop = drops[i];
                // Several rolls of the same item id, in one batch or across calls, add up under
                // one key.
                if (dropItems.ContainsKey((int)drop.key))
                {
                    dropItems[(int)drop.key] += drop.val;
                }
                else
                {
                    dropItems.Add((int)drop.key, drop.val);
                }

                if (i < positions.Count)
                {
                    Singleton<MapControl>.Instance.CreateDrop(drop.key, positions[i].x, positions[i].z, playerPickItemFly: false, x: MeController.Me.GoCloth.transform.position.x, y: MeController.Me.GoCloth.transform.position.z, num: (int)drop.val);
                }
            }
        }
        #endregion

        #region 巡逻路径初始化代码

        /// <summary>
        /// Each patrolling monster builds its circle from its own boom config the first time it
        /// patrols.
        /// </summary>
        private float radius = 10;
        /// <summary>
        /// Filled from boom by initCircle; index holds int.MaxValue until circle has picked the
        /// nearest point.
        /// </summary>
        private Vector3 center = new Vector3(0, 0, 0);
        private bool isInited = false;
        private List<Vector3> listCirclePos;
        private int index = int.MaxValue;

        /// <summary>
        /// boom holds "x,z,radius" in map units, scaled to world units. The upper arc is sampled
        /// left to right every 0.5 units and the lower arc is prepended in reverse, so the list
        /// runs around a closed loop. Example: centre (0,0) with radius 1 samples x = -1, -0.5, 0,
        /// 0.5, 1, giving 5 upper points then 5 lower points from x = 1 back to -1, 10 in all.
        /// </summary>
        private void initCircle()
        {
            listCirclePos = new List<Vector3>();
            List<Vector3> tempListCirclePos = new List<Vector3>();

            var vo = _meEnemyVo;
            String[] circleRange;
            circleRange = StringUtils.GetValueListFromString(vo.MonsterVO.boom, ',');
            center.x = Int32.Parse(circleRange[0])  *CoordModifyConst.scenePositionAdjustWight;
            center.z = Int32.Parse(circleRange[1])  *CoordModifyConst.scenePositionAdjustWight;
            radius = Int32.Parse(circleRange[2]) *CoordModifyConst.scenePositionAdjustWight;

            for (float x = center.x - radius; x <= center.x + radius; x += 0.5f)
            {
                Vector3 tempPositivepos = new Vector3();
                Vector3 tempNegativepos = new Vector3();
                tempPositivepos.x = x;
                tempNegativepos.x = x;
                float z = (float)Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(x - center.x, 2));
                tempPositivepos.z = z + center.z;
                tempNegativepos.z = -z + center.z;

                listCirclePos.Add(tempPositivepos);
                // Inserting at the front reverses the lower arc, so it continues from the right
                // end where the upper arc stops.
                tempListCirclePos.Insert(0, tempNegativepos);
            }
            listCirclePos.AddRange(tempListCirclePos);
        }
        #endregion
        /// <summary>
        /// The first call starts from the loop point nearest the monster. Each call moves toward
        /// the current point and advances one point, wrapping, once within 0.05.
        /// </summary>
        private void circle()
        {
            if (!isInited)
            {
                isInited = true;
                initCircle();
            }

            if (index == int.MaxValue)
            {
                float minDist = float.MaxValue;
                for (int i = 0; i < listCirclePos.Count; i++)
                {
                    float dist = Vector3.Distance(listCirclePos[i], MeController.transform.position);
                    if (minDist > dist)
                    {
                        minDist = dist;
                        index = i;
                    }
                }
            }

            // At 0.05 units a point counts as reached; the modulo wraps from the last point back
            // to the first.
            if (Vector3.Distance(listCirclePos[index], MeController.transform.position) < 0.05)
            {
                index++;
                index = index % listCirclePos.Count;
                MeController.MoveTo(listCirclePos[index].x, listCirclePos[index].z);
            }
            else
            {
                MeController.MoveTo(listCirclePos[index].x, listCirclePos[index].z);
            }
        }

        /// <summary>
        /// Compared with a squared distance, so 25 means 5 world units from the player.
        /// </summary>
        private const float FLEE_SAFE_DISTANCE = 25.0f;

        /// <summary>
        /// Fleeing stops during a round skill, without a main camera, or while the monster cannot
        /// move. It also stops once the monster is more than 0.2 of the viewport outside the
        /// screen, so the monster only flees while near the view.
        /// </summary>
        private void Flee()
        {
            if (MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_ROUNDSKILL
                || Camera.main == null || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }

            var screenPoint = Camera.main.WorldToViewportPoint(MeController.transform.position);
            if (screenPoint.x < -0.2f || screenPoint.x > 1.2f || screenPoint.y < -0.2f || screenPoint.y > 1.2f)
            {
                return;
            }
            var fleePoint = GetFleePoint();
            if (fleePoint != Vector3.zero)
            {
                MeController.MoveTo(fleePoint.x, fleePoint.z);
            }
        }

        /// <summary>
        /// Checks the 24 tiles on the square ring three tiles out from the monster's tile (7×7
        /// minus the inner 5×5). Walkable tiles at least 5 units from the player go into the safe
        /// list, and one of them is picked at random. Otherwise it returns the farthest walkable
        /// tile, or Vector3.zero when none is walkable, and Flee then does not move.
        /// </summary>
        private Vector3 GetFleePoint()
        {
            List<Vector3> safePoints = new List<Vector3>();
            Vector3 dangerAwayPoint = Vector3.zero;
            float maxDist = 0;

            var x = AppMap.Instance.me.GoBase.transform.position.x;
            var z = AppMap.Instance.me.GoBase.transform.position.z;
            // scenePositionModifyWight turns world positions into tile indices;
            // scenePositionAdjustWight below turns a tile index plus 0.5 back into the world
            // centre of that tile.
            var myX = (int)(MeController.Me.GoBase.transform.position.x * CoordModifyConst.scenePositionModifyWight);
            var myZ = (int)(MeController.Me.GoBase.transform.position.z * CoordModifyConst.scenePositionModifyWight);

            for (var i = -3; i <= 3; i++)
            {
                for (var j = -3; j <= 3; j++)
                {
                    if (Math.Abs(i) != 3 && Math.Abs(j) != 3)
                    {
                        continue;
                    }
                    if (!MapParser.Instance.isCanMoveByTile(myX + i, myZ + j))
                    {
                        continue;
                    }
                    var tilePosX = (myX + i + 0.5f) * CoordModifyConst.scenePositionAdjustWight;
                    var tilePosZ = (myZ + j + 0.5f) * CoordModifyConst.scenePositionAdjustWight;
                    var newPoint = new Vector3(tilePosX, 0, tilePosZ);
                    var offset = newPoint - AppMap.Instance.me.GoBase.transform.position;
                    var dist = offset.sqrMagnitude;
                    if (dist >= FLEE_SAFE_DISTANCE)
                    {
                        safePoints.Add(newPoint);
                    }
                    else
                    {
                        if (dist > maxDist)
                        {
                            maxDist = dist;
                            dangerAwayPoint = newPoint;
                        }
                    }
                }
            }

            if (safePoints.Count > 0)
            {
                return safePoints[MathUtils.Random(safePoints.Count)];
            }
            return dangerAwayPoint;
        }


        /// <summary>
        /// Clears the run-to-point flags and the expiry counter, so a reused monster can request
        /// its path and count its lifetime again.
        /// </summary>
        public override void Reset()
        {
            bFadingOut = false;
            bRuning = false;
            lifeTime = 0f;
        }

        /// <summary>
        /// bRuning means the path was already requested; bFadingOut means the point was reached and
        /// death started.
        /// </summary>
        private bool bRuning = false;
        private bool bFadingOut = false;
        /// <summary>
        /// Counts chase attempts with no reachable spot; every fifth one falls back to A*.
        /// </summary>
        private int tryIndex;
        /// <summary>
        /// One scratch object reused by every skill check; each check overwrites skillVo, actionVo,
        /// transform and checkedTime before use.
        /// </summary>
        private Damage damage = new Damage();
        /// <summary>
        /// On its first call it requests a path: on guard maps from GuardMode's cache, which also
        /// returns the end point; otherwise by A* from the monster's tile to the MapMode target.
        /// Once within 0.05 of the end point it dies, once, and a guard map is told the run ended.
        /// On every other call it keeps the monster walking with the run animation when it is free
        /// to move.
        /// </summary>
        private void RunToPointLogic()
        {
            if (bFadingOut || MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_ROUNDSKILL)
            {
                return;
            }

            float dist = Vector3.Distance(MeController.transform.position, _targetPoint);
            // While _targetPoint is still zero, no arrival counts.
            if (_targetPoint != Vector3.zero && dist < 0.05)
            {
                bFadingOut = true;

                //调用怪物守护成功
                if (Singleton<GuardMode>.Instance.bGuardMap)
                    Singleton<GuardMode>.Instance.MonsterRunEnd(_meEnemyVo.MonsterVO.id, _meEnemyVo.MonsterVO.quality);
                MeController.DoDeath();
            }
            else
            {
                if (!bRuning)
                {
                    bRuning = true;
                    if (Singleton<GuardMode>.Instance.bGuardMap)
                    {

                        var Areapath = Singleton<GuardMode>.Instance.GetCacheMovePath(MeController.transform.position, out _targetPoint);

                        MeController.SetMovePath(Areapath, null);

                        //调用怪物守护开始追击玩家
                        Singleton<GuardMode>.Instance.MonsterBorn(_meEnemyVo);
                    }
                    else
                    {
                        Vector2 WorldTileDest = Singleton<MapMode>.Instance.GetMonsterTargetPos();
                        Vector2 ToWorldTileStart = new Vector2(MeController.transform.position.x * CoordModifyConst.scenePositionModifyWight, MeController.transform.position.z * CoordModifyConst.scenePositionModifyWight);
                        List<Vector2> move_path = AutoRoad.intance.GetAstar().FindPath(ToWorldTileStart, WorldTileDest, 2, true);
                        List<PPath> new_ppath_list = GetPPathList(move_path);
                        if (new_ppath_list.Count > 0)
                        {
                            // Path points are in hundredths of world units, so dividing by 100
                            // gives the world end point.
                            _targetPoint.x = new_ppath_list[new_ppath_list.Count - 1].x / 100f;
                            _targetPoint.z = new_ppath_list[new_ppath_list.Count - 1].y / 100f;
                        }

                        MeController.SetMovePath(new_ppath_list, null);
                    }
                }

                if ((MeController != null) && (MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                    && MeController.isCanMove() && !MeController.MoveController.IsFloating)
                {
                    if (!MeController.IsWalking)
                    {
                        MeController.IsWalking = true;
                    }

                    if (MeController.ACTControler.State != ACTControler.ACT_CONTROL_STATE_ROUNDSKILL)
                    {
                        MeController.ACTControler.SetImmediately("run");
                    }
                }
            }
        }

        /// <summary>
        /// Guards run in order and any one ends the frame: no action controller or a guide shown, a
        /// type-2 monster, zero HP or NoAi. The protect NPC branch comes next, then maps that need
        /// sync, expiry, the special monster types, and the global and state checks. Only after all
        /// of these does the interval-gated decision run.
        /// </summary>
        private void Update()
        {
            if (MeController.ACTControler == null || Singleton<GuideModel>.Instance.IsShowGuide)
                return;

            //如果怪物类型是2,不执行Ai逻辑
            if (_meEnemyVo.MonsterVO.type == (int)com.game.vo.MonsterVo.Monster_Ai_Type.MONSTER_AI_TYPE_2)
            {
                return;
            }

            //如果没有血量,则状态是死了,不执行AI
            if (_meEnemyVo.CurHp <= 0)
            {
                return;
            }

            //如果noAI标签为真,则不执行AI,初始为假
            if (_meEnemyVo.NoAi)
            {
                return;
            }

            //顶泡泡
            var monsterDisplay = MeController.Me as MonsterDisplay;
            // Bubble text runs on every frame that passes the guards above, before the protect and
            // sync checks.
            monsterDisplay.SpeakWord();


            //需要保护的NPC处理
            if (_meEnemyVo.isProtectTaskNpc)
            {   
                DoProtectLogic();
                return;
            }

            // The rest of the AI runs only on maps that do not need sync.
            if (MapParser.Instance.NeedSyn)
            {
                return;
            }

            _isStart = true;

            // expire is in seconds and the label shows the whole seconds left. Example: expire 30
            // after 12.4 s shows "17s"; once the rest truncates to 0 or below, the label hides and
            // DoDeath is called.
            if (_meEnemyVo.MonsterVO.expire > 0)
            {
                lifeTime = lifeTime + Time.deltaTime;
                int tmp = (int)(_meEnemyVo.MonsterVO.expire - lifeTime);
                if (tmp > 0)
                {
                    if (MeController.GoLifeTime != null)
                    {
                        MeController.GoLifeTime.SetActive(true);
                        NGUITools.FindInChild<UILabel>(MeController.GoLifeTime, "text").text = tmp + "s";
                    }
                }
                else
                {
                    if (MeController.GoLifeTime != null)
                    {
                        MeController.GoLifeTime.SetActive(false);
                    }
                    MeController.DoDeath();
                }
            }

            //巡逻
            if (_meEnemyVo.MonsterVO.type == (int)com.game.vo.MonsterVo.Monster_Ai_Type.MONSTER_AI_TYPE_9)
            {
                circle();
                HasUseSkill = false;
            }

            //逃跑
            if (_meEnemyVo.MonsterVO.type == (int)com.game.vo.MonsterVo.Monster_Ai_Type.MONSTER_AI_TYPE_5)
            {
                Flee();
                return;
            }

            if (_meEnemyVo.MonsterVO.type == (int)com.game.vo.MonsterVo.Monster_Ai_Type.MONSTER_AI_TYPE_6)
            {
                RunToPointLogic();
                return;
            }

            // On guard maps a monster with this config id runs no further AI.
            if (Singleton<GuardMode>.Instance.bGuardMap && _meEnemyVo.MonsterVO.id == 710091)
            {
                return;
            }

            //如果AI还不可以设置,直接返回
            if (!MonsterMgr.CanSetAi)
            {
                return;
            }

            if (CopyClearManager.Instance.HasOvered)
            {
                return;
            }

            if (_isWarning || _isTurningArround)
            {
                return;
            }

            //如果不是AI控制或怪物处于眩晕状态,不执行AI逻辑
            if (!IsAi || _meEnemyVo.IsVertigo || _meEnemyVo.isNoUseSkill() || _meEnemyVo.Controller.bStiff) // 顶出效果
            {
                return;
            }

            //如果怪物状态不是idix或者跑动,不执行AI逻辑
            int state = MeController.ACTControler.State;
            // Decisions happen only in the normal or round-skill action states; other states such
            // as being hit or casting skip the frame.
            if (state != ACTControler.ACT_CONTROL_STATE_NORMAL && state != ACTControler.ACT_CONTROL_STATE_ROUNDSKILL)
            {
                return;
            }


            // A triggered HP behaviour takes the whole frame and skips the interval gate.
            var extAiBehaviour = getAiBehaviour();
            if (extAiBehaviour.Count > 0)
            {
                doAiBehaviour(extAiBehaviour);
                return;
            }

            //副本保卫打王危险
            if (_startGTHTime != 0.0f && Time.time - _startGTHTime >= GTH_TIME)
            {
                _startGTHTime = 0.0f;
                if (MeController.GoGTH != null && MeController.GoGTH.activeSelf)
                {
                    MeController.GoGTH.SetActive(false);
                }
            }

            //怒速检查
            if (isAngry && Time.time - _lastAngryTime >= _angryLast)
            {
                MeController.ChangeSpeed(_myMoveSpeed);     //改变本怪物移动速度
            }

            //按攻击间隔执行AI逻辑
            if (Time.time - _lastAccuracyTime < _attackAccuracy)
            {
                return;
            }

            //现在使用客户端循环
            _lastAccuracyTime = Time.time;

            //寻找最近的角色
            var nearestEnemy = FindNearestEnemyInMapRange();
            if (nearestEnemy == null)
            {
                IsRunAI = false;
                return;
            }

            IsRunAI = true;

            var enemyPos = nearestEnemy.GoBase.transform.position;
            var myPos = transform.position;
            //新增发动技能时候，如果有攻击移动几率的话，尝试随机移动向目标
            if (HasUseSkill && state == ACTControler.ACT_CONTROL_STATE_NORMAL && HasUseSkillTime != 0)
            {
                HasUseSkillTime = 0;
                float rndPro = UnityEngine.Random.Range(0f, 1f);
                if (rndPro > _attackMovePro)
                {
                    HasUseSkill = false;
                    return;
                }

                if (!isEnermyInMySight(nearestEnemy))
                {
                    HasUseSkill = false;
                    return;
                }

                var tmpPos = GetCanGoNearDest(myPos, enemyPos);
                if (tmpPos != Vector3.zero)
                {
                    // HasUseSkill stays set while this step is under way and clears when the
                    // move's callback runs.
                    MeController.MoveTo(tmpPos.x, tmpPos.z, action =>
                    {
                        HasUseSkill = false;
                    });
                    //隐身怪
                    if (monsterDisplay.isTransparent && _meEnemyVo.MonsterVO.type == (int)MonsterVo.MON_TYPE.BOSS)
                    {
                        monsterDisplay.isTransparent = false;
                    }
                }
                else
                {
                    HasUseSkill = false;
                    return;
                }
                return;
            }

            // While a skill is still playing, the monster neither casts again nor moves.
            if (HasUseSkill && state == ACTControler.ACT_CONTROL_STATE_ROUNDSKILL)
            {
                return;
            }

            if (HasUseSkillTime == 0) //后补措施
            {
                HasUseSkill = false;
            }

            // A charmed monster aims at the target from GetCharmTarget and only tries its
            // minimum-cooldown skill.
            var isCharm = _meEnemyVo.IsCharm();
            //如果怪物被魅惑
            if (isCharm)
            {
                nearestEnemy = GetCharmTarget();
            }

            if (nearestEnemy == null)
            {
                return;
            }

            //隐身怪
            if (monsterDisplay.isTransparent && _meEnemyVo.MonsterVO.type == (int)MonsterVo.MON_TYPE.BOSS)
            {
            }
            else if (!_meEnemyVo.isSleep())
            {
                if (isCharm)
                {
                    var ret = TryToUseNormalSkill(nearestEnemy);
                    if (ret)
                    {
                        return;
                    }
                }
                else if (_ai == MonsterAi.AI_NORMAL)
                {
                    // TryToUseSkill returns 2 when it fired, turned or walked toward reach, 1 when
                    // a skill covers the target but none is ready, 3 when no reachable spot was
                    // found and 0 when nothing applied; 0 and 3 fall through to movement.
                    var skillState = TryToUseSkill(nearestEnemy);

                    if (skillState == 2)
                    {
                        return;
                    }

                    if (skillState == 1)
                    {
                        return;
                    }
                }
                else if (_ai == MonsterAi.AI_ORDER)
                {
                    var isUse = TryToUseSpecialSkill(ref nearestEnemy);

                    if (isUse)
                    {
                        return;
                    }
                }
                else if (_ai == MonsterAi.AI_PROBABILITY)
                {
                    if (!_hasProbabilitied)
                    {
                        _hasProbabilitied = true;
                        // Random.Range with ints leaves out the maximum, so rd lies in [0, total).
                        // With [30, 80, 100], rd 79 picks index 1 and rd 80 picks index 2. A total
                        // of 0 leaves nothing found, which logs an error and uses index 0.
                        var rd = UnityEngine.Random.Range(0, _totalProbability);
                        bool find = false;
                        for (int i = 0; i < _probability.Length; i++)
                        {
                            if (rd < _probability[i])
                            {
                                _aiIndex = i;
                                find = true;
                                break;
                            }
                        }
                        if (!find)
                        {
                            Debug.LogError("Monster AI_PROBABILITY not select one!!!");
                            _aiIndex = 0;
                        }
                    }

                    var isUse = TryToUseSpecialSkill(ref nearestEnemy);

                    if (isUse)
                    {
                        return;
                    }
                }
            }
            else
            {
                // A sleeping monster casts nothing, but stops walking when any learned skill
                // already covers the target.
                var isCover = checkSkillCover(nearestEnemy);

                if (isCover)
                {
                    return;
                }
            }
            //avoid unknown exception
            if (nearestEnemy == null)
            {
                return;
            }

            //如果移动速度为0,直接返回
            if (MeController.MoveSpeed == 0 || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }

            if (MeController.ACTControler.State != ACTControler.ACT_CONTROL_STATE_NORMAL && MeController.ACTControler.State != ACTControler.ACT_CONTROL_STATE_ROUNDSKILL)
            {
                return;
            }
            if (_currentStatus == MonsterStatus.STATUS_CRUISE)
            {
                //如果在视角内,改变状态到STATUS_ZHUIJI,追击状态
                if (isEnermyInMySight(nearestEnemy))
                {

                    // Picks a point around the enemy at about attack range, inside the track range
                    // of the spawn point and reachable.
                    var tmpPos = GetCanGoDest(myPos, enemyPos);       //在攻击范围内就涉及移动问题
                    if (tmpPos != Vector3.zero)
                    {
                        MeController.MoveTo(tmpPos.x, tmpPos.z);

                        // The first sighting triggers the anger speed-up and the GTH object once
                        // per Start.
                        if (!_hasFindEnermy)
                        {
                            _hasFindEnermy = true;
                            GeneralAngleParam(null);
                            if (MeController.GoGTH != null)
                            {
                                MeController.GoGTH.SetActive(true);
                                _startGTHTime = Time.time;
                            }
                        }

                        _lastZhuiJiPoint.x = enemyPos.x;
                        _lastZhuiJiPoint.z = enemyPos.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                        _lastAccuracyTime = Time.time;
                        monsterDisplay.SpeakFightWords();

                        //隐身怪
                        if (monsterDisplay.isTransparent && _meEnemyVo.MonsterVO.type == (int)MonsterVo.MON_TYPE.BOSS)
                        {
                            monsterDisplay.isTransparent = false;
                        }
                    }
                }
                else //巡航
                {
                    // Wandering is picked only in the normal action state; the timer resets either
                    // way, so the next wander waits a full decision interval.
                    if (MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                    {

                        Vector3 tmpPos = GetPointInCruise();
                        if (tmpPos != Vector3.zero)
                        {
                            MeController.MoveTo(tmpPos.x, tmpPos.z);
                        }
                    }
                    _lastAccuracyTime = Time.time;

                }
            }
            else if (_currentStatus == MonsterStatus.STATUS_ZHUIJI)
            {
                // An exact match of both saved positions means neither side moved since the last
                // chase move; that case goes to the else branch below.
                if (_lastZhuiJiPoint.x != enemyPos.x || _lastZhuiJiPoint.z != enemyPos.z ||
                     _lastMePoint.x != transform.position.x || _lastMePoint.z != transform.position.z)
                {
                    //  攻击后可移动时间到
                    if (Time.time - _lastAttackRunTime > _AttackRunTimeInterval)
                    {
                        //如果距离小于 某个值,返回
                        if ((transform.position - enemyPos).magnitude < _attackRange * transform.localScale.x)
                        {
                            return;
                        }

                        //如果在视角角度内
                        if (isEnermyInMySight(nearestEnemy))
                        {
                            var tmpPos = GetCanGoDest(myPos, enemyPos);

                            //如果tmpPos不为(0,0,0),也就是存在可去的点
                            if (tmpPos != Vector3.zero)
                            {
                                MeController.MoveTo(tmpPos.x, tmpPos.z);
                                _lastZhuiJiPoint.x = enemyPos.x;
                                _lastZhuiJiPoint.z = enemyPos.z;
                                _lastMePoint.x = transform.position.x;
                                _lastMePoint.z = transform.position.z;
                                _lastAttackRunTime = Time.time;
                            }
                            else//尝试A*寻路再导航
                            {
                                // Every fifth failed direct attempt runs A* instead. A found path
                                // is followed as-is; no path only restarts the 0.6 s throttle.
                                tryIndex++;
                                if (tryIndex % 5 == 0)
                                {
                                    tryIndex = 0;
                                    // A* works in tile coordinates, so both ends are converted
                                    // from world positions first.
                                    var src = new Vector2(myPos.x * CoordModifyConst.scenePositionModifyWight, myPos.z * CoordModifyConst.scenePositionModifyWight);
                                    var dest = new Vector2(enemyPos.x * CoordModifyConst.scenePositionModifyWight, enemyPos.z * CoordModifyConst.scenePositionModifyWight);
                                    var path = AutoRoad.intance.GetAstar().FindPath(src, dest, 2, true);

                                    if (path != null && path.Count > 0)
                                    {
                                        var t = GetPPathList(path);
                                        MeController.SetMovePath(t, null);
                                        return;
                                    }

                                    _lastAttackRunTime = Time.time;
                                }

                                //寻路不可达，next time
                            }
                        }
                        else//离开怪物的巡航区域范围就返回
                        {
                            // Losing sight while chasing sends the monster back to its spawn
                            // point.
                            MeController.MoveTo(_bornPoint.x, _bornPoint.z);
                            _currentStatus = MonsterStatus.STATUS_FANHUI;
                        }

                    }

                }
                else
                {
                    //敌人没有移动且角色不动则可能卡位,返回
                    if (!isEnermyInMySight(nearestEnemy) && MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                    {
                        MeController.MoveTo(_bornPoint.x, _bornPoint.z);
                        _currentStatus = MonsterStatus.STATUS_FANHUI;
                    }
                }
            }
            else if (_currentStatus == MonsterStatus.STATUS_FANHUI)
            {
                // A target seen on the way home resumes the chase at once if a reachable spot
                // exists.
                if (isEnermyInMySight(nearestEnemy))
                {

                    var tmpPos = GetCanGoDest(myPos, enemyPos);       //在攻击范围内就涉及移动问题
                    if (tmpPos != Vector3.zero)
                    {
                        MeController.MoveTo(tmpPos.x, tmpPos.z);

                        _lastZhuiJiPoint.x = enemyPos.x;
                        _lastZhuiJiPoint.z = enemyPos.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                    }
                }
                else
                {
                    // When the target is out of sight and the action state is normal, the monster
                    // switches to wandering.
                    if (MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                    {
                        _currentStatus = MonsterStatus.STATUS_CRUISE;

                    }
                }
            }

        }

        /// <summary>
        /// Turns A* tile indices into path points at the tile centres, in hundredths of world units
        /// cast to ushort. Example: tile x 10 becomes (10.5 × 100 × scenePositionAdjustWight),
        /// truncated.
        /// </summary>
        private static List<PPath> GetPPathList(List<Vector2> move_path)
        {
            List<PPath> new_ppath_list = new List<PPath>();
            for (int i = 0; i < move_path.Count; i++)
            {
                PPath tmp = new PPath();
                tmp.x = (ushort)((move_path[i].x + 0.5f) * 100 * CoordModifyConst.scenePositionAdjustWight);
                tmp.y = (ushort)((move_path[i].y + 0.5f) * 100 * CoordModifyConst.scenePositionAdjustWight);
                new_ppath_list.Add(tmp);
            }
            return new_ppath_list;
        }

        /// <summary>
        /// Two distance tests on the ground plane, with no angle test: the target must be within
        /// the track range of the spawn point and within the sight range of the monster. Example:
        /// track 8 and sight 5 accept a player 6 from spawn and 4 from the monster, and reject one
        /// 9 from spawn.
        /// </summary>
        private bool isEnermyInMySight(ActionDisplay enemy)
        {

            //自身坐标
            Vector3 myPos = MeController.transform.position;
            //目标坐标
            Vector3 enermyPos = enemy.GoBase.transform.position;

            // 超过自己的移动范围
            if (Mathf.Sqrt((enermyPos.x - _bornPoint.x) * (enermyPos.x - _bornPoint.x) + (enermyPos.z - _bornPoint.z) * (enermyPos.z - _bornPoint.z)) > _trackRange)
            {
                return false;
            }

            //距离目标是否小于视线范围
            if (Mathf.Sqrt((enermyPos.x - myPos.x) * (enermyPos.x - myPos.x) + (enermyPos.z - myPos.z) * (enermyPos.z - myPos.z)) > _sightRange)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 处理AI额外行为
        /// </summary>
        private void doAiBehaviour(List<uint> extAiBehaviour)
        {
            // The list is [behaviour type, argument]; for Skill the argument is a skill id, cast
            // with its warning effect through the public TryToUseSpecialSkill overload.
            var extAiBehaviourType = (ExtAiBehaviour)extAiBehaviour[0];
            if (extAiBehaviourType == ExtAiBehaviour.Skill)
            {
                //释放技能
                TryToUseSpecialSkill(extAiBehaviour[1]);
            }
        }

        /// <summary>
        /// 获取AI额外行为
        /// </summary>
        private List<uint> getAiBehaviour()
        {
            // Each ai_list entry is [condition, value, behaviour type, argument]. For Hp, value is
            // in ten-thousandths of max HP, so 5000 fires at or below 50% HP. At most one entry
            // fires per call, and its key is marked so it stays off until Start rebuilds the
            // dictionary. With no trigger the returned list is empty.
            behaviour.Clear();

            bool hasExtraAi = false;

            string key = string.Empty;

            uint[] tmp = new uint[2];

            foreach (uint[] i in aiList)
            {
                if (hasExtraAi)
                {
                    break;
                }

                foreach (var t in i)
                {
                    // key is not cleared between entries, so each entry's key is every number so
                    // far joined by "_". Example: [1,5000,1,9] then [1,2000,1,8] give
                    // "1_5000_1_9_" and "1_5000_1_9_1_2000_1_8_".
                    key = key + t + "_";
                }
                 
                //如果已经激活不再执行
                if (aiListActived.ContainsKey(key))
                {
                    continue;
                }


                tmp = i;

                var extAiCondition = (ExtAiCondition) i[0];

                if (extAiCondition == ExtAiCondition.Hp)
                {
                    if ((float)_meEnemyVo.CurHp <= ((float)i[1] * 0.0001f) * (float)_meEnemyVo.Hp)
                    {
                        hasExtraAi = true;
                    }
                }
            }

            if (hasExtraAi)
            {
                // Marks the key of the entry that fired; the loop stopped right after it, so key
                // belongs to that entry.
                aiListActived[key] = true;
                behaviour = new List<uint>();
                behaviour.Add(tmp[2]);
                behaviour.Add(tmp[3]);
            }

            return behaviour;
        }

        private Dictionary<string, bool> aiListActived;
        private UInt32[][] aiList;

        private List<uint> behaviour;

        /// <summary>
        /// sight范围内寻找随机点
        /// </summary>
        private Vector3 GetPointInCruise()
        {
            // Up to five random offsets in the square around the spawn point, each kept only if it
            // lies inside the cruise circle and checkCanGo accepts the move from the current
            // position. Vector3.zero means all five failed and the monster does not wander this
            // time.
            int _count = 5;//设置五次的尝试次数，防止随机点始终在对墙出现死循环
            while (_count > 0)
            {
                _count = _count - 1;
                float addX = UnityEngine.Random.Range(-_cruiseRange, _cruiseRange);
                float addZ = UnityEngine.Random.Range(-_cruiseRange, _cruiseRange);
                if (Math.Sqrt(addX * addX + addZ * addZ) < _cruiseRange && AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, addX + _bornPoint.x, addZ + _bornPoint.z))
                {
                    return new Vector3(addX + _bornPoint.x, 0, addZ + _bornPoint.z);

                }
            }
            //进行五次调试寻找不到可用点的话就返回空点
            return Vector3.zero;
        }
        /// <summary>
        /// 获取可行走点 MONSTER会使用, 这个点的目的使怪物到配置范围为止, 寻路使用
        /// </summary>
        private Vector3 GetCanGoNearDest(Vector3 source, Vector3 dest)
        {
            // t points from the target to the monster. LookAt is undone straight away, so it only
            // reads the right axis the monster would have when facing the target. t is swung by a
            // random angle of up to 45° toward or away from that axis. A melee monster keeps its
            // present distance to the target; a ranged one moves to the attack range ±5%.
            var t = source - dest;
            var savedXAngle = transform.localRotation;
            transform.LookAt(dest);
            var v1 = transform.right;
            transform.localRotation = savedXAngle;
            v1 = v1.normalized * t.magnitude;
            var newPos = Vector3.zero;
            int forIndex = 20;
            while (forIndex > 0)
            {
                forIndex--;
                float angel;
                if (!_isLongAttackMonster)
                {
                    angel = UnityEngine.Random.Range(-45f, 45f) * Mathf.PI / 180;
                    newPos = Vector3.RotateTowards(t, v1, angel, dest.magnitude);
                    newPos = dest + newPos;
                }
                else
                {
                    angel = UnityEngine.Random.Range(-45f, 45f) * Mathf.PI / 180;
                    newPos = Vector3.RotateTowards(t, v1, angel, dest.magnitude);
                    newPos = dest + newPos.normalized * _attackRange * UnityEngine.Random.Range(0.95f, 1.05f);
                }

                // A candidate needs to be inside the track range of the spawn point and accepted
                // by checkCanGo. After 20 failures the method returns Vector3.zero and the caller
                // gives up the step.
                if (Math.Sqrt(((newPos.x - _bornPoint.x) * (newPos.x - _bornPoint.x) + (newPos.z - _bornPoint.z) * (newPos.z - _bornPoint.z))) < _trackRange && AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, newPos.x, newPos.z))
                {
                    return newPos;

                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Melee: each try is an independent random direction around the original target at attack
        /// range × scale × 0.95–1.05. Ranged: dest keeps its value between tries, so each try steps
        /// from the previous candidate toward the monster by about the attack range. Example: range
        /// 3, target 10 away, gives candidates about 7, then 4, from the monster. If the monster
        /// stands on the target, the normalized zero vector leaves dest unchanged.
        /// </summary>
        private Vector3 GetCanGoDest(Vector3 source, Vector3 dest)
        {
            var t = dest;
            int forIndex = 20;//防止死循环
            while (forIndex > 0)
            {
                forIndex--;
                if (!_isLongAttackMonster)
                {
                    var s = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
                    var u = s.normalized;
                    for (; u.magnitude > 1; u = u * 0.99f)
                    {
                        // ignored
                    }

                    var x = _attackRange * transform.localScale.x * UnityEngine.Random.Range(0.95f, 1.05f);
                    dest = t + u.normalized * x;
                }
                else
                {
                    var s = source - dest;
                    var u = s.normalized;
                    for (; u.magnitude > 1; u = u * 0.99f)
                    {
                        // ignored
                    }

                    var x = _attackRange * transform.localScale.x * UnityEngine.Random.Range(0.95f, 1f);
                    dest = dest + u * x;
                }

                if (Math.Sqrt(((dest.x - _bornPoint.x) * (dest.x - _bornPoint.x) + (dest.z - _bornPoint.z) * (dest.z - _bornPoint.z))) < _trackRange && AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, dest.x, dest.z))
                {
                    return dest;

                }

            }
            return Vector3.zero;
        }
        /// <param name="skillVo">为null时代表返回量数为0的仇恨目标</param>
        private ActionDisplay FindNearestEnemyInMapRange(SysSkillBaseVo skillVo = null)
        {
            // The head of the hatred list wins when its display still resolves and is alive. It is
            // looked up as the player, one of the player's pets, or any display by id and type. A
            // dead or missing head is removed, one per call, and the search falls back to the
            // nearest enemy.
            if (_meEnemyVo.HatredValues.Count > 0)
            {
                var hatredTop = _meEnemyVo.HatredValues[0];
                BaseDisplay display = null;
                if (hatredTop.type == (int)VoType.kMeVo)
                {
                    if (hatredTop.id == MeVo.instance.Id)
                    {
                        display = AppMap.Instance.me;
                    }
                }
                else if (hatredTop.type == (int)VoType.kPetVo)
                {
                    display = AppMap.Instance.me.GetPetDisplay((uint)hatredTop.id);
                }

                if (display == null)
                {
                    display = AppMap.Instance.GetDisplay(hatredTop.id.ToString(), hatredTop.type);
                }

                if (display == null || display.Controller == null || display.GetMeVoByType<BaseRoleVo>().CurHp <= 0)
                {
                    _meEnemyVo.HatredValues.RemoveAt(0);
                }
                else
                {
                    return display as ActionDisplay;
                }
            }

            var enemy = MeController.SkillController.FindNearestEnemy(1000, skillVo);                     //使用 1000 是为了尽量拿到目标信息

            // A monster with hatred and an empty list adds the nearest enemy as its first hatred
            // entry.
            if (_meEnemyVo.isHaveHatred)
            {
                if (_meEnemyVo.HatredValues.Count == 0)
                {
                    _meEnemyVo.AddHatred(enemy);    //传了一个攻击目标,但是攻击目标是0
                }
            }
            return enemy;
        }
        /// <summary>
        /// Returns true and stops walking as soon as any learned skill, zero ids skipped, covers
        /// the target; cooldowns are not checked here.
        /// </summary>
        private bool checkSkillCover(ActionDisplay nearestEnemy)
        {
            var skillController = MeController.SkillController;
            var myPos = MeController.transform.position;
            var enemyPos = nearestEnemy.Controller.transform.position;
            for (var i = 0; i < skillController.LearnedSkillList.Count; i++)
            {
                if (skillController.LearnedSkillList[i] == 0)
                {
                    continue;
                }

                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo((skillController.LearnedSkillList[i]));
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                bool b = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                if (b)
                {
                    MeController.StopWalk();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries the skill at _aiIndex. If that skill is not off cooldown, it tries the
        /// minimum-cooldown skill instead. A buff skill re-runs the target search with that skill's
        /// data, and the method returns false if that finds nothing. A fire can go three ways: a
        /// warning effect that casts when it ends, a one-second turn when the target is behind
        /// (local z &lt; 0), or an immediate cast. Only the _aiIndex path advances the index.
        /// </summary>
        private bool TryToUseSpecialSkill(ref ActionDisplay nearestEnemy)
        {
            var skillController = MeController.SkillController;

            //如果没有找到技能组中的技能,设置为0
            if (_aiIndex >= skillController.LearnedSkillList.Count)
            {
                // A pick past the end of the skill list, from config or from the increments below,
                // wraps to the first skill.
                _aiIndex = 0;
            }
            if (skillController.IsSkillCdReady(_aiIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[_aiIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;

                //如果是自身BUFF技能强制找最近的敌人
                if (SkillController.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }

                bool isCovered = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                var isInAOE = false;
                if (!_isBoss && isCovered)
                {
                    isInAOE = true;
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                }
                else if (isCovered)
                {
                    if (damage.actionVo.IsBullet)
                    {
                        isInAOE = DamageCheck.Instance.IsPointInCircularSector(MeController.transform, 1000f, 15f, nearestEnemy.Controller.transform.position);
                    }
                    else
                    {
                        isInAOE = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, false, false, true);
                    }
                }

                // 长手怪需要角度判断
                if (isInAOE)
                {
                    MeController.StopWalk();

                    var monsterPosition = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                    if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > _aiIndex && skillController.WarnSkillData[_aiIndex] != null)
                    {
                        var temp = skillController.WarnSkillData[_aiIndex];
                        _isWarning = true;
                        // Copied because _aiIndex is incremented below before the warning callback
                        // runs.
                        int cacheIndex = _aiIndex;
                        EffectMgr.Instance.CreateMainEffect(temp.effectId, MeController.transform.position, true,
                            () =>
                            {
                                bool isRunning = false;
                                // Reading enabled is wrapped so that a failure counts as not
                                // running. The cast also needs the monster alive when the warning
                                // ends, while _isWarning is cleared in every case.
                                try
                                {
                                    isRunning = this.enabled;
                                }
                                catch
                                { }
                                if (isRunning && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                                {
                                    skillController.RequestUseSkill(cacheIndex);
                                }
                                _isWarning = false;
                                MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_ACTION_TIMES);
                            }, true, temp.warnTime, 0, (gameObject) =>
                            {
                                gameObject.transform.rotation = MeController.transform.rotation;
                                // Example: scaleX 2 with modelRadio 1.5 makes the warning 3 wide.
                                gameObject.transform.localScale = new Vector3(temp.scaleX * modelRadio, 1f, temp.scaleZ * modelRadio);
                            });
                        MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_WARN_TIMES);
                    }
                    else if (monsterPosition.z < 0)
                    {
                        _isTurningArround = true;
                        StartCoroutine(TurningArroundRequestUseSkill(skillController, _aiIndex));
                    }
                    else
                    {
                        skillController.RequestUseSkill(_aiIndex);
                    }
                    // Firing clears the weighted pick so the next decision rolls again, and
                    // advances the order for AI_ORDER.
                    _hasProbabilitied = false;
                    _aiIndex = _aiIndex + 1;
                    return true;
                }
                else if (isCovered && MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                {
                    //因为AOE锁定，朝向闪动
                    MeController.SmoothAngleChange(nearestEnemy.Controller.transform.position);
                    // The index advances only when the facing turn is not in progress.
                    if (!MeController.IsSmoothAngle)
                    {
                        _aiIndex = _aiIndex + 1;
                    }

                    return true;
                }
            }
            else if (skillController.IsSkillCdReady(skillController.MinCDIndex))
            {
                //如果没有找到技能组中的技能,看看最小CD可执行普通技能
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[skillController.MinCDIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                //如果是自身BUFF技能强制找最近的敌人
                if (SkillController.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }

                bool isLaunch = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                bool isTrigger = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, false);
                // For non-bosses isTrigger is set true whether or not the skill covers the target,
                // so once its cooldown is ready the minimum-cooldown skill fires.
                if (!_isBoss)
                {
                    isTrigger = true;
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                }

                // 长手怪需要角度判断
                if (isTrigger)
                {
                    MeController.StopWalk();
                    if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > skillController.MinCDIndex && skillController.WarnSkillData[skillController.MinCDIndex] != null)
                    {
                        var temp = skillController.WarnSkillData[skillController.MinCDIndex];
                        _isWarning = true;
                        EffectMgr.Instance.CreateMainEffect(temp.effectId, MeController.transform.position, true,
                            () =>
                            {
                                bool isRunning = false;
                                try
                                {
                                    isRunning = this.enabled;
                                }
                                catch
                                { }
                                if (isRunning && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                                {
                                    skillController.RequestUseSkill(skillController.MinCDIndex);
                                }
                                _isWarning = false;
                                MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_ACTION_TIMES);
                            }, true, temp.warnTime, 0, (gameObject) =>
                            {
                                gameObject.transform.rotation = MeController.transform.rotation;
                                gameObject.transform.localScale = new Vector3(temp.scaleX * modelRadio, 1f, temp.scaleZ * modelRadio);
                            });
                        MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_WARN_TIMES);
                    }
                    else
                    {
                        var monsterPosition = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                        if (monsterPosition.z < 0)
                        {
                            _isTurningArround = true;
                            StartCoroutine(TurningArroundRequestUseSkill(skillController, skillController.MinCDIndex));
                        }
                        else
                        {
                            skillController.RequestUseSkill(skillController.MinCDIndex);
                        }
                    }
                    return true;
                }
                else if (isLaunch && MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                {
                    //因为AOE锁定，朝向闪动
                    MeController.SmoothAngleChange(nearestEnemy.Controller.transform.position);
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// _isTurningArround blocks Update until this finishes, or until Start runs again after a
        /// disable stopped it. The skill fires even if the monster died during the wait.
        /// </summary>
        private IEnumerator TurningArroundRequestUseSkill(SkillController skillController, int skillType)
        {
            // The monster turns during this second; the skill is requested after the wait.
            yield return new WaitForSeconds(1);
            skillController.RequestUseSkill(skillType);
            _isTurningArround = false;
        }
        /// <summary>
        /// warn_eff holds [effect id, scaleX %, scaleZ %, warning ms] and needs at least four
        /// values. Example: 150, 200 and 800 give 1.5, 2.0 and 0.8 s. With isReal false only the
        /// warning plays and no skill is used. The monster stops walking in every case, even when
        /// neither a warning nor a cast follows.
        /// </summary>
        public void TryToUseSpecialSkill(UInt32 skillId, bool isReal = true)
        {
            var skillController = MeController.SkillController;

            damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
            damage.transform = MeController.transform;
            damage.checkedTime = 0;

            SkillWarnData warnData = null;
            var skillInfo = damage.actionVo.warn_eff;
            if (skillInfo.Length > 3)
            {
                warnData = new SkillWarnData();
                warnData.effectId = skillInfo[0].ToString();
                warnData.scaleX = skillInfo[1] * 0.01f;
                warnData.scaleZ = skillInfo[2] * 0.01f;
                warnData.warnTime = skillInfo[3] * 0.001f;
            }


            MeController.StopWalk();
            if (warnData != null)
            {
                _isWarning = true;
                Effect.EffectCallback realCallback = () =>
                {
                    bool isRunning = false;
                    try
                    {
                        isRunning = this.enabled;
                    }
                    catch
                    { }
                    if (isRunning && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                    {
                        skillController.UseSkillById(skillId);
                    }
                    _isWarning = false;
                    MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_ACTION_TIMES);
                };
                Effect.EffectCallback unrealCallback = () =>
                {
                    _isWarning = false;
                    MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_ACTION_TIMES);
                };
                // Both callbacks clear _isWarning and report the action count; only the real one
                // casts, and only if the monster is enabled and alive.
                var callback = isReal ? realCallback : unrealCallback;
                EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, callback,
                    true, warnData.warnTime, 0, (gameObject) =>
                    {
                        gameObject.transform.rotation = MeController.transform.rotation;
                        gameObject.transform.localScale = new Vector3(warnData.scaleX * modelRadio, 1f, warnData.scaleZ * modelRadio);
                    });
                MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_WARN_TIMES);
            }
            else if (isReal)
            {
                skillController.UseSkillById(skillId);
            }
        }


        /// <summary>
        /// Used for charmed monsters. It only considers the minimum-cooldown skill and returns
        /// false at once while that skill is on cooldown. It fires, or turns to face, by the same
        /// coverage rules as TryToUseSkill.
        /// </summary>
        private bool TryToUseNormalSkill(ActionDisplay nearestEnemy)
        {
            var enemyPos = nearestEnemy.Controller.transform.position;
            var skillController = MeController.SkillController;

            if (!skillController.IsSkillCdReady(skillController.MinCDIndex))
                return false;

            //如果没有找到技能组中的技能,看看最小CD可执行普通技能
            damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[skillController.MinCDIndex]);
            damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
            damage.transform = MeController.transform;
            damage.checkedTime = 0;
            bool a = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
            bool b = false;
            if (!_isBoss && a)
            {
                b = true;
                DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
            }
            else if (a)
            {
                if (damage.actionVo.IsBullet)
                {
                    b = DamageCheck.Instance.IsPointInCircularSector(MeController.transform, 1000f, 15f, nearestEnemy.Controller.transform.position);
                }
                else
                {
                    b = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, false);
                }
            }

            // 长手怪需要角度判断
            if (b)
            {
                MeController.StopWalk();

                var monsterPosition = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > skillController.MinCDIndex && skillController.WarnSkillData[skillController.MinCDIndex] != null)
                {
                    var temp = skillController.WarnSkillData[skillController.MinCDIndex];
                    _isWarning = true;
                    int cacheIndex = skillController.MinCDIndex;
                    EffectMgr.Instance.CreateMainEffect(temp.effectId, MeController.transform.position, true,
                        () =>
                        {
                            // Here the warning callback checks only whether skills are blocked,
                            // not whether the component is enabled or the monster alive.
                            if(!_meEnemyVo.isNoUseSkill())
                                skillController.RequestUseSkill(cacheIndex);
                            _isWarning = false;
                            MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_ACTION_TIMES);
                        }, true, temp.warnTime, 0, (gameObject) =>
                        {
                            gameObject.transform.rotation = MeController.transform.rotation;
                            gameObject.transform.localScale = new Vector3(temp.scaleX * modelRadio, 1f, temp.scaleZ * modelRadio);
                        });
                    MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_WARN_TIMES);
                }
                else if (monsterPosition.z < 0)
                {
                    _isTurningArround = true;
                    StartCoroutine(TurningArroundRequestUseSkill(skillController, skillController.MinCDIndex));
                }
                else
                {
                    skillController.RequestUseSkill(skillController.MinCDIndex);
                }

                return true;
            }

            if (a && MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
            {
                //因为AOE锁定，朝向闪动
                MeController.SmoothAngleChange(enemyPos);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scans the ready skills in order, and the first one that fires or turns ends the scan
        /// with 2. Skills that are ready but out of reach are ranked by spacing, and the monster
        /// walks toward the one with the longest reach.
        /// </summary>
        private int TryToUseSkill(ActionDisplay nearestEnemy)
        {
            var myPos = MeController.transform.position;
            var enemyPos = nearestEnemy.Controller.transform.position;
            var skillController = MeController.SkillController;

            SysSkillBaseVo recentSkill = null;
            SysSkillActionVo recentSkillActionVo = null;
            var tmpMess = 0.0f;
            for (var i = 0; i < skillController.LearnedSkillList.Count; i++)
            {
                if (skillController.LearnedSkillList[i] == 0)
                {
                    continue;
                }
                if (!skillController.IsSkillCdReady(i))
                {
                    continue;
                }  //当前技能在mCdForEachSkill中的CD并没有变为零


                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                bool a = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                var b = false;
                if (!_isBoss && a)
                {
                    b = true;
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                }
                else if (a)
                {
                    if (damage.actionVo.IsBullet)
                    {
                        b = DamageCheck.Instance.IsPointInCircularSector(MeController.transform, 1000f, 15f, nearestEnemy.Controller.transform.position);
                    }
                    else
                    {
                        b = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, false);
                    }
                }
                if (b)
                {
                    MeController.StopWalk();
                    var monsterPosition = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                    if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > i && skillController.WarnSkillData[i] != null)
                    {
                        var temp = skillController.WarnSkillData[i];
                        _isWarning = true;
                        int cacheIndex = i;
                        EffectMgr.Instance.CreateMainEffect(temp.effectId, MeController.transform.position, true,
                            () =>
                            {
                                if (!_meEnemyVo.isNoUseSkill())
                                    skillController.RequestUseSkill(cacheIndex);
                                _isWarning = false;
                                MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_ACTION_TIMES);
                            }, true, temp.warnTime, 0, (gameObject) =>
                            {
                                gameObject.transform.rotation = MeController.transform.rotation;
                                gameObject.transform.localScale = new Vector3(temp.scaleX * modelRadio, 1f, temp.scaleZ * modelRadio);
                            });
                        MeVo.instance.DataUpdate((int)EntityData.SOURCE_TYPE.ENTITY_WARN_TIMES);
                    }
                    else if (monsterPosition.z < 0)
                    {
                        _isTurningArround = true;
                        int _currSkillIndex = i;
                        StartCoroutine(TurningArroundRequestUseSkill(skillController, _currSkillIndex));
                    }
                    else
                    {
                        skillController.RequestUseSkill(i);
                    }
                    return 2; //在攻击范围内并且执行了技能就可以返回了
                }
                else if (a && MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                {
                    //因为AOE锁定，朝向闪动
                    MeController.SmoothAngleChange(enemyPos);
                    return 2;
                }

                // Example: ready skills with spacings 1500 and 4000 leave recentSkill as the 4.0
                // one, so the monster approaches to the longest reach.
                var k = damage.skillVo.mon_spacing * 0.001f;
                if (tmpMess < k)
                {
                    tmpMess = k;
                    recentSkill = damage.skillVo;
                    recentSkillActionVo = damage.actionVo;
                }
            }

            //执行普通攻击,需要走路去攻击，距离必须十分合适
            //技能没有执行,长手判断 && 不在ACT_CONTROL_STATE_ROUNDSKILL状态
            if (recentSkill != null)
            {
                // Inside the 0.6 s throttle, or with zero speed, the method still returns 2
                // without moving, which ends the decision.
                if ((Time.time - _lastAttackRunTime > _AttackRunTimeInterval && MeController.MoveSpeed !=0)) //每0.6秒尝试一下，若将_AttackRunTimeInterval调高，就会严重滞后
                {
                    var originAttackRange = _attackRange;
                    // _attackRange is swapped to the chosen skill's reach only for this call to
                    // GetCanGoDest and then restored, so chase distance elsewhere keeps the
                    // smallest spacing.
                    _attackRange = recentSkill.mon_spacing * 0.001f;
                    var tmpPos = GetCanGoDest(transform.position, nearestEnemy.GoBase.transform.position);          //GetCanGoDest移动时距离目标最近仍有攻击距离
                    _attackRange = originAttackRange;
                    if (tmpPos != Vector3.zero)
                    {
                        _lastAttackRunTime = Time.time;
                        MeController.MoveTo(tmpPos.x, tmpPos.z);
                        _lastZhuiJiPoint.x = nearestEnemy.GoBase.transform.position.x;
                        _lastZhuiJiPoint.z = nearestEnemy.GoBase.transform.position.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                    }
                    else
                    {
                        return 3; //移动攻击失败
                    }
                }

                return 2; //结束AI判断逻辑
            }

            //无法使用技能，并且是非长手且距离太短时候跳出循环
            //技能没有执行,无路可走,可能连续性攻击
            for (var i = 0; i < skillController.LearnedSkillList.Count; i++)
            {
                if (skillController.LearnedSkillList[i] == 0)
                {
                    continue;
                }

                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo((skillController.LearnedSkillList[i]));
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                bool isCovered = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                if (isCovered)
                {
                    MeController.StopWalk();
                    return 1;
                }
            }

            return 0;
        }


        #region 需要保护的NPC处理
        /// <summary>
        /// Makes the protected NPC follow the player. Every action needs WAIT_INTERVAL of
        /// accumulated _readyTime, which resets only when an action happens. Without a protect task
        /// it fades out once. Close to the player it turns to the player's heading at most every
        /// SMOOTH_ANGLE_TIME seconds, when both are in the normal state; farther away it walks to a
        /// point behind the player.
        /// </summary>
        private void DoProtectLogic()
        {
            if (_protectTarget == null)
            {
                _protectTarget = AppMap.Instance.me.GoBase.transform;
            }

            _readyTime += Time.deltaTime;

            if (_readyTime < WAIT_INTERVAL)
            {
                return;
            }

            //如果主角没有正在执行保护任务
            if (!TaskUtil.IsProtectTask())
            {
                if (!_hasFadeOut)
                {
                    MeController.DoFadeOut();
                }
                _hasFadeOut = true; //执行一次渐隐

                return;
            }


            //老位置和新位置相同则返回
            if (_lastMasterPosition == _protectTarget.position)
            {
                // _lastMasterPosition updates only when the NPC acts, so a player who stays put
                // leaves the NPC idle.
                return;
            }

            var offsetX = transform.position.x - _protectTarget.position.x;
            var offsetZ = transform.position.z - _protectTarget.position.z;

            var distanceToTarget = Mathf.Sqrt(offsetX * offsetX + offsetZ * offsetZ);

            if (distanceToTarget < MAX_DISTANCE)
            {
                Debug.LogWarning("haha111:" + _readyTime);
                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME && MeController.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL
                    && AppMap.Instance.me.Controller.ACTControler.State == ACTControler.ACT_CONTROL_STATE_NORMAL)
                {
                    MeController.SmoothAngleChangeByAngle((int)_protectTarget.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;
                    _lastMasterPosition = _protectTarget.position;
                    _readyTime = 0;
                }
            }
            else
            {
                var t = GetCanGoPoint();
                if (t != Vector3.zero)
                {
                    _lastMasterPosition = _protectTarget.position;
                    Debug.LogWarning("haha:" + (AppMap.Instance.me.Controller as ActionControler).MoveSpeed);
                    // Moves just below the player's speed. Example: a player at 300 gives the NPC
                    // 250.
                    MeController.MoveSpeed = (AppMap.Instance.me.Controller as ActionControler).MoveSpeed - 50;
                    MeController.MoveTo(t.x, t.z);
                    _readyTime = 0;
                }
            }
        }

        /// <summary>
        /// The candidate lies 2 × 0.7 = 1.4 units from the player, behind them, swung 18° (−0.2 ×
        /// 90°) away from the player's right. It is returned when checkCanGo accepts the move from
        /// the player's position, and Vector3.zero otherwise, in which case the NPC does not move.
        /// </summary>
        private Vector3 GetCanGoPoint()
        {
            var das = _protectTarget.position;
            var forIndex = 20;
            while (forIndex > 0)
            {
                var radius = 0.7f;

                forIndex = forIndex - 1;
                float angel = 0;

                angel = -0.2f;

                var tempOutput1 = Vector3.RotateTowards(-_protectTarget.forward, _protectTarget.right, angel * Mathf.PI / 2, 1.0f);
                tempOutput1 = tempOutput1.normalized;
                var posNew = _protectTarget.position + tempOutput1 * 2 * radius;

                if (AutoRoad.intance.GetAstar().checkCanGo(das.x, das.z, posNew.x, posNew.z))
                {
                    return posNew;
                }
            }
            return Vector3.zero;
        }

        #endregion


        #region ComponentFormerData

        /// <summary>
        /// Keeps DoFadeOut to a single call once the protect task ends.
        /// </summary>
        private bool _hasFadeOut = false;
        #endregion

        /// <summary>
        /// Frame time added up by DoProtectLogic and reset to 0 after each turn or move.
        /// </summary>
        private float _readyTime;
    }
}
