/*
 * Moves a displayed map entity and keeps the server informed of where it goes. Callers start
 * motion through MoveTo, SetMovePath, MoveByAngle or SetAutoRunEndPosition. Each of these sets
 * Target and IsWalking or AutoRun. The per-frame Move then turns the entity smoothly, steps it
 * toward Target, pulls the next waypoint from the shared paths queue, and ends the walk through
 * StopWalk. StopWalk fires the one-shot EndCallback and, when the map needs syncing, reports the
 * final position. Render separately refreshes transparency and NPC facing.
 */
using System;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Copy;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.module.Convoy;
using com.u3d.bases.controller;
using com.u3d.bases.display.vo;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.WaBao;

namespace com.u3d.bases.display.controler
{
    public class ActionControler : BaseControler
    {
        /// <summary>
        /// Destination of the current leg: x holds world x and y holds world z, since movement is
        /// kept on the ground plane.
        /// </summary>
        protected Vector2 Target;

        /// <summary>
        /// Degrees turned per Move call during a smooth turn; SmoothAngleChangeByAngle uses half of
        /// it.
        /// </summary>
        private static readonly float SmoothSpeed = 12f;

        /// <summary>
        /// One-shot callback that StopWalk fires and clears when a walk ends.
        /// </summary>
        private MoveEndCallback _moveEndCallback;

        /// <summary>
        /// Forward divides this by 1000, so the default 3888 gives 3.888 units per second at a
        /// ratio of 1.
        /// </summary>
        private int _moveSpeed = 3888;

        private float _moveSpeedRadio = 1f;

        private bool _isWalking;

        /// <summary>
        /// Set by SetAutoRunEndPosition and consumed by Move once the entity is idle; StopWalk
        /// clears it.
        /// </summary>
        private bool AutoRun;

        private Vector3 AutoRunEndPosition;
        private Vector3 cVector3;

        /// <summary>
        /// While true, Move adds _currentSmoothSpeed to _currentMovedAngle each call until the turn
        /// reaches _moveAngle.
        /// </summary>
        public bool IsSmoothAngle;

        private float _currentSmoothSpeed = ActionControler.SmoothSpeed;

        /// <summary>
        /// Signed total turn for the current smooth rotation, wrapped into -180..180.
        /// </summary>
        private float _moveAngle;

        private float _currentMovedAngle;

        private float _nowAngle;

        private float _destAngle;

        /// <summary>
        /// Set only by SmoothAngleChangeByAngle when the turn exceeds 75 degrees, so Move plays
        /// state 1 while turning.
        /// </summary>
        private bool _useRunAction;

        /// <summary>
        /// Last position CheackAlpha evaluated; Render compares against it to skip unchanged
        /// frames.
        /// </summary>
        private float nowx;

        private float nowz;

        /// <summary>
        /// Time of the last direction send in MoveByAngle, used to throttle sends to one per 0.25
        /// seconds.
        /// </summary>
        private float curTime;
        private float sendAngle;
        public bool dismissMove;
        /// <summary>
        /// Queue of remaining waypoints in scaled map units; MoveFromPath pops from the front as
        /// each leg finishes.
        /// </summary>
        public List<PCustomDataType.PPath> paths = new List<PCustomDataType.PPath>();
        /// <summary>
        /// Last point sent to the server, so SendRoleMovePath can skip repeats.
        /// </summary>
        private PCustomDataType.PPath curPath = new PCustomDataType.PPath();

        /// <summary>
        /// Local player position scaled into RunPathVo coordinates by IsMoveTarget.
        /// </summary>
        private float Mex;

        private float Mey;

        public MoveEndCallback EndCallback
        {
            get
            {
                return this._moveEndCallback;
            }
            set
            {
                this._moveEndCallback = value;
            }
        }

        public int MoveSpeed
        {
            get
            {
                return this._moveSpeed;
            }
            set
            {
                this._moveSpeed = value;
            }
        }

