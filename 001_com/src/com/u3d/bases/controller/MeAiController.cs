/*
 * Controls the player's own character on top of the base AI controller. Each frame, unless the
 * collect view is showing, Update runs the manual-to-half-AI timeout, the idle checks (online
 * hook, walking to a monster spot, toggling half AI), the rules for maps 60020 and 60010 and the
 * automatic task search. Once a second it refreshes the nearest monster's health bar, name and
 * foot effect, then hands over to the base update. The static idletime and idleOnLineHookTime are
 * shared by several checks, so a reset in one delays the others. Init must run first to start
 * those clocks and load the monster position table.
 */
using Com.Game.Module.Arena;
using Com.Game.Module.Boss;
using Com.Game.Module.LevelingPlace;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Meditation;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class MeAiController : JianShiAiController
    {
        private float _autoMoveTime;

        private float _roleHeiht;

        private float autoTime;

        /// <summary>
        /// Seconds without movement, action or open view before IsIdleAddTime acts.
        /// </summary>
        private float idletimeall = 300f;

        /// <summary>
        /// Time.time stamp of the last reset of the online hook idle clock; static, so
        /// AutomaticProtection and OnLineHook1 share it.
        /// </summary>
        public static float idleOnLineHookTime;

        /// <summary>
        /// Seconds of idling in a qualifying wild map before online hook starts.
        /// </summary>
        private float idleOnLineHook = 30f;

        public bool isidle;

        /// <summary>
        /// Monster position table loaded in Init; IsIdleAddTime expects it sorted by ascending
        /// mon_lvl.
        /// </summary>
        private List<SysMonsterPosVo> GuajiPos;

        public bool IsShouDong;

        /// <summary>
        /// Time.time stamp read by IsShouDongTime; half AI turns back on shoudongtimeall seconds
        /// after it while IsShouDong is set.
        /// </summary>
        public float shoudongtime;

        public float shoudongtimeall = 5f;

        private const float HALFAI_MOVE_DELAY = 0.6f;

        /// <summary>
        /// Last time a move button or the joystick was seen pressed, for CheckCanHalfAi.
        /// </summary>
        private float _lastPressedTime;

        private const float HALFAI_ROLL_DELAY = 1.3f;

        /// <summary>
        /// Set by DoRollRecord; half AI is held off for 1.3 s after it.
        /// </summary>
        private float _lastRollTime;

        /// <summary>
        /// Time.time of the last ShowTargetInfo call, which limits it to once per second.
        /// </summary>
        private float time;

        public MonsterDisplay TargetDisplay;

        private const int levelingPlaceIdleTime = 180;

        /// <summary>
        /// Idle seconds summed with deltaTime, only on map 60010.
        /// </summary>
        private float timer = 0f;

        private const byte AUTO_TIME = 5;

        private uint lasthp = 0u;

        private uint lastmp = 0u;

        private Dictionary<ulong, uint> petHpDic = new Dictionary<ulong, uint>();

        /// <summary>
        /// Next Time.time at which UpdateOther may compare MP again.
        /// </summary>
        private float updateTime = 0f;

        /// <summary>
        /// Next Time.time at which monster damage may be sent again.
        /// </summary>
        private float sendMonHurtTime = 0f;

        /// <summary>
        /// Static Time.time stamp of the last activity, written by IsIdleAddTime and
        /// AutomaticProtection alike.
        /// </summary>
        public static float idletime = 0;

        /// <summary>
        /// Static stamp of the last meditation check; ResetSleepTime moves it to now.
        /// </summary>
        private static float sleepTime = 0f;

        public override void SetAi(bool value)
        {
            base.SetAi(value);
            // Mirrors the full AI flag into BattleMode so other code can read the current mode.
            Singleton<BattleMode>.Instance.IsAutoSystem = value;
        }

        /// <summary>
        /// When updateValue is false, BattleMode's flag is left as it was and only the half AI
        /// status display is hidden. Unlike SetHalfAi, IsShouDong is not cleared.
        /// </summary>
        public void SetHalfAi2(bool value, bool updateValue = true)
        {
            base.SetHalfAi(value);
            if (updateValue)
            {
                Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
            }
            else
            {
                Singleton<BattleView>.Instance.HideHalfAiStatus();
            }
        }

        public override void SetHalfAi(bool value)
        {
            base.SetHalfAi(value);
            // Clearing IsShouDong stops IsShouDongTime from switching half AI on again. Any
            // explicit change of half AI therefore ends the manual countdown.
            IsShouDong = false;
            Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
        }

        public void DoRollRecord()
        {
            _lastRollTime = Time.time;
        }

        protected override void Update()
        {
            // While the collect view is showing, none of the checks run and base.Update is skipped
            // as well.
            if (Singleton<CollectView>.Instance.IsShow)
            {
                return;
            }
            // Order matters. IsIdleAddTime may reset the shared idletime before
            // AutomaticProtection reads it in the same frame.
            IsShouDongTime();
            IsIdleAddTime();
            AutomaticProtection();
            CheckAutoTask();
            if (Time.time - time >= 1f)
            {
                time = Time.time;
                ShowTargetInfo();
            }
            base.Update();
        }

        private void ShowTargetInfo()
        {
            // Throttled by the caller to once a second. UI objects are only built when the nearest
            // living monster changes.
            ActionDisplay actionDisplay = FindNearestEnemyInMapRange();
            if (actionDisplay != null)
            {
                MonsterDisplay monsterDisplay = actionDisplay as MonsterDisplay;
                // Non-monster enemies leave the current target alone. When a new monster is
                // picked, the old target's name is hidden before its replacement is built.
                if (monsterDisplay != TargetDisplay && monsterDisplay != null)
                {
                    if (TargetDisplay != null)
                    {
                        TargetDisplay.HideMonsterNickName();
                    }
                    TargetDisplay = monsterDisplay;
                    // Two separate pivots are used: one carries the health bar, and the other is
                    // parented to GoCloth so the name follows the model.
                    GameObject gameObject = Singleton<MonsterMgr>.Instance.CreatePivot(actionDisplay);
                    GameObject gameObject2 = HudView.Instance.AddItem("health", gameObject.transform, HudView.Type.Monster, 18, default(Vector3));
                    TargetDisplay.InitHealthView(gameObject2);
                    ActionControler actionControler = TargetDisplay.Controller as ActionControler;
                    actionControler.GoHealth = gameObject2;
                    GameObject gameObject3 = Singleton<MonsterMgr>.Instance.CreatePivot(actionDisplay);
                    gameObject3.transform.SetParent(monsterDisplay.GoCloth.transform);
                    GameObject gameObject4 = HudView.Instance.AddItem("monsterNickName", gameObject3.transform, HudView.Type.Monster, 18, default(Vector3));
                    TargetDisplay.InitMonsterNickName(gameObject4);
                    actionControler.GoHeadInfo = gameObject4;
                    ShowBossFootEffect(TargetDisplay);
                }
            }
            else if (TargetDisplay != null)
            {
                TargetDisplay.HideMonsterNickName();
            }
        }

        private void ShowBossFootEffect(MonsterDisplay monster)
        {
            float scale = 0.6f;
            string footID = "20008";
            // The effect is only loaded when GoBase has no child called FootEffect. AddFootEffect
            // gives the new object that name, so later calls for the same monster skip the load.
            Transform transform = monster.GetMeByType<ActionDisplay>().GoBase.transform.Find("FootEffect");
            if (footID != null && !transform)
            {
                // The load is asynchronous, so the monster may lose its info before the callback.
                // AddFootEffect checks for this.
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(footID), delegate(GameObject obj)
                {
                    if (obj != null)
                    {
                        AddFootEffect(monster, UnityEngine.Object.Instantiate(obj), scale, UrlUtils.GetMainEffectUrl(footID));
                    }
                }, null, true, true, false);
            }
        }

        private void AddFootEffect(MonsterDisplay monster, GameObject FootEffect, float scale, string url)
        {
            if (FootEffect != null)
            {
                // A monster without havInfo by the time the asset arrives gets no effect, and the
                // instantiated copy is destroyed.
                if (!monster.havInfo)
                {
                    UnityEngine.Object.Destroy(FootEffect);
                    return;
                }
                CommonEffectControler.DoGameObject(FootEffect, url);
                monster.effect = FootEffect;
                NGUITools.FindInChild<ParticleSystem>(FootEffect, "effect/fzw").startSize = 2f;
                FootEffect.name = "FootEffect";
                FootEffect.transform.transform.localScale = new Vector3(scale, scale, scale);
                // Position is set before parenting, so the effect sits at GoBase's spot. Local
                // rotation is then reset to face the same way as GoBase.
                FootEffect.transform.position = monster.GetMeByType<ActionDisplay>().GoBase.transform.position;
                FootEffect.transform.parent = monster.GetMeByType<ActionDisplay>().GoBase.transform;
                FootEffect.transform.localEulerAngles = Vector3.zero;
                FootEffect.SetActive(true);
            }
        }

        private ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay result = null;
            // The limit is a squared distance: 100 means within 10 units. An enemy at offset (6,
            // 0, 8) has sqrMagnitude 100 and is not picked, because the comparison is strict.
            float num = 100f;
            IList<ActionDisplay> enemyDisplay = MeController.SkillController.GetEnemyDisplay(null, true);
            int num2 = 0;
            foreach (ActionDisplay item in enemyDisplay)
            {
                // Enemies without a controller or with zero current HP are skipped.
                if (item.Controller != null && item.GetMeVoByType<BaseRoleVo>().CurHp != 0)
                {
                    num2++;
                    Vector3 vector = item.Controller.transform.position - base.transform.position;
                    float sqrMagnitude = vector.sqrMagnitude;
                    if (sqrMagnitude < num)
                    {
                        result = item;
                        num = sqrMagnitude;
                    }
                }
            }
            return result;
        }

        private void AutomaticProtection()
        {
            // On map 60020, 180 s without walking or an action state toggles half AI to the
            // opposite of BattleMode's current flag. The task monster is cleared, and both idle
            // clocks restart.
            if ((bool)AppMap.Instance.me.Controller && MeVo.instance.mapId == 60020)
            {
                MeControler meControler = AppMap.Instance.me.Controller as MeControler;
                if (meControler != null && (meControler.IsWalking || meControler.ACTControler.State > 0))
                {
                    idletime = Time.time;
                    idleOnLineHookTime = Time.time;
                }
                else if (Time.time - idletime >= 180f)
                {
                    MeAiController meAiController = meControler.AiController as MeAiController;
                    meAiController.SetTaskMonster(null);
                    meAiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                    Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
                    idletime = Time.time;
                    idleOnLineHookTime = Time.time;
                }
            }
            else if ((bool)AppMap.Instance.me.Controller && MeVo.instance.mapId == 60010)
            {
                MeControler meControler2 = AppMap.Instance.me.Controller as MeControler;
                MeAiController meAiController2 = meControler2.AiController as MeAiController;
                if (meControler2 != null && (meControler2.IsWalking || meControler2.ACTControler.State > 0))
                {
                    timer = 0f;
                }
                else if (meControler2 != null)
                {
                    timer += Time.deltaTime;
                    if (timer >= 180f)
                    {
                        timer = 0f;
                        meAiController2.SetTaskMonster(null);
                        // After 180 idle seconds half AI is switched off. The first navigator task
                        // of type CampTask is then looked up by its table type and started. If
                        // there is none, only half AI changes.
                        meAiController2.SetHalfAi(false);
                        Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
                        List<TaskVo> taskNavigatorList = Singleton<TaskModel>.Instance.GetTaskNavigatorList();
                        for (int i = 0; i < taskNavigatorList.Count; i++)
                        {
                            TaskVo taskVo = taskNavigatorList[i];
                            if (taskVo.SysTaskVo != null && taskVo.type == com.game.module.Task.TaskType.CampTask)
                            {
                                StatisLog.SendNewbieStep(10060);
                                TaskVo taskVoByType = Singleton<TaskModel>.Instance.GetTaskVoByType((com.game.module.Task.TaskType)taskVo.SysTaskVo.type);
                                TaskUtil.DoTask(taskVoByType);
                                idletime = Time.time;
                                idleOnLineHookTime = Time.time;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void IsShouDongTime()
        {
            // Fires once per manual period, because SetHalfAi(true) clears IsShouDong. For
            // example, with shoudongtime at 10.0 half AI returns at Time.time 15.0.
            if (IsShouDong && Time.time - shoudongtime >= shoudongtimeall)
            {
                SetHalfAi(true);
            }
        }

        private void IsIdleAddTime()
        {
            // Only runs when automatic AI is enabled in the system settings. The online hook check
            // runs first, whatever the idle state.
            if ((bool)AppMap.Instance.me.Controller && Singleton<SystemSettingMode>.Instance.sysAutomaticallyAI)
            {
                MeControler meControler = AppMap.Instance.me.Controller as MeControler;
                OnLineHook1(meControler);
                // Walking, any action state except 114, or any open view counts as activity and
                // restarts the idle clock.
                if (meControler != null && (meControler.IsWalking || (meControler.ACTControler.State > 0 && meControler.ACTControler.State != 114)) || ViewManager.hasOpen)
                {
                    idletime = Time.time;
                }
                else if (Time.time - idletime >= idletimeall && MeVo.instance.Level >= 151)
                {
                    MeAiController meAiController = meControler.AiController as MeAiController;
                    // Acts only when half AI is off and the current map's table type is 4.
                    if (MeVo.instance.Level >= 4 && !Singleton<BattleMode>.Instance.IsHalfAutoSystem && BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId).type == 4)
                    {
                        // While leveling time is left, the player leaves any team and changes
                        // scene to 60020 instead of fighting here. The clock is reset first so
                        // this does not repeat each frame.
                        if (Singleton<LevelingPlaceMode>.Instance.Levelmsg != null && Singleton<LevelingPlaceMode>.Instance.Levelmsg.time > 0)
                        {
                            idletime = Time.time;
                            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
                            {
                                Singleton<TeamControl>.Instance.QuitTeam();
                            }
                            Singleton<MapMode>.Instance.changeScene(60020u, false);
                            return;
                        }
                        SysMonsterPosVo sysMonsterPosVo = null;
                        if (GuajiPos != null)
                        {
                            // Keeps the last entry the level reaches and stops at the first it
                            // does not. With mon_lvl 100, 150, 200 and level 160, the entry with
                            // 150 is chosen.
                            for (int i = 0; i < GuajiPos.Count; i++)
                            {
                                if (MeVo.instance.Level >= (long)GuajiPos[i].mon_lvl)
                                {
                                    sysMonsterPosVo = GuajiPos[i];
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        if (sysMonsterPosVo != null)
                        {
                            // Half AI is only toggled once the route reaches the chosen position.
                            // Without a matching entry it is toggled at once below.
                            AutoRoad.intance.moveTo(new RunPathVo(sysMonsterPosVo.map, sysMonsterPosVo.pos[0], sysMonsterPosVo.pos[1]), delegate(BaseControler a)
                            {
                                meAiController.SetTaskMonster(null);
                                meAiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                                Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
                            });
                        }
                        else
                        {
                            meAiController.SetTaskMonster(null);
                            meAiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                            Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
                        }
                    }
                }
            }
        }

        private void OnLineHook1(MeControler meControler)
        {
            // Counts only while every condition holds: function 401 is open and unlocked, the map
            // is wild, hook is not yet on, and the character is standing with action state 0.
            if (GameConfig.isFuncOpen(401) && MapParser.Instance.IsWildMap && OpenLevelLimitManager.CheckOpenState(401, false) && !MeVo.instance.isOnlineHook() && meControler != null && !meControler.IsWalking && meControler.ACTControler.State == 0)
            {
                // After idleOnLineHook seconds of such idling, the clock restarts and hook is
                // requested.
                if (Time.time - idleOnLineHookTime >= idleOnLineHook)
                {
                    idleOnLineHookTime = Time.time;
                    OnLineHook2();
                }
            }
            else
            {
                // Any break in the conditions restarts the 30 s count, so only unbroken idling
                // triggers the hook.
                idleOnLineHookTime = Time.time;
            }
        }

        private void OnLineHook2()
        {
            // A mounted player is dismounted, both on the server request and locally, before the
            // hook state is set to 1.
            if (MeVo.instance.MountId > 0)
            {
                Singleton<MountControl>.Instance.MountRide(MeVo.instance.MountId, 0);
                AppMap.Instance.me.ChangeMount(0u, 0);
            }
            Singleton<RoleMode>.Instance.UpdateOnLineHookState(1);
        }

        private void CheckViewOpen()
        {
            ActionControler actionControler = AppMap.Instance.me.Controller as ActionControler;
            // Below level 60, outside half AI and in action state 1, opening a view that a task is
            // waiting for stops the walk.
            if (MeVo.instance.Level < 60 && !isHalfAi && actionControler.ACTControler.State == 1)
            {
                ViewManager.CheckOpenStateTaskImmediately();
                if (ViewManager.hasOpen)
                {
                    actionControler.StopWalk(true);
                }
            }
        }

        public void ResetAutoTaskTime(float time = 0f)
        {
            // The default 0 makes CheckAutoTask start a fresh 5 s wait on its next idle frame.
            autoTime = time;
        }

        private void CheckAutoTask()
        {
            if (!Singleton<SystemSettingMode>.Instance.sysAutoTaskAI)
            {
                return;
            }
            // Auto task search only runs with the setting on, below level 82 and outside mirror
            // copies.
            if (MeVo.instance.Level >= 82)
            {
                return;
            }
            if (!MapParser.Instance.IsMirrorCopy)
            {
                ActionControler actionControler = AppMap.Instance.me.Controller as ActionControler;
                int state = actionControler.ACTControler.State;
                if (!isHalfAi && state == 0)
                {
                    int type = MapParser.Instance.MapVo.type;
                    // Outside map types 1 and 4, or during an open view or a story, the stamp is
                    // held 4 s back. Once those end, the search fires about 1 s later: blocked at
                    // t=100 gives 96, so at t=101 the difference reaches 5.
                    if ((type != 1 && type != 4) || ViewManager.hasOpen || MapMode.InStory)
                    {
                        autoTime = Time.time - 4f;
                    }
                    else if (autoTime == 0f)
                    {
                        autoTime = Time.time;
                    }
                    else if (Time.time - autoTime >= 5f)
                    {
                        autoTime = Time.time;
                        Singleton<TaskModel>.Instance.AutoFindTask(true);
                    }
                }
                else
                {
                    // Half AI or any action state cancels the wait, so each idle period starts its
                    // own countdown.
                    autoTime = 0f;
                }
            }
        }

        protected override bool CheckCanHalfAi()
        {
            // Half AI waits while a move button or the joystick is held, for 0.6 s after release,
            // and for 1.3 s after the last roll.
            if (MeControler.IsPressedMoveButton || NGUIJoystick.IsPressed)
            {
                _lastPressedTime = Time.time;
                return false;
            }
            if (Time.time - _lastPressedTime < 0.6f)
            {
                return false;
            }
            if (Time.time - _lastRollTime < 1.3f)
            {
                return false;
            }
            return true;
        }

        public static void ResetSleepTime()
        {
            sleepTime = Time.time;
        }

        public override void UpdateOther()
        {
            // MP is compared at most every 2 s and synced only when it changed since the last
            // sync.
            if (Time.time > updateTime)
            {
                updateTime = Time.time + 2f;
                if (lastmp != MeVo.instance.CurMp)
                {
                    lastmp = MeVo.instance.CurMp;
                    Singleton<RoleMode>.Instance.SyncMpChange();
                }
            }
            // When the map needs syncing, monster damage is sent at most every 0.5 s.
            if (MapParser.Instance.NeedSyn && Time.time > sendMonHurtTime)
            {
                sendMonHurtTime = Time.time + 0.5f;
                Singleton<SkillMode>.Instance.SendMonHurt();
            }
            // Checked at most once a minute, from level 24, while meditation is not full.
            // Meditation starts only in a city map, when not already meditating and with function
            // 20004 open.
            if (Time.time - sleepTime > 60f && MeVo.instance.Level >= 24 && !MeditationMode.IsFull)
            {
                ResetSleepTime();
                if (MapControl.isCityMap && !Singleton<MeditationMode>.Instance.IsOnMeditation && GameConfig.isFuncOpen(20004))
                {
                    Singleton<MeditationControl>.Instance.CallStartMeditation();
                }
            }
        }

        /// <summary>The hero walks to a point of the map (the enemy's last known place).</summary>
        public void MoveToPosition(float x, float y)
        {
            MeController.MoveTo(x, y);
        }

        public override void Init()
        {
            // Both idle clocks start from now, so idling before Init does not count.
            idletime = Time.time;
            idleOnLineHookTime = Time.time;
            BoxCollider componentInChildren = GetComponentInChildren<BoxCollider>();
            if (null != componentInChildren)
            {
                // Role height is taken from the first BoxCollider found in this object or its
                // children. It stays 0 if there is none.
                _roleHeiht = componentInChildren.size.y;
            }
            GuajiPos = BaseDataMgr.instance.GetDataListByType<SysMonsterPosVo>();
        }
    }
}
