/*
 * Drives an AI companion that fights on its own with normal attacks and stays close to a master.
 * Init fixes the master's id. Without a FightSpirit the base AI runs unchanged. Otherwise Update
 * first resolves the master's transform, which only succeeds for the local player. While the
 * companion is standing or walking far away, it teleports back through ReturnToMaster; otherwise
 * the base AI runs. When the base AI does not finish its frame, DoIdleLogic keeps the companion
 * near the master by turning it, walking it to a reachable spot behind the master, or following an
 * A* path. _lastMasterPosition links these steps, so nothing happens until the master moves again.
 */
using System.Collections.Generic;
using com.game;
using com.game.autoroad;
using com.game.module.effect;
using com.game.vo;
using com.u3d.bases.display;
using PCustomDataType;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class FollowAIController : JianShiAiController
    {
        /// <summary>
        /// Planar radius around the master that counts as close enough; GetCanGoDest also scales it
        /// to pick a spot 1.5 to 2.0 units behind the master.
        /// </summary>
        public const float MAX_DISTANCE = 2.5f;

        /// <summary>
        /// At or beyond this planar distance, a standing or walking companion is teleported instead
        /// of walking.
        /// </summary>
        public const float FLY_MAX_DISTANCE = 8.0f;

        public const float SMOOTH_ANGLE_TIME = 5f;

        /// <summary>
        /// Set in Init; only a value equal to the local player's id lets Update resolve _master.
        /// </summary>
        private ulong _masterId;
        /// <summary>
        /// Resolved lazily in Update and reused from then on.
        /// </summary>
        private Transform _master;
        private float _waitTime;
        /// <summary>
        /// Master position at the last teleport, turn or move order; DoIdleLogic stays idle while
        /// the master still stands exactly here.
        /// </summary>
        private Vector3 _lastMasterPosition;
        /// <summary>
        /// Time.time of the last facing adjustment, so turns happen at most once every
        /// SMOOTH_ANGLE_TIME seconds.
        /// </summary>
        private float _lastSmoothAngleTime;

        public override void Init()
        {
            // A follower fights by itself, with its normal attack.
            IsAi = true;
            _canUseSkill = false;

            if (_mePlayerVo.followMasterId == MeVo.instance.Id)
            {
                _masterId = (MeVo.instance.Id);
            }
            else
            {
                _masterId = (_mePlayerVo.followMasterId);
            }
        }

        /// <summary>
        /// Only x and z count, so height differences are ignored. An enemy 5 units away is engaged.
        /// At 7 units, updateIsEnd stays false, and Update then runs DoIdleLogic instead of
        /// chasing.
        /// </summary>
        public override void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            float dis_x = transform.position.x - enemyDisplay.GoBase.transform.position.x;
            float dis_z = transform.position.z - enemyDisplay.GoBase.transform.position.z;
            float dis = Mathf.Sqrt(dis_x * dis_x + dis_z * dis_z);
            if (dis < 6.5f)
                base.MoveToAttackRange(enemyDisplay);
            else
                this.updateIsEnd = false;
        }

        protected override void Update()
        {
            if (_mePlayerVo.FightSpirit == null)
            {
                base.Update();
                return;
            }
            // _master stays null when the master is not the local player, so this check and
            // UpdateOther repeat every frame.
            if (_master == null)
            {
                if (_masterId == MeVo.instance.Id && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                    _master = AppMap.Instance.me.Controller.transform;
                else
                {
                    UpdateOther();
                    return;
                }
            }
            var ACTControler = this.MeController.ACTControler;
            // The teleport check runs only in stand or walk, so attacks and hit reactions are not
            // cut off by a jump.
            if (ACTControler.State == (int)ActionState.STAND || ACTControler.State == (int)ActionState.WALK)
            {
                float dis_x = transform.position.x - _master.position.x;
                float dis_z = transform.position.z - _master.position.z;
                float dis = Mathf.Sqrt(dis_x * dis_x + dis_z * dis_z);
                if (dis >= FLY_MAX_DISTANCE)
                {
                    ReturnToMaster(false);
                    return;
                }
            }
            base.Update();
            // updateIsEnd false means the base AI found nothing to do this frame, for example
            // because MoveToAttackRange rejected a distant enemy.
            if (!updateIsEnd)
            {
                DoIdleLogic();
            }
        }

        /// <summary>
        /// 归来到主人的位置
        /// </summary>
        public void ReturnToMaster(bool sync = false, float x = 0, float y = 0)
        {
            // Scales the master's x/z into the A* grid's coordinates; 0.62225395 below is the
            // inverse factor, so the two multiply to about 1.
            Vector2 Pos = new Vector2((_master.position.x * 1.6070609f), (_master.position.z * 1.6070609f));
            var newNode = AutoRoad.intance.GetAstar().checkNode(Pos, 4);
            // With no node found, the companion keeps its place but still stops walking and has
            // its effects cleared.
            if (newNode != null)
            {
                this.MeController.Me.Pos(newNode.x * 0.62225395f,
                newNode.y * 0.62225395f);
            }

            // Recording the master's position here keeps DoIdleLogic idle until the master moves
            // again.
            _lastMasterPosition = _master.position;
            _waitTime = 0.0f;
            this.MeController.StopWalk(true);
            EffectMgr.Instance.Clear(this.MeController.SkillController);
        }

        /// <summary>
        /// 空闲逻辑
        /// </summary>
        private void DoIdleLogic()
        {
            if (MapParser.Instance.IsZiFuFight)
            {
                return;
            }
            // Exact vector equality, so any movement by the master triggers a new reaction.
            if(_lastMasterPosition == _master.position)
            {
                return;
            }
            float dis_x = transform.position.x - _master.position.x;
            float dis_z = transform.position.z - _master.position.z;
            float dis = Mathf.Sqrt(dis_x * dis_x + dis_z * dis_z);
            // Inside the radius, the companion only turns to match the master's yaw. It does so
            // when 5 s have passed and both it and the local player stand still. If not,
            // _lastMasterPosition stays old and the check repeats next frame.
            if (dis < MAX_DISTANCE)
            {
                var meVo = MeVo.instance;

                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME
                    && this.MeController.ACTControler.State == (int)ActionState.STAND
                     && meVo.Controller != null
                      && meVo.Controller.ACTControler.State == (int)ActionState.STAND)
                {
                    this.MeController.SmoothAngleChangeByAngle((int)_master.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;
                    _lastMasterPosition = _master.position;
                    _waitTime = 0;
                }
                return;
            }

            // Vector3.zero is GetCanGoDest's failure signal, so a real destination exactly at the
            // origin is also treated as failure.
            var pos = GetCanGoDest();
            if (pos != Vector3.zero)
            {
                _lastMasterPosition = _master.position;
                MoveTo(pos.x, pos.z);
                _waitTime = 0;
            }
            else
            {
                // Fallback: a grid path from the companion to the master, converted with the same
                // factor as ReturnToMaster.
                Vector2 from = new Vector2(transform.position.x * 1.6070609f,
                    transform.position.z * 1.6070609f);
                Vector2 to = new Vector2((_master.position.x * 1.6070609f), (_master.position.z * 1.6070609f));
                var path = AutoRoad.intance.GetAstar().FindPath(from, to, 2, true);
                if (path != null && path.Count > 0)
                {
                    List<PPath> pPaths = new List<PPath>();
                    for (int i = 0; i < path.Count; i++)
                    {
                        PPath p = new PPath();
                        // Uses the grid cell's center (+0.5), scaled back and multiplied by 100.
                        // For example, node x 10 gives 10.5 × 100 × 0.62225395 ≈ 653.
                        p.x = (ushort) ((path[i].x + 0.5f) * 100 * 0.62225395f);
                        p.y = (ushort) ((path[i].y + 0.5f) * 100 * 0.62225395f);
                        pPaths.Add(p);
                    }
                    this.MeController.SetMovePath(pPaths, null);
                    _lastMasterPosition = _master.position;
                    _waitTime = 0f;
                }
            }
        }

        /// <summary>
        /// Makes up to 20 random attempts. Each attempt turns the master's backward vector toward
        /// its right by up to ±90°, which covers the half circle behind the master. A direct walk
        /// from the companion's current position must be possible; e.g. randomDis 0.7 gives a point
        /// 1.75 units away.
        /// </summary>
        private Vector3 GetCanGoDest()
        {
            Vector3 v = transform.position;
            int errorTimes = 20;
            while(errorTimes > 0)
            {
                var randomDis = Random.Range(0.6f, 0.8f);
                errorTimes--;
                float randomRadian = 0;

                randomRadian = Random.Range(-1f, 1f);
                Vector3 randomDir = Vector3.RotateTowards(-_master.forward, _master.right, randomRadian * Mathf.PI / 2, 1f);
                randomDir = randomDir.normalized;

                var pos = _master.position + randomDir * MAX_DISTANCE * randomDis;
                if (AutoRoad.intance.GetAstar().checkCanGo(v.x, v.z, pos.x, pos.z))
                {
                    return pos;
                }
            }
            return Vector3.zero;
        }

        void MoveTo(float x, float z)
        {
            MeController.MoveTo(x, z, null, false);
        }
    }

}