        /// <summary>
        /// Base multiplier in Forward; mount speed and buff rate are added to it, not multiplied.
        /// </summary>
        public float MoveSpeedRadio
        {
            get
            {
                return this._moveSpeedRadio;
            }
            set
            {
                this._moveSpeedRadio = value;
            }
        }

        /// <summary>
        /// Contributes only when the map shows mounts, the entity is not convoying and its vo has a
        /// nonzero MountSpeed; otherwise 0.
        /// </summary>
        public float MountMoveSpeed
        {
            get
            {
                if (MapParser.Instance.IsShowMount && Me != null && !Singleton<ConvoyMode>.Instance.IsConvoying && Me.GetVo().MountSpeed != 0)
                {
                    return (float)Me.GetVo().MountSpeed;
                }
                return 0f;
            }
        }

        /// <summary>
        /// Non-zero only until BuffMoveSpeedEndTime, compared against real time so it ignores time
        /// scale.
        /// </summary>
        public float BuffMoveSpeedRate
        {
            get
            {
                if (Me != null && Time.realtimeSinceStartup < Me.GetVo().BuffMoveSpeedEndTime)
                {
                    return Me.GetVo().BuffMoveSpeedRate;
                }
                return 0f;
            }
        }

        public bool IsWalking
        {
            get
            {
                return this._isWalking;
            }
            set
            {
                this._isWalking = value;
            }
        }

        /// <summary>
        /// The end point is flattened to y = 0; Move then walks there once nothing else is walking.
        /// </summary>
        public Vector3 SetAutoRunEndPosition(float x, float z)
        {
            this.AutoRunEndPosition.x = x;
            this.AutoRunEndPosition.y = 0f;
            this.AutoRunEndPosition.z = z;
            this.AutoRun = true;
            return this.AutoRunEndPosition;
        }

