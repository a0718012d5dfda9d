/*
 * Drives the locally controlled player character each frame. Render reads keyboard axes and
 * hotkeys, applies trap slowdown, throttles the auto HP/MP check, and keeps a foot arrow pointing
 * at the nearest off-screen must-kill monster, an open barrier or a fixed guide position. Execute
 * handles left-click raycasts (select a player or monster, walk to an NPC, or path to a ground
 * point) and then reports the scaled, truncated position to the server when it changes. Move,
 * MoveForward and Forward extend the base walking steps to reset mounts, follow queued paths,
 * break meditation and start arrival stories. One lazily created arrow object is shared by
 * CheckShowArrow and CheckGuideArrow and is oriented by TweenChange, so whichever runs last in a
 * frame decides where it points.
 */
namespace com.u3d.bases.display.controler
{
    using com.game;
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using com.u3d.bases.consts;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MeControler : PlayerControler
    {
        /// <summary>
        /// Set to true by Render when it runs on an editor, Windows player or Windows web player
        /// platform; it is never set back to false here.
        /// </summary>
        public static bool IsEditor;
        /// <summary>
        /// Shared across instances; true while the horizontal or vertical axis is non-zero.
        /// MoveForward reads it to keep walking past the path target, and Render clears it in
        /// stories and when input is disabled.
        /// </summary>
        public static bool IsPressedMoveButton = false;
        /// <summary>
        /// Vector3.zero means "no guide target"; any other value makes CheckGuideArrow show the
        /// arrow and aim it at this point.
        /// </summary>
        public Vector3 _guidePos = Vector3.zero;
        private Vector3 orgRolePos;
        private GameObject _guideEffectGameObject;
        private GameObject guideArrowGo;
        private GameObject guideArrowText;
        private GameObject guideChild;
        /// <summary>
        /// Normalized input direction; any non-zero value makes Render call MoveByAngle every
        /// frame, whether it came from the axes or from a caller of MoveDirAngle.
        /// </summary>
        private Vector2 _moveDirAngle;
        private const float CHECK_MON_OUTSCREEN_MIN = 0f;
        private const float CHECK_MON_OUTSCREEN_MAX = 1f;
        /// <summary>
        /// Counts CheckShowArrow calls; the monster and barrier scan only runs when it reaches a
        /// multiple of ten, and the GuidePos setter resets it to delay the next scan.
        /// </summary>
        private int _footArrowCheckCount;
        /// <summary>
        /// Nearest off-screen monster from the last scan, kept between scans. Its Controller is
        /// re-checked before use because the monster can be removed in between.
        /// </summary>
        private com.u3d.bases.display.character.MonsterDisplay _outScreenMonster;
        /// <summary>
        /// Distance to _outScreenMonster. Also used as the Lerp fraction denominator when placing
        /// the arrow.
        /// </summary>
        private float _minDistance = float.MaxValue;
        /// <summary>
        /// True when the last scan found a qualifying monster inside the viewport, which hides the
        /// arrow.
        /// </summary>
        private bool _hasMonster;
        /// <summary>
        /// Barrier the arrow leads to when no qualifying monster is found. It is kept across scans
        /// until a monster appears or Clear is called.
        /// </summary>
        private Assets.Scripts.com.game.utils.Tile.MapElementVo _currentGuideBarrier;
        /// <summary>
        /// 0 aims at the midpoint of the barrier's two points; 1 aims at its open point. It
        /// advances once the player comes within 3 units of the midpoint.
        /// </summary>
        private int _currentGuideBarrierPhase;
        private Vector3 _currentGuideBarrierPosition;
        private bool isTween;
        private Vector2 touchPosition;
        private bool isMove;
        private float time;
        private Vector2 _lastTouchUpPosition;
        private bool _isLastTouchUp;
        private float _lastTouchUpTime;
        /// <summary>
        /// Seconds allowed between a quick release and the next press for Roll to treat the press
        /// as a double tap.
        /// </summary>
        private float MAX_DOUBLE_CLICK_TIME = 0.8f;
        /// <summary>
        /// A release counts as a quick click only if it comes less than this many seconds after the
        /// press.
        /// </summary>
        private float MAX_CLICK_TIME = 0.3f;
        /// <summary>
        /// Compared with a squared pixel distance, so 10000 allows taps up to 100 pixels apart.
        /// </summary>
        private float MAX_DOUBLE_CLICK_DISTANCE = 10000f;
        /// <summary>
        /// Earliest time the next position sync may be sent on maps that allow riding.
        /// </summary>
        private float _curSyncTime;
        /// <summary>
        /// Last coordinates sent to the server; a sync is skipped while the newly computed values
        /// equal these.
        /// </summary>
        private ushort sendx;
        private ushort sendy;
        private const float CITY_POSITION_SYNC_INTERVAL = 0.25f;
        /// <summary>
        /// Time of the last "already auto-pathing" message, so DoClickGroundMove shows it at most
        /// once per 0.8 seconds.
        /// </summary>
        private float _lastClickGroundTime;
        /// <summary>
        /// When true, DoClickGroundMove ignores ground clicks entirely.
        /// </summary>
        public bool isMissionProtect;
        /// <summary>
        /// Earliest time Forward may again cancel meditation, giving at most one cancel per 5
        /// seconds of walking.
        /// </summary>
        private float nextStopTime;
        /// <summary>
        /// Set only when this controller starts an arrival story, so PlayHeroArriveStoryCallback
        /// restores state only for stories it started.
        /// </summary>
        private bool _PlayHeroArriveStoryPlaying;
        private const string WALK_SOUND = "1000";
        private uint addMP;
        /// <summary>
        /// Next time CheckAutoEatHpMp may forward its check, spacing the checks one second apart.
        /// </summary>
        private float nextCheckTime;

        public Vector2 MoveDirAngle
        {
            get
            {
                return this._moveDirAngle;
            }
            set
            {
                this._moveDirAngle = value;
            }
        }

        public Vector3 GuidePos
        {
            get
            {
                return this._guidePos;
            }
            set
            {
                // Changing the position resets the scan counter and updates the arrow right away.
                // A nonzero position also refreshes the arrow on every set.
                // Vector3.zero means no guide position and hides the arrow.
                bool changed = this._guidePos != value;
                this._guidePos = value;
                if (changed)
                {
                    // With the counter back at zero, CheckShowArrow waits another ten calls before
                    // it scans monsters again.
                    this._footArrowCheckCount = 0;
                }
                if (changed || (value != Vector3.zero))
                {
                    this.CheckGuideArrow();
                }
            }
        }

        /// <summary>
        /// Destroys the arrow and its HUD label. guideChild is a child of the arrow and is not
        /// destroyed separately.
        /// </summary>
        public void OnDestroy()
        {
            if (this.guideArrowGo != null)
            {
                UnityEngine.Object.Destroy(this.guideArrowGo);
            }
            if (this.guideArrowText != null)
            {
                UnityEngine.Object.Destroy(this.guideArrowText);
            }
        }

        /// <summary>
        /// Per-frame input and HUD step, run after the base render. Story mode, charm and disabled
        /// input end it early; those early returns also skip CheckAutoEatHpMp at the bottom.
        /// </summary>
        protected override void Render()
        {
            base.Render();
            if (MapMode.InStory)
            {
                IsPressedMoveButton = false;
                return;
            }
            if (MeVo.instance.IsCharm())
            {
                return;
            }
            float num;
            float num2;
            // Maps whose type is 1 get neither the monster/barrier arrow nor trap slowdown; SCENE
            // maps, the red tower and the guild promotion map still get the slowdown but not the
            // arrow.
            if (MapParser.Instance.MapVo.type != 1)
            {
                if (((MapParser.Instance.MapVo.type != MapType.SCENE) && !MapParser.Instance.isRedTower) && !MapParser.Instance.IsGuildPromotionMap)
                {
                    this.CheckShowArrow();
                }
                this.CheckReduceSpeed();
            }
            // GuidePos is assigned on every frame, so on the two listed convoy maps
            // CheckGuideArrow re-aims the arrow after CheckShowArrow and overrides it. Elsewhere a
            // zero value hides the arrow only on the frame it changes from non-zero.
            if (Singleton<global::com.game.module.Convoy.ConvoyMode>.Instance.IsConvoying)
            {
                if (MapParser.Instance.MapId == 0x2710)
                {
                    this.GuidePos = new Vector3(86.4933f, 0f, 29.245935f);
                }
                else if (MapParser.Instance.MapId == 0x2714)
                {
                    this.GuidePos = new Vector3(88.982315f, 0f, 37.957493f);
                }
            }
            else
            {
                this.GuidePos = Vector3.zero;
            }
            // While chat is open, Up recalls the last sent message; otherwise Up and Down go to
            // the chat model as update events.
            if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.IsOpened)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Singleton<Com.Game.Module.Chat.ChatView>.Instance.SetLastSendMsg();
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Singleton<Com.Game.Module.Chat.ChatMode>.Instance.DataUpdate(Singleton<Com.Game.Module.Chat.ChatMode>.Instance.UPDATE_UPARROW);
                }
                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    Singleton<Com.Game.Module.Chat.ChatMode>.Instance.DataUpdate(Singleton<Com.Game.Module.Chat.ChatMode>.Instance.UPDATE_DOWNARROW);
                }
                if (MapMode.DisableInput)
                {
                    IsPressedMoveButton = false;
                    return;
                }
                else
                {
                    // Keyboard hotkeys on desktop and editor platforms: J queues a basic attack
                    // and K, U, I, O and Space request skills 4 to 8. Each one first turns off AI
                    // control. Without an AiController, Render returns here and skips movement.
                    if (((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor)) || ((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WindowsWebPlayer)))
                    {
                        IsEditor = true;
                        if (base.AiController == null)
                        {
                            return;
                        }
                        if (Input.GetKeyDown(KeyCode.J))
                        {
                            base.AiController.SetAi(false);
                            com.game.module.fight.vo.ActionVo actionData = new com.game.module.fight.vo.ActionVo {
                                ActionType = "attack"
                            };
                            base.AttackController.AddAttackList(actionData, false);
                        }
                        if (Input.GetKeyDown(KeyCode.K))
                        {
                            base.AiController.SetAi(false);
                            base.SkillController.RequestUseSkill(4);
                        }
                        if (Input.GetKeyDown(KeyCode.U))
                        {
                            base.AiController.SetAi(false);
                            base.SkillController.RequestUseSkill(5);
                        }
                        if (Input.GetKeyDown(KeyCode.I))
                        {
                            base.AiController.SetAi(false);
                            base.SkillController.RequestUseSkill(6);
                        }
                        if (Input.GetKeyDown(KeyCode.O))
                        {
                            base.AiController.SetAi(false);
                            base.SkillController.RequestUseSkill(7);
                        }
                        if (Input.GetKeyDown(KeyCode.Space))
                        {
                            base.AiController.SetAi(false);
                            base.SkillController.RequestUseSkill(8);
                        }
                    }
                    num = Input.GetAxis("Horizontal");
                    num2 = Input.GetAxis("Vertical");
                    // Equivalent to both axes being exactly 0. The walk is stopped only on the
                    // frame the axes return to rest, not on every idle frame.
                    if (((num <= 0f) && (num2 <= 0f)) && ((num >= 0f) && (num2 >= 0f)))
                    {
                        if (IsPressedMoveButton)
                        {
                            this.MoveDirAngle = Vector2.zero;
                            base.StopWalk(true);
                        }
                        IsPressedMoveButton = false;
                    }
                    else
                    {
                        // Any axis input takes over from AI. The direction is normalized, so (1,
                        // 1) becomes about (0.707, 0.707).
                        base.AiController.SetAi(false);
                        this.MoveDirAngle = new Vector2(num, num2).normalized;
                        IsPressedMoveButton = true;
                    }
                    // RoleMode.AllowControlSelf can block self-movement even while a direction is
                    // held.
                    if ((this.MoveDirAngle != Vector2.zero) && Com.Game.Module.Role.RoleMode.AllowControlSelf)
                    {
                        this.MoveByAngle(Directions.GetAngleByVector2(this.MoveDirAngle), false);
                    }
                }
            }
            this.CheckAutoEatHpMp();
        }

        /// <summary>
        /// The first trap that reports slowing the player plays the hit effect and returns, leaving
        /// MoveSpeedRadio as it is. If no trap reports slowing, the ratio goes back to 1.
        /// </summary>
        private void CheckReduceSpeed()
        {
            foreach (com.u3d.bases.display.character.TrapDisplay display in AppMap.Instance.trapList)
            {
                if ((display.trapController != null) && display.trapController.CheckAndReduceSpeed())
                {
                    base.Me.StartShowModelBeAttackedEffect();
                    return;
                }
            }
            base.MoveSpeedRadio = 1f;
        }

        /// <summary>
        /// Phase 0 returns the midpoint of the barrier's two points on the ground plane, for
        /// example (0, 10) and (4, 14) give (2, 0, 12). Any other phase returns the open point.
        /// </summary>
        private Vector3 GetCurrentGuideBarrierPhasePosition()
        {
            if (this._currentGuideBarrierPhase == 0)
            {
                return new Vector3((this._currentGuideBarrier.barrierPt1X + this._currentGuideBarrier.barrierPt2X) / 2f, 0f, (this._currentGuideBarrier.barrierPt1Z + this._currentGuideBarrier.barrierPt2Z) / 2f);
            }
            return new Vector3(this._currentGuideBarrier.openPtX, 0f, this._currentGuideBarrier.openPtZ);
        }

        /// <summary>
        /// Runs every frame, but rescans monsters only on every tenth call. Between scans the
        /// stored result still drives the arrow each frame, so the arrow tracks the moving player.
        /// </summary>
        private void CheckShowArrow()
        {
            if (Camera.main != null)
            {
                this._footArrowCheckCount++;
                if ((this._footArrowCheckCount % 10) == 0)
                {
                    this._hasMonster = false;
                    this._outScreenMonster = null;
                    this._minDistance = float.MaxValue;
                    IList<com.u3d.bases.display.character.MonsterDisplay> monsterList = AppMap.Instance.monsterList;
                    foreach (com.u3d.bases.display.character.MonsterDisplay display in monsterList)
                    {
                        // Only visible, living must-kill monsters that are not the player's own
                        // guild monster count.
                        if ((display.Controller != null) && !display.isTransparent)
                        {
                            if (display.GetMeVoByType<BaseRoleVo>().CurHp == 0L)
                            {
                                continue;
                            }
                            if (!display.MonsterVo.must_kill)
                            {
                                continue;
                            }
                            if (display.Monster.isMyGuildMonster(MeVo.instance))
                            {
                                continue;
                            }
                            Vector3 vector = Camera.main.WorldToViewportPoint(display.Controller.transform.position);
                            // Viewport coordinates outside 0..1 on x or y mean the monster is off
                            // screen. The first on-screen monster ends the scan, because the arrow
                            // is then hidden.
                            if (((vector.x < 0f) || (vector.x > 1f)) || ((vector.y < 0f) || (vector.y > 1f)))
                            {
                                float num = Vector3.Distance(base.transform.position, display.Controller.transform.position);
                                if (num < this._minDistance)
                                {
                                    this._minDistance = num;
                                    this._outScreenMonster = display;
                                }
                            }
                            else
                            {
                                this._hasMonster = true;
                                break;
                            }
                        }
                    }
                    this._footArrowCheckCount = 0;
                    // A barrier is fetched only when no monster qualifies, none is already held,
                    // and monWave is non-zero. A held barrier keeps its phase across scans.
                    if (!this._hasMonster && ((this._outScreenMonster == null) || (this._outScreenMonster.Controller == null)))
                    {
                        if ((this._currentGuideBarrier == null) && (MeVo.instance.monWave != 0))
                        {
                            this._currentGuideBarrier = MapParser.Instance.GetCurrentOpenBarrier();
                            this._currentGuideBarrierPhase = 0;
                            if (this._currentGuideBarrier != null)
                            {
                                this._currentGuideBarrierPosition = this.GetCurrentGuideBarrierPhasePosition();
                            }
                        }
                    }
                    else
                    {
                        this._currentGuideBarrier = null;
                        this._currentGuideBarrierPhase = 0;
                    }
                }
                // Off-screen monster branch: the arrow and its "GO" HUD label are created on first
                // use and re-activated if hidden.
                if (((this._outScreenMonster != null) && (this._outScreenMonster.Controller != null)) && !this._hasMonster)
                {
                    this.isTween = false;
                    if (this.guideArrowGo == null)
                    {
                        this.guideArrowGo = UnityEngine.Object.Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                        this.guideArrowText = HudView.Instance.AddItem("GO", this.guideArrowGo.transform, HudView.Type.Text, 0xf, new Vector3(0f, -2f, 0f));
                        this.guideChild = this.guideArrowGo.transform.GetChild(0).gameObject;
                    }
                    else if (!this.guideArrowGo.activeSelf)
                    {
                        this.isTween = false;
                        this.guideArrowText.SetActive(true);
                        this.guideArrowGo.SetActive(true);
                    }
                    // Vector3.Lerp clamps its fraction, so at 10 units away the fraction is 0.25
                    // (a point 2.5 units along), and under 2.5 units the point is the monster
                    // itself.
                    Vector3 position = Vector3.Lerp(base.transform.position, this._outScreenMonster.Controller.transform.position, 2.5f / this._minDistance);
                    this.TweenChange(position, this._outScreenMonster.Controller.transform.position);
                }
                else if ((this._currentGuideBarrier != null) && (((this._outScreenMonster == null) || (this._outScreenMonster.Controller == null)) && !this._hasMonster))
                {
                    if (this.guideArrowGo == null)
                    {
                        this.guideArrowGo = UnityEngine.Object.Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                        this.guideChild = this.guideArrowGo.transform.GetChild(0).gameObject;
                        this.guideArrowText = HudView.Instance.AddItem("GO", this.guideArrowGo.transform, HudView.Type.Text, 0xf, new Vector3(0f, -2f, 0f));
                    }
                    else if (!this.guideArrowGo.activeSelf)
                    {
                        this.guideArrowGo.SetActive(true);
                        this.guideArrowText.SetActive(true);
                        this.isTween = false;
                    }
                    float distance = Vector3.Distance(this._currentGuideBarrierPosition, base.transform.position);
                    // Once within 3 units of the barrier midpoint, the target moves to the open
                    // point and the distance is recomputed for the new target.
                    if ((this._currentGuideBarrierPhase == 0) && (distance < 3f))
                    {
                        this._currentGuideBarrierPhase = 1;
                        this._currentGuideBarrierPosition = this.GetCurrentGuideBarrierPhasePosition();
                        distance = Vector3.Distance(this._currentGuideBarrierPosition, base.transform.position);
                    }
                    this.TweenChange(Vector3.Lerp(base.transform.position, this._currentGuideBarrierPosition, 2.5f / distance), this._currentGuideBarrierPosition);
                }
                else if (this.guideArrowGo)
                {
                    this.guideArrowGo.SetActive(false);
                    this.guideArrowText.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Places the arrow 2 units from the player toward forward at height 1 (at forward itself
        /// if closer) and rotates its child to point at forward on screen.
        /// </summary>
        private void TweenChange(Vector3 position, Vector3 forward)
        {
            Vector3 mePosition = AppMap.Instance.me.GoBase.transform.position;
            mePosition.y = 1f;
            Vector3 vector3 = forward;
            vector3.y = 1f;
            float num = Vector3.Distance(mePosition, vector3);
            this.guideArrowGo.transform.position = Vector3.Lerp(mePosition, vector3, 2f / num);
            mePosition = com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(mePosition);
            vector3 = com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(vector3);
            Vector3 b = vector3 - mePosition;
            // Cross(up, b).z equals -b.x, so it is positive when the target is left of the player
            // on screen. Vector2.Angle alone cannot tell left from right.
            float num2 = Vector3.Cross(Vector3.up, b).z;
            float z = 0f;
            // The result is a counterclockwise angle from screen-up: b = (-1, 0) gives 90 and b =
            // (1, 0) gives 360 - 90 = 270.
            if (num2 > 0f)
            {
                z = Vector2.Angle(Vector2.up, b);
            }
            else
            {
                z = 360f - Vector2.Angle(Vector2.up, b);
            }
            // The root copies the main camera's rotation so the arrow lies in the screen plane.
            // Only the child's local z carries the direction, offset by 55 degrees.
            this.guideArrowGo.transform.eulerAngles = com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.MyCamera.MainCamera.transform.eulerAngles;
            Vector3 localEulerAngles = this.guideChild.transform.localEulerAngles;
            localEulerAngles.z = z + 55f;
            this.guideChild.transform.localEulerAngles = localEulerAngles;
        }

        /// <summary>
        /// Shows and aims the shared arrow at _guidePos when it is non-zero. Otherwise it hides an
        /// active arrow.
        /// </summary>
        private void CheckGuideArrow()
        {
            if (this._guidePos != Vector3.zero)
            {
                if (this.guideArrowGo == null)
                {
                    this.guideArrowGo = UnityEngine.Object.Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                    this.guideChild = this.guideArrowGo.transform.GetChild(0).gameObject;
                    this.guideArrowText = HudView.Instance.AddItem("GO", this.guideArrowGo.transform, HudView.Type.Text, 0xf, new Vector3(0f, -2f, 0f));
                }
                else if (!this.guideArrowGo.activeSelf)
                {
                    this.guideArrowGo.SetActive(true);
                    this.guideArrowText.SetActive(true);
                }
                this.TweenChange(base.transform.position, this._guidePos);
            }
            else if ((this.guideArrowGo != null) && this.guideArrowGo.activeSelf)
            {
                this.guideArrowGo.SetActive(false);
                this.guideArrowText.SetActive(false);
            }
        }

        /// <summary>
        /// Touch and mouse dodge input, which requests skill 8. It fires on a double tap within 0.8
        /// s and 100 px, aimed from the player's screen position toward the tap, or on a drag
        /// longer than about 141 px (squared 20000) within 0.2 s of the press, aimed along the
        /// drag.
        /// </summary>
        private void Roll()
        {
            if (((!MapMode.InStory && !MapMode.DisableInput) && !UICamera.isOverUI) && !base.GetMeVo().IsNoMove())
            {
                float sqrMagnitude;
                if (Input.GetMouseButtonDown(0))
                {
                    this.isMove = true;
                    this.touchPosition = Input.mousePosition;
                    this.time = Time.time;
                    // A double tap needs a previous quick release. A stale or distant one is
                    // discarded and this press starts a fresh sequence.
                    if (this._isLastTouchUp)
                    {
                        if ((Time.time - this._lastTouchUpTime) > this.MAX_DOUBLE_CLICK_TIME)
                        {
                            this._isLastTouchUp = false;
                            return;
                        }
                        sqrMagnitude = (this.touchPosition - this._lastTouchUpPosition).sqrMagnitude;
                        if (sqrMagnitude >= this.MAX_DOUBLE_CLICK_DISTANCE)
                        {
                            this._isLastTouchUp = false;
                            return;
                        }
                        this.isMove = false;
                        Vector2 vector = com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(base.gameObject.transform.position);
                        Vector2 vector2 = this.touchPosition - vector;
                        base.SkillController.moveAngle = Directions.GetAngleByVector2(vector2);
                        base.SkillController.RequestUseSkill(8);
                        return;
                    }
                }
                else if (this.isMove && Input.GetMouseButton(0))
                {
                    Vector2 vector3 = ((Vector2) Input.mousePosition) - this.touchPosition;
                    sqrMagnitude = vector3.sqrMagnitude;
                    if ((sqrMagnitude > 20000f) && ((Time.time - this.time) < 0.2f))
                    {
                        this.isMove = false;
                        base.SkillController.moveAngle = Directions.GetAngleByVector2(vector3);
                        base.SkillController.RequestUseSkill(8);
                        return;
                    }
                }
                // Records a release as a quick click for the next press's double-tap test only if
                // it came within MAX_CLICK_TIME of the press.
                if (Input.GetMouseButtonUp(0) && ((Time.time - this.time) < this.MAX_CLICK_TIME))
                {
                    this._lastTouchUpPosition = Input.mousePosition;
                    this._isLastTouchUp = true;
                    this._lastTouchUpTime = Time.time;
                }
            }
        }

        /// <summary>
        /// Click handling runs before the base step. Position sync then follows.
        /// </summary>
        protected override void Execute()
        {
            this.MouseClick();
            this.CheckHit();
            if (this != null)
            {
                base.Execute();
                if (MapParser.Instance.NeedSyn)
                {
                    com.game.data.SysMapVo mapVo = MapParser.Instance.MapVo;
                    // Throttled to once per 0.25 s only on maps that allow riding. On other maps,
                    // or with no map data, the position is checked every frame.
                    if (((mapVo == null) || !mapVo.can_ride) || (Time.time >= this._curSyncTime))
                    {
                        this._curSyncTime = Time.time + 0.25f;
                        Vector3 vector = base.transform.position;
                        // World x and z are scaled by the same factor used for tiles and stories,
                        // then truncated, so x = 10 gives 16.07 and sends 16.
                        ushort num = (ushort) (vector.x * 1.6070609f);
                        vector = base.transform.position;
                        ushort num2 = (ushort) (vector.z * 1.6070609f);
                        if ((this.sendx != num) || (this.sendy != num2))
                        {
                            com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.SendRolePoint(num, num2);
                            this.sendx = num;
                            this.sendy = num2;
                        }
                    }
                }
            }
        }

        private void MouseClick()
        {
            // Acts only on a left-button release that is not over UI and when
            // ClickEventHandler.monseClickEnable() returns false.
            if (!UICamera.isOverUI && (!ClickEventHandler.monseClickEnable() && Input.GetMouseButtonUp(0)))
            {
                if (MapMode.InStory)
                {
                    return;
                }
                RaycastHit hit;
                if (object.ReferenceEquals(Camera.main, null))
                {
                    return;
                }
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject gameObject = hit.transform.gameObject;
                    // Only hit objects with an underscore in their name are looked up as displays.
                    // Clicking yourself does nothing; players and monsters go to
                    // ClickEventHandler; NPCs are auto-pathed to; anything else walks to the
                    // clicked ground.
                    if (gameObject.name.IndexOf("_", StringComparison.Ordinal) != -1)
                    {
                        BaseDisplay display2 = AppMap.Instance.GetDisplay(gameObject.name);
                        if (display2 == null)
                        {
                            this.DoClickGroundMove();
                            return;
                        }
                        if (!(display2 is com.u3d.bases.display.character.MeDisplay))
                        {
                            if ((display2 is com.u3d.bases.display.character.PlayerDisplay) || (display2 is com.u3d.bases.display.character.MonsterDisplay))
                            {
                                ClickEventHandler.Call(display2);
                                return;
                            }
                            if (display2 is com.u3d.bases.display.character.NpcDisplay)
                            {
                                com.game.autoroad.AutoRoad.intance.moveTo(display2);
                            }
                            else
                            {
                                this.DoClickGroundMove();
                            }
                        }
                    }
                    else
                    {
                        // A plain scene object clears the saved clicker before moving.
                        ClickEventHandler.SaveClicker(null);
                        this.DoClickGroundMove();
                    }
                }
                else
                {
                    // A click that hits nothing closes the role menu and still tries a ground
                    // move.
                    Singleton<com.game.module.main.MainView>.Instance.CloseRoleMenu();
                    this.DoClickGroundMove();
                }
            }
        }

        /// <summary>
        /// Turns a ground click into a path request. Before moving it cancels online hooking,
        /// closes the guide view, resets the bottom-right and welfare panels, and leaves quiz
        /// follow. Marry cruise and team follow suppress the move itself.
        /// </summary>
        private void DoClickGroundMove()
        {
            if (!this.isMissionProtect)
            {
                if (!Singleton<MapMode>.Instance.IsChangingScene && !MapMode.DisableInput)
                {
                    if (MeVo.instance.isOnlineHook())
                    {
                        Singleton<Com.Game.Module.Role.RoleMode>.Instance.UpdateOnLineHookState(0);
                        base.ACTControler.SetImmediately("idel");
                    }
                    if (Singleton<com.game.module.Guide.GuideView>.Instance.IsOpened)
                    {
                        Singleton<com.game.module.Guide.GuideView>.Instance.CloseView();
                    }
                    if (!Singleton<com.game.module.main.MainBottomRightView>.Instance.IsHideIcon)
                    {
                        Singleton<com.game.module.main.MainBottomRightView>.Instance.reset();
                    }
                    Singleton<com.game.module.main.MainTopRightView>.Instance.resetWelfare();
                    if (!MeVo.instance.IsMarryCruise)
                    {
                        if (MeVo.instance.CheckTeamFollowState(true))
                        {
                            return;
                        }
                        else
                        {
                            if (Singleton<com.game.module.Quiz.QuizMode>.Instance.followState == 1)
                            {
                                Singleton<com.game.module.Quiz.QuizControl>.Instance.Send_46_5(0);
                            }
                            // Without FarLayer1 no move is made. The click is converted to a
                            // ground point through SubCurMapView.CalPlaneLineIntersectPoint using
                            // FarLayer1's forward, and only its x and z are used.
                            if (MapParser.Instance.FarLayer1)
                            {
                                Vector3 planePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                                planePoint = Singleton<Assets.Scripts.com.game.module.Map.SubCurMapView>.Instance.CalPlaneLineIntersectPoint(Vector3.up, Vector3.zero, MapParser.Instance.FarLayer1.forward, planePoint);
                                int x = (int) (planePoint.x * 1.6070609f);
                                int y = (int) (planePoint.z * 1.6070609f);
                                // The walkable check uses tile coordinates scaled by the same
                                // factor as the server sync.
                                if (MapParser.Instance.isCanMoveByTile(x, y))
                                {
                                    // In half-auto or manual mode, the click switches the AI to
                                    // manual, stamps the manual time and paths immediately.
                                    if (Singleton<com.game.module.battle.BattleMode>.Instance.IsHalfAutoSystem || ((AppMap.Instance.me.Controller.AiController != null) && (AppMap.Instance.me.Controller.AiController as com.u3d.bases.controller.MeAiController).IsShouDong))
                                    {
                                        com.u3d.bases.controller.MeAiController aiController = AppMap.Instance.me.Controller.AiController as com.u3d.bases.controller.MeAiController;
                                        aiController.SetHalfAi(false);
                                        aiController.IsShouDong = true;
                                        aiController.shoudongtime = Time.time;
                                        com.game.autoroad.AutoRoad.intance.moveTo(com.game.vo.MeVo.instance.Controller, new Vector3(planePoint.x, 0f, planePoint.z), 0, null, false);
                                        com.game.autoroad.AutoRoad.intance.isRoading = false;
                                    }
                                    else if (com.game.autoroad.AutoRoad.intance.isRoading && ((Time.time - this._lastClickGroundTime) > 0.8f))
                                    {
                                        MessageManager.Show(LanguageManager.GetWord("MeControler_100"), MessageManager.ShowType.NORMAL);
                                        this._lastClickGroundTime = Time.time;
                                    }
                                    else
                                    {
                                        com.game.autoroad.AutoRoad.intance.moveTo(com.game.vo.MeVo.instance.Controller, new Vector3(planePoint.x, 0f, planePoint.z), 0, null, false);
                                        com.game.autoroad.AutoRoad.intance.isRoading = false;
                                        if (Singleton<com.game.module.battle.BattleMode>.Instance.IsHalfAutoSystem)
                                        {
                                            (AppMap.Instance.me.Controller.AiController as com.u3d.bases.controller.MeAiController).SetHalfAi(false);
                                        }
                                    }
                                }
                            }
                            // Closes the guide view here only when the guide is not forced.
                            if (Singleton<com.game.module.Guide.GuideView>.Instance.IsOpened && !com.game.module.Guide.GuideScriptManager.Instance.Isforce)
                            {
                                Singleton<com.game.module.Guide.GuideView>.Instance.CloseView();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns effect "20002" at pos with the player's height and z forced to 0.
        /// </summary>
        private void showCursor(Vector3 pos)
        {
            Vector3 position = pos;
            Vector3 vector2 = base.transform.position;
            position.y = vector2.y;
            position.z = 0f;
            com.game.module.effect.EffectMgr.Instance.CreateMainEffect("20002", position, false, null, true, 0f, 0f, null, false, true);
        }

        /// <summary>
        /// When ClickEventHandler reports a pending hit, walking stops before the handler is
        /// called.
        /// </summary>
        private void CheckHit()
        {
            if (ClickEventHandler.IsHit())
            {
                base.StopWalk(true);
                ClickEventHandler.Call();
            }
        }

        /// <summary>
        /// Sets the walk target half a unit short of (x, y) on each axis, toward the player;
        /// Target.y holds world z. With the player at x = 0 and a click at x = 5, Target.x becomes
        /// 4.5. An axis equal to the player's is left unchanged.
        /// </summary>
        private void ClickPoint(float x, float y)
        {
            Vector3 position = base.transform.position;
            if (x > position.x)
            {
                base.Target.x = x - 0.5f;
            }
            else if (x < position.x)
            {
                base.Target.x = x + 0.5f;
            }
            if (y > position.z)
            {
                base.Target.y = y - 0.5f;
            }
            else if (y < position.z)
            {
                base.Target.y = y + 0.5f;
            }
        }

        /// <summary>
        /// Walking in action state 0 or 1 outside a scene change calls MountReset. Any other case
        /// calls MountResetTime. The base Move then runs.
        /// </summary>
        protected override void Move()
        {
            if ((base.IsWalking && (base.ACTControler != null)) && (((base.ACTControler.State == 0) || (base.ACTControler.State == 1)) && !Singleton<MapMode>.Instance.IsChangingScene))
            {
                Singleton<MountMode>.Instance.MountReset();
            }
            else
            {
                Singleton<MountMode>.Instance.MountResetTime();
            }
            base.Move();
        }

        protected override void MoveForward()
        {
            Vector3 position = base.transform.position;
            // The target counts as reached within 0.01 units on both x and z. Target.y is compared
            // with world z.
            if ((Math.Abs(position.x - base.Target.x) < 0.01f) && (Math.Abs(base.transform.position.z - base.Target.y) < 0.01f))
            {
                // With no joystick or move button held, or during a story, the walk continues to
                // the next path point or stops when MoveFromPath returns false. Held input keeps
                // stepping forward past the target.
                if (!(NGUIJoystick.IsPressed || IsPressedMoveButton) || MapMode.InStory)
                {
                    if (!base.MoveFromPath(this))
                    {
                        base.StopWalk(true);
                    }
                    return;
                }
            }
            this.Forward();
        }

        /// <summary>
        /// Each step resets the AI sleep timer and may cancel meditation, at most once per 5 s, by
        /// closing the view if it is open or otherwise asking to stop. It then checks for an
        /// arrival story.
        /// </summary>
        protected override void Forward()
        {
            base.Forward();
            com.u3d.bases.controller.MeAiController.ResetSleepTime();
            if (com.game.module.test.Singleton<com.game.module.Meditation.MeditationMode>.Instance.IsOnMeditation && (Time.time > this.nextStopTime))
            {
                this.nextStopTime = Time.time + 5f;
                if (com.game.module.test.Singleton<com.game.module.Meditation.MeditationView>.Instance.IsOpened)
                {
                    com.game.module.test.Singleton<com.game.module.Meditation.MeditationView>.Instance.CloseView();
                }
                else
                {
                    com.game.module.test.Singleton<com.game.module.Meditation.MeditationControl>.Instance.CallStopMeditation();
                }
            }
            this.PlayHeroArriveStory();
        }

        private void PlayHeroArriveStory()
        {
            // The story lookup gets the player position in the same scaled coordinates as the
            // server sync. When a story starts, story mode is entered and monster AI is disabled
            // until the callback.
            if (com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.CanPlayCopyStory(MapParser.Instance.MapId))
            {
                Vector3 position = base.transform.position;
                Vector2 vector = new Vector2(position.x * 1.6070609f, position.z * 1.6070609f);
                if (Singleton<Com.Game.Module.Story.StoryControl>.Instance.PlayHeroArriveStory(MapParser.Instance.MapResouceId, vector, new Com.Game.Module.Story.ClosedCallback(this.PlayHeroArriveStoryCallback)))
                {
                    this._PlayHeroArriveStoryPlaying = true;
                    MapMode.InStory = true;
                    com.game.module.map.MonsterMgr.CanSetAi = false;
                }
            }
        }

        /// <summary>
        /// Restores state only if this controller started the story. It reopens the main view and
        /// re-enables monster AI.
        /// </summary>
        private void PlayHeroArriveStoryCallback()
        {
            if (this._PlayHeroArriveStoryPlaying)
            {
                this._PlayHeroArriveStoryPlaying = false;
                MapMode.InStory = false;
                Singleton<com.game.module.main.MainView>.Instance.OpenView();
                com.game.module.map.MonsterMgr.CanSetAi = true;
            }
        }

        /// <summary>
        /// No body, so this controller adds no per-frame logic here and does not call the base
        /// Logic.
        /// </summary>
        protected override void Logic()
        {
        }

        /// <summary>
        /// Drops the guided barrier; the next CheckShowArrow scan may pick up the current open
        /// barrier again.
        /// </summary>
        internal void Clear()
        {
            this._currentGuideBarrier = null;
        }

        /// <summary>
        /// Forwards to SkillMode at most once per second; Render calls it each frame that it does
        /// not return early.
        /// </summary>
        private void CheckAutoEatHpMp()
        {
            if (Time.time > this.nextCheckTime)
            {
                this.nextCheckTime = Time.time + 1f;
                Singleton<Com.Game.Module.Role.SkillMode>.Instance.CheckAutoEatHpMp();
            }
        }
    }
}