        /// <summary>
        /// Runs each frame: advance any smooth turn, step forward or drop out of state 1, resume a
        /// pending auto-run, then test proximity to the digger run paths.
        /// </summary>
        protected override void Move()
        {
            if (this.IsSmoothAngle)
            {
                // Type 200 entities turn without switching into state 1.
                if (this.GetMeVo() != null && this.GetMeVo().Type != 200 && base.ACTControler != null && base.ACTControler.State != 1 && this._useRunAction)
                {
                    base.ACTControler.SetState(1);
                }
                // The rotation is rebuilt from the starting yaw plus the accumulated turn, rather
                // than rotating incrementally. For example, from 0 toward 30 at 12 per call, the
                // yaw goes 12, 24, 36. The check below then snaps the rotation to _destAngle.
                this._currentMovedAngle += this._currentSmoothSpeed;
                base.transform.rotation = Quaternion.AngleAxis(this._nowAngle + this._currentMovedAngle, Vector3.up);
                // The sign of _currentMovedAngle says which way the turn runs, so each branch
                // stops once the accumulated turn passes _moveAngle in that direction.
                if (this._currentMovedAngle < 0f && this._currentMovedAngle <= this._moveAngle)
                {
                    this.IsSmoothAngle = false;
                    base.transform.rotation = Quaternion.AngleAxis(this._destAngle, Vector3.up);
                }
                else if (this._currentMovedAngle > 0f && this._currentMovedAngle >= this._moveAngle)
                {
                    this.IsSmoothAngle = false;
                    base.transform.rotation = Quaternion.AngleAxis(this._destAngle, Vector3.up);
                }
            }
            if (this.IsWalking && base.ACTControler != null)
            {
                this.MoveForward();
            }
            else if (base.ACTControler != null && base.ACTControler.State == 1 && !this.IsSmoothAngle)
            {
                base.ACTControler.SetState(0);
            }
            // Auto-run is distance-based. Under 0.1 squared distance it is treated as arrived. Up
            // to 10 (about 3.16 units) it walks straight with MoveTo. Farther away it hands the
            // route to AutoRoad pathfinding. Since MoveTo sets IsWalking, this block runs again
            // only after that walk stops.
            if (!this.IsWalking && this.AutoRun && this.isCanMove())
            {
                Vector3 vector = this.AutoRunEndPosition - base.transform.position;
                float sqrMagnitude = vector.sqrMagnitude;
                if (sqrMagnitude < 0.1f)
                {
                    this.AutoRun = false;
                }
                else if (sqrMagnitude <= 10f)
                {
                    this.MoveTo(this.AutoRunEndPosition.x, this.AutoRunEndPosition.z, null, true);
                }
                else
                {
                    AutoRoad.intance.moveTo(this, this.AutoRunEndPosition, 0, null, false);
                }
            }
            // The low path is tested first; a hit returns early, so the high path is not checked
            // and its tip id does not overwrite 100021.
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_low != null)
            {
                if (this.IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_low))
                {
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 100021u;
                    return;
                } else
                    Singleton<DiggerModle>.Instance.ShowTips = false;
            }
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_High != null) {
                if (this.IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_High))
                {
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 100022u;
                    return;
                } else
                    Singleton<DiggerModle>.Instance.ShowTips = false;
            }
        }

        /// <summary>
        /// Steps toward Target; once within 0.01 on both x and z, takes the next queued waypoint,
        /// or ends the walk if the queue is empty.
        /// </summary>
        protected virtual void MoveForward()
        {
            this.Forward();
            if (Math.Abs(base.transform.position.x - this.Target.x) < 0.01f && Math.Abs(base.transform.position.z - this.Target.y) < 0.01f && !this.MoveFromPath(this))
            {
                this.StopWalk(true);
            }
        }

        /// <summary>
        /// Decides whether the entity may keep stepping, checked in priority order. State 1 or a
        /// skill that allows movement wins first. Then an elf or convoy AI's own Move flag decides.
        /// Floating blocks movement. Otherwise only state 8 on a PlayerVo with job 1 passes.
        /// </summary>
        private bool isMoveOn()
        {
            if (base.ACTControler.State == 1)
            {
                return true;
            }
            if (this.SkillController != null && this.SkillController.SkillCanMove)
            {
                return true;
            }
            ElfAiController elfAiController = this.AiController as ElfAiController;
            if (elfAiController != null)
            {
                return elfAiController.Move;
            }
            ConvoyAiController convoyAiController = this.AiController as ConvoyAiController;
            if (convoyAiController != null)
            {
                return convoyAiController.Move;
            }
            MonsterVo monsterVo = this.Me.GetMeVoByType<MonsterVo>();
            if (this.MoveController != null && this.MoveController.IsFloating)
            {
                return false;
            }
            if (base.ACTControler.State != 8)
            {
                return false;
            }
            PlayerVo playerVo = this.Me.GetMeVoByType<PlayerVo>();
            return playerVo != null && playerVo.job == 1;
        }

        /// <summary>
        /// When movement is no longer allowed, only IsWalking is cleared: no callback fires and the
        /// path is left as is.
        /// </summary>
        protected virtual void Forward()
        {
            if (!this.isMoveOn())
            {
                this.IsWalking = false;
                return;
            }
            Vector2 vector = new Vector2(base.transform.position.x, base.transform.position.z);
            // The angle is measured against the vector from Target to the entity, so facing the
            // target gives about 180 degrees and cos -1. The absolute value below turns that into
            // full speed.
            float num = Vector3.Angle(base.transform.forward, new Vector3(vector.x - this.Target.x, 0f, vector.y - this.Target.y));
            // A right angle would make the speed zero and stall the walk, so it is replaced by 45
            // degrees, which gives about 0.707 of full speed.
            if (Math.Cos((double)num * 3.141592653589793 / 180.0) == 0.0)
            {
                num = 45f;
            }
            // Worked example: ratio 1 plus mount 0 plus buff 0, times 3888/1000, times |cos 180|
            // gives 3.888 units per second. MoveTowards then clamps the step so it never
            // overshoots Target.
            float num2 = (float)Math.Abs(((double)(this.MoveSpeedRadio + this.MountMoveSpeed + this.BuffMoveSpeedRate) * (double)this.MoveSpeed / 1000.0 * Math.Cos((double)num * 3.141592653589793 / 180.0)));
            Vector2 vector2 = Vector2.MoveTowards(vector, this.Target, Time.deltaTime * num2);
            // Height is forced to 0 on every step.
            base.transform.position = new Vector3(vector2.x, 0f, vector2.y);
        }

        /// <summary>
        /// With MoveSpeed 0 the call is ignored entirely, so Target, the callback and the state
        /// stay as they were.
        /// </summary>
        public override void MoveTo(float x, float y, MoveEndCallback callback = null, bool isLookAt = false)
        {
            if (this.MoveSpeed == 0)
            {
                return;
            }
            this.Target.x = x;
            this.Target.y = y;
            // The local player only turns toward the point when isLookAt is set; every other
            // entity always turns toward its new target.
            if (isLookAt || this.Me.GetVo().Id != MeVo.instance.Id)
            {
                this.cVector3.x = x;
                this.cVector3.z = y;
                this.cVector3.y = base.transform.position.y;
                this.SmoothAngleChange(cVector3);
            }
            // Replaces any earlier callback without invoking it.
            this.EndCallback = callback;
            if (base.ACTControler != null)
            {
                base.ACTControler.SetState(1);
            }
            this.IsWalking = true;
        }

        /// <summary>
        /// Turns to an absolute yaw at half the normal rate. For example, yaw 350 normalizes to
        /// -10, and target 90 gives _moveAngle 100. That exceeds 75, so the run action plays, and
        /// the turn proceeds at +6 per call for 17 calls until 102 passes 100, then snaps to 90.
        /// </summary>
        public void SmoothAngleChangeByAngle(int angle)
        {
            Vector3 eulerAngles = base.transform.rotation.eulerAngles;
            float num = eulerAngles.y;
            while (num > 180f)
            {
                num -= 360f;
            }
            while (num < -180f)
            {
                num += 360f;
            }
            float num2 = (float)angle;
            // Differences under 6 degrees snap immediately instead of starting a turn.
            if (Math.Abs(num2 - num) < ActionControler.SmoothSpeed / 2f)
            {
                base.transform.rotation = Quaternion.AngleAxis(num2, Vector3.up);
                this.IsSmoothAngle = false;
            }
            else
            {
                this._destAngle = num2;
                this._nowAngle = num;
                this.IsSmoothAngle = true;
                this._currentMovedAngle = 0f;
                // Wrapping picks the shorter way round: -10 to 190 would be 200, which becomes
                // -160.
                this._moveAngle = num2 - num;
                if (this._moveAngle < -180f)
                {
                    this._moveAngle += 360f;
                }
                else if (this._moveAngle > 180f)
                {
                    this._moveAngle -= 360f;
                }
                if ((double)Math.Abs(this._moveAngle) > 75.0)
                {
                    this._useRunAction = true;
                }
                else
                {
                    this._useRunAction = false;
                }
                this._currentSmoothSpeed = ((this._moveAngle > 0f) ? (ActionControler.SmoothSpeed / 2f) : (-ActionControler.SmoothSpeed / 2f));
            }
        }

        /// <summary>
        /// Turns toward a world point. Points within 0.01 of the entity are ignored to avoid an
        /// undefined direction.
        /// </summary>
        public void SmoothAngleChange(Vector3 target)
        {
            Vector3 vector = target - base.transform.position;
            if (vector.sqrMagnitude < 0.0001f)
            {
                this.IsSmoothAngle = false;
                return;
            }
            DisplayVo vo = this.Me.GetVo();
            // Player entities, other than elf and convoy vos, face the point instantly. The
            // resulting yaw is also stored in SkillController.moveAngle.
            if (vo is PlayerVo && !(vo is ElfVo) && !(vo is ConvoyTaskVo))
            {
                base.transform.LookAt(target);
                this.SkillController.moveAngle = base.transform.rotation.eulerAngles.y;
                this.IsSmoothAngle = false;
                return;
            }
            float num = base.transform.rotation.eulerAngles.y;
            while (num > 180f)
            {
                num -= 360f;
            }
            while (num < -180f)
            {
                num += 360f;
            }
            // Signed yaw of the offset measured from +z. The cross product's y equals the offset's
            // x, so targets toward -x get a negative angle. For example, a point straight along -x
            // gives -90.
            float num2 = Vector3.Angle(Vector3.forward, target - base.transform.position);
            Vector3 vector2 = Vector3.Cross(Vector3.forward, target - base.transform.position);
            if (vector2.y <= 0f)
            {
                num2 = -num2;
            }
            // Turns under 12 degrees snap with LookAt.
            if (Math.Abs(num2 - num) < ActionControler.SmoothSpeed)
            {
                this._destAngle = num2;
                base.transform.LookAt(target);
                this.IsSmoothAngle = false;
            }
            else
            {
                this._destAngle = num2;
                this._nowAngle = num;
                this.IsSmoothAngle = true;
                this._currentMovedAngle = 0f;
                this._moveAngle = num2 - num;
                if (this._moveAngle < -180f)
                {
                    this._moveAngle += 360f;
                }
                else if (this._moveAngle > 180f)
                {
                    this._moveAngle -= 360f;
                }
                this._currentSmoothSpeed = ((this._moveAngle > 0f) ? ActionControler.SmoothSpeed : (-ActionControler.SmoothSpeed));
            }
        }

        /// <summary>
        /// Ends any walk. It clears walking and auto-run, drops the path unless the entity is a
        /// monster of type 6, and fires or discards the callback. For the local player it also
        /// resets the copy-run and roading flags, then reports the stop position when the map
        /// syncs.
        /// </summary>
        public void StopWalk(bool callEndBack = true)
        {
            this.IsWalking = false;
            this.AutoRun = false;
            if (this.isMoveOn())
            {
                base.ACTControler.SetState(0);
            }
            MonsterVo monsterVo = this.Me.GetMeVoByType<MonsterVo>();
            if (monsterVo == null || monsterVo.MonsterVO.type != 6)
            {
                this.paths.Clear();
            }
            if (callEndBack)
            {
                // The callback is cleared before it is invoked, so the callback can start a new
                // walk with its own callback without that being wiped afterwards.
                MoveEndCallback endCallback = this.EndCallback;
                this.EndCallback = null;
                if (endCallback != null)
                {
                    endCallback(this);
                }
            }
            else
            {
                this.EndCallback = null;
            }
            if (this.Me.GetVo().Id == MeVo.instance.Id)
            {
                Singleton<CopyMode>.Instance.IsRunOpenCopy = false;
                AutoRoad.intance.isRoading = false;
            }
            if (!MapParser.Instance.NeedSyn)
            {
                return;
            }
            if (this.Me.GetVo() == MeVo.instance)
            {
                // Position is scaled by 100 and truncated to ushort, the same units SetMovePath
                // divides back by 100.
                this.SendRoleMovePath((ushort)(base.transform.position.x * 100f), (ushort)(base.transform.position.z * 100f));
                return;
            }
            // Type 402 entities report through their pet AI, and only when that AI asks for
            // position sends.
            if (this.Me.Type == 402)
            {
                PetAiController petAiController = this.Me.Controller.AiController as PetAiController;
                if (petAiController != null && petAiController.needSendPosition)
                {
                    petAiController.SendPosition(base.transform.position.x, base.transform.position.z, false);
                }
            }
        }

        public void ChangeSpeed(int speed)
        {
            this.MoveSpeed = speed;
        }

        /// <summary>
        /// Changes only the animation speed of the run action, not the movement speed.
        /// </summary>
        public void SetMoveAvartarSpeed(float radio)
        {
            base.ACTControler.SetActionSpeed("run", radio);
        }

        public override void Dispose()
        {
            this._moveEndCallback = null;
            base.Dispose();
        }

        /// <summary>
        /// Only vo types 100, 101, 402, 704 and 404, or monster 640009, are handled. Alpha is 0.3
        /// on half-transparent map cells, or for the local player while hidden, and 1 otherwise.
        /// ChangeAlpha runs only when the value differs from curAlpha.
        /// </summary>
        public void CheackAlpha()
        {
            DisplayVo vo = this.Me.GetVo();
            MonsterVo monsterVo = vo as MonsterVo;
            if (vo == null || (vo.Type != 100 && vo.Type != 101 && vo.Type != 402 && vo.Type != 704 && vo.Type != 404 && (monsterVo == null || monsterVo.monsterId != 640009u)))
            {
                return;
            }
            this.nowx = base.transform.position.x;
            this.nowz = base.transform.position.z;
            float num = 1f;
            if (MapParser.Instance.isHalf_Transparent(this.nowx, this.nowz) || (AppMap.Instance.me == this.Me && this.Me.GetMeVoByType<BaseRoleVo>() != null && this.Me.GetMeVoByType<BaseRoleVo>().isHide()))
            {
                num = 0.3f;
            }
            if (this.curAlpha != num)
            {
                this.curAlpha = num;
                ModelEffectManager.ChangeAlpha(base.gameObject, num, false);
            }
        }

        /// <summary>
        /// Alpha is re-checked only after the entity has moved. For type 200, the configured
        /// towards angle is restored whenever the local player is at least 3 units away.
        /// </summary>
        protected override void Render()
        {
            if (this.nowx != base.transform.position.x || this.nowz != base.transform.position.z)
            {
                this.CheackAlpha();
            }
            if (this.Me.GetVo().Type != 200)
            {
                return;
            }
            SysNpcVo npcVoById = BaseDataMgr.instance.GetNpcVoById(this.Me.GetVo().Id);
            if (npcVoById == null || AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
            {
                return;
            }
            float num = Vector3.Distance(base.transform.position, AppMap.Instance.me.GoBase.transform.position);
            if (num >= 3f)
            {
                this.SmoothAngleChangeByAngle(npcVoById.towards);
            }
        }

        /// <summary>
        /// Movement is blocked outright when the role vo says no-move. Otherwise states 0, 1 and
        /// 30, or a skill that allows movement, permit it.
        /// </summary>
        public bool isCanMove()
        {
            BaseRoleVo meVoByType = this.Me.GetMeVoByType<BaseRoleVo>();
            if (meVoByType != null && meVoByType.IsNoMove())
            {
                return false;
            }
            if (base.ACTControler.State == 0 || base.ACTControler.State == 1)
            {
                return true;
            }
            if (this.SkillController != null && this.SkillController.SkillCanMove)
            {
                return true;
            }
            if (base.ACTControler.State == 30)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles directional input. It records the angle for skills, clears any queued path,
        /// faces the new angle and tries one step. If the step fails, the previous rotation is
        /// restored.
        /// </summary>
        public virtual void MoveByAngle(float angle, bool isButtonPress = false)
        {
            if (this.dismissMove || base.transform == null)
            {
                return;
            }
            this.SkillController.moveAngle = angle;
            if (!this.isCanMove())
            {
                return;
            }
            Singleton<MainView>.Instance.CloseRoleMenu();
            this.paths.Clear();
            Quaternion rotation = base.transform.rotation;
            this.Me.ChangeAngle(angle);
            // A held button skips the fallback search in checkMove, so blocked movement simply
            // stops.
            if (!this.checkMove(angle, !isButtonPress))
            {
                base.transform.rotation = rotation;
            }
            if (this.Me.GetVo().Id == MeVo.instance.Id)
            {
                AutoRoad.intance.ClearRoadPath();
            }
            // Only the local player sends, only on synced maps, and at most once per 0.25 seconds.
            // The point sent is one step ahead, and only if walkable.
            if (this.Me.GetVo().Id != MeVo.instance.Id || !MapParser.Instance.NeedSyn || Time.time - this.curTime <= 0.25f)
            {
                return;
            }
            this.sendAngle = angle;
            this.curTime = Time.time;
            Vector3 vector = base.transform.position + base.transform.forward * 0.62225395f;
            if (MapParser.Instance.isCanMove(vector.x, vector.z))
            {
                this.SendRoleMovePath((ushort)(vector.x * 100f), (ushort)(vector.z * 100f));
            }
        }

        /// <summary>
        /// Moves to the world position of a tile index, the inverse of the 1.6070609 scaling used
        /// in checkMove.
        /// </summary>
        private bool checkMoveByTile(int x, int z)
        {
            if (MapParser.Instance.isCanMoveByTile(x, z))
            {
                this.MoveTo((float)x * 0.62225395f, (float)z * 0.62225395f, null, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when a direct walk started. With arround set, it first probes walkable
        /// points 2, 4, 6, 8 and 10 steps ahead and hands the first hit to AutoRoad; that path
        /// returns false, so MoveByAngle restores the rotation. Failing that, it tries the three
        /// neighbouring tiles on the side the angle points to.
        /// </summary>
        private bool checkMove(float angle, bool arround = true)
        {
            Vector3 vector = base.transform.position + base.transform.forward * 0.62225395f;
            if (MapParser.Instance.isCanMove(vector.x, vector.z))
            {
                this.MoveTo(vector.x, vector.z, null, false);
                return true;
            }
            if (arround)
            {
                for (int i = 1; i <= 5; i++)
                {
                    vector = base.transform.position + base.transform.forward * (float)i * 2f * 0.62225395f;
                    if (MapParser.Instance.isCanMove(vector.x, vector.z))
                    {
                        AutoRoad.intance.moveTo(this, vector, 0, null, false);
                        return false;
                    }
                }
                Vector3 position = base.transform.position;
                int num = (int)(position.x * 1.6070609f);
                int num2 = (int)(position.z * 1.6070609f);
                // For example, angle 90 falls in the second range and tries tiles (x+1, z-1),
                // (x+1, z) and (x+1, z+1). Angles outside all listed ranges use the -x column.
                if (angle > -45f && angle <= 45f)
                {
                    for (int j = -1; j <= 1; j++)
                    {
                        if (this.checkMoveByTile(num + j, num2 + 1))
                        {
                            return true;
                        }
                    }
                }
                else if (angle > 45f && angle <= 135f)
                {
                    for (int k = -1; k <= 1; k++)
                    {
                        if (this.checkMoveByTile(num + 1, num2 + k))
                        {
                            return true;
                        }
                    }
                }
                else if (angle > -225f && angle < -135f)
                {
                    for (int l = -1; l <= 1; l++)
                    {
                        if (this.checkMoveByTile(num + l, num2 - 1))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    for (int m = -1; m <= 1; m++)
                    {
                        if (this.checkMoveByTile(num - 1, num2 + m))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Records the last waypoint as the last sent point, so the list must be non-empty; the
        /// only caller checks this.
        /// </summary>
        private void SendRoleMovePaths(List<PCustomDataType.PPath> list)
        {
            this.curPath.x = list[list.Count - 1].x;
            this.curPath.y = list[list.Count - 1].y;
            Singleton<MapMode>.Instance.SendRoleMovePath(list);
        }

        /// <summary>
        /// Skipped during the marry story. A repeat of the last sent point is skipped too, except
        /// (0, 0), which is always sent.
        /// </summary>
        private void SendRoleMovePath(ushort x, ushort y)
        {
            if (Singleton<MarryMode>.Instance.IsOnMarryStroy)
            {
                return;
            }
            if (this.curPath.x == x && this.curPath.y == y && (x != 0 || y != 0))
            {
                return;
            }
            this.curPath.x = x;
            this.curPath.y = y;
            Singleton<MapMode>.Instance.SendRoleMovePath(new PCustomDataType.PPath[]
            {
            this.curPath
            });
        }

        public BaseRoleVo GetMeVo()
        {
            return this.Me.GetVo() as BaseRoleVo;
        }

        public T GetMeVoByType<T>() where T : DisplayVo
        {
            return this.Me.GetVo() as T;
        }

        /// <summary>
        /// Replaces the queued path with a copy of the given list and, on synced maps, reports it
        /// by entity kind. The local player sends the whole path, a pet sends its last point, an
        /// elf sends or flags its AI, and a follower of the local player sends a follow path. Then
        /// it starts walking to the first point.
        /// </summary>
        public void SetMovePath(List<PCustomDataType.PPath> paths, MoveEndCallback endCallback = null)
        {
            if (this.dismissMove)
            {
                return;
            }
            this.paths.Clear();
            this.paths.AddRange(paths);
            this.EndCallback = endCallback;
            if (paths != null && paths.Count > 0)
            {
                if (MapParser.Instance.NeedSyn)
                {
                    if (this.Me.GetVo() == MeVo.instance)
                    {
                        this.SendRoleMovePaths(paths);
                    }
                    else if (this.Me.Type == 402)
                    {
                        PetAiController petAiController = this.Me.Controller.AiController as PetAiController;
                        if (petAiController != null && petAiController.needSendPosition)
                        {
                            // Coordinates go through short before dividing by 100, so 1550 becomes
                            // 15.5 world units.
                            petAiController.SendPosition((short)paths[paths.Count - 1].x / 100f, (short)paths[paths.Count - 1].y / 100f, false);
                        }
                    }
                    else if (this.Me.Type == 702)
                    {
                        if (this.Me.GetMeVoByType<ElfVo>().Id == MeVo.instance.Id)
                        {
                            Singleton<MapMode>.Instance.SendElfPath(paths);
                        }
                        else
                        {
                            (this.AiController as ElfAiController).Move = true;
                        }
                    }
                    else if (this.Me.Type == 405 && this.Me.GetMeVoByType<PlayerVo>().followMasterId == MeVo.instance.Id)
                    {
                        Singleton<MapMode>.Instance.SendFollowPath(paths);
                    }
                }
                // The first point is removed from the argument list, so the caller sees it shrink.
                // this.paths keeps the copy made above.
                PCustomDataType.PPath fildPath = paths[0];
                paths.RemoveAt(0);
                this.PathMoveto((short)fildPath.x / 100f, (short)fildPath.y / 100f, true, true);
            }
        }

        private void PathMoveto(float x, float y, bool isLookAt, bool sendMessage = true)
        {
            this.Target.x = x;
            this.Target.y = y;
            if (isLookAt || this.Me.GetVo().Id != MeVo.instance.Id)
            {
                this.cVector3.x = x;
                this.cVector3.z = y;
                this.cVector3.y = base.transform.position.y;
                this.SmoothAngleChange(this.cVector3);
            }
            if (base.ACTControler != null)
            {
                base.ACTControler.SetState(1);
            }
            this.IsWalking = true;
        }

        /// <summary>
        /// Only pops for this controller itself. The next leg starts without a new send, since the
        /// whole path was reported in SetMovePath.
        /// </summary>
        protected bool MoveFromPath(BaseControler bc)
        {
            if (bc == this && this.paths != null && this.paths.Count > 0)
            {
                PCustomDataType.PPath fildPath = this.paths[0];
                this.paths.RemoveAt(0);
                this.PathMoveto((short)fildPath.x / 100f, (short)fildPath.y / 100f, true, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the local player's position, not this entity's. The position is offset by 0.5 and
        /// scaled into tile units, then counts as a hit within 5 of the path point on the same map.
        /// </summary>
        protected bool IsMoveTarget(RunPathVo curPathVo)
        {
            if (curPathVo.MapId == MeVo.instance.mapId && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                this.Mex = (AppMap.Instance.me.Controller.transform.position.x + 0.5f) * 1.6070609f;
                this.Mey = (AppMap.Instance.me.Controller.transform.position.z + 0.5f) * 1.6070609f;
                if (Vector3.Distance(new Vector3(curPathVo.x, 0f, curPathVo.y), new Vector3(this.Mex, 0f, this.Mey)) <= 5f)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
