using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.loading;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.game.module.main;
using com.game.module.battle;
using com.game.module.SystemData;
using PCustomDataType;
using Com.Game.Module.GuardShengZong;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using Com.Game.Module.Copy;

namespace com.game.module.map
{
    /// <summary>
    /// The map switch: the server's 4_1 names the map, the scene is loaded behind the loading
    /// view, the server is told (4_3), and the scene is entered (the HUD, and after the first
    /// scene AppFacde.InitAfterIntoScene).
    /// </summary>
    public partial class MapControl : BaseControl<MapControl>
    {
        // Each story trigger plays once until its story re-arms it.
        public static bool CanPlayMonsterHpChangeStory = true;
        public static bool CanPlayHeroHpChangeStory = true;

        // The scene's cameras, made with the first scene.
        public MyCamera MyCamera { get; private set; }

        // The server has been told that the current map's scene is loaded (4_3).
        private bool loadMapOkSent;

        // Tells the server once a map that its scene is loaded: the scene load and the battle view
        // both ask, the second asks for nothing.
        public void TryCallLoadMapOk()
        {
            if (loadMapOkSent)
            {
                return;
            }
            loadMapOkSent = true;
            AppNet.gameNet.send(Module_4.write_4_3());
        }

        // A pay screen put up by ShowPay is open; its close button clears this.
        public bool showingPay;

        // Whether a trump's talent may change the player's body: off once a duel's result is
        // sent, on again in the next scene.
        public bool CanChangeBody = true;

        // The server time the online reward's counting started at.
        public int loginTime;

        public static bool isCityMap
        {
            get { return MapParser.Instance.IsCityMap; }
        }

        public SysMapVo CurMapVo
        {
            get { return MapParser.Instance.MapVo; }
        }

        // Where to dig on mapId near point: the point itself, or on the current map the nearest
        // walkable point around it (within 3 units).
        public Vector3 getWabaoNewPoint(uint mapId, Vector3 point)
        {
            if (mapId != MapParser.Instance.MapId || MapParser.Instance.isCanMove(point.x, point.z))
            {
                return point;
            }
            for (int r = 1; r <= 3; r++)
            {
                for (int dx = -r; dx <= r; dx++)
                {
                    for (int dz = -r; dz <= r; dz++)
                    {
                        if (MapParser.Instance.isCanMove(point.x + dx, point.z + dz))
                        {
                            return new Vector3(point.x + dx, point.y, point.z + dz);
                        }
                    }
                }
            }
            return point;
        }

        // A copy of another map (its row names a mirror map).
        public static bool IsMirrorCopy(uint mapId)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            return vo != null && vo.mirror_mapid != 0;
        }

        // Flies to the point x, y of mapId (0, 0: the map's entry); needRandom moves the point a
        // little, so that several players flying there do not stand on each other.
        public void FlyToMap(uint mapId, ushort x, ushort y, bool needRandom = false)
        {
            FlyToMap2(mapId, x, y, needRandom);
        }

        // The same; waiting shows the waiting view until the new scene is entered.
        public void FlyToMap2(uint mapId, ushort x, ushort y, bool needRandom, bool waiting = false)
        {
            if (needRandom && (x != 0 || y != 0))
            {
                x = (ushort)Mathf.Max(0, x + Random.Range(-2, 3));
                y = (ushort)Mathf.Max(0, y + Random.Range(-2, 3));
            }
            EventDelegate.Callback callback = null;
            if (waiting)
            {
                WaitingView.Instance.OpenView();
                callback = WaitingView.Instance.CloseView;
            }
            Singleton<MapMode>.Instance.changeScene(mapId, true, x, y, 0, callback);
        }

        // After a failed or poor copy: the first-charge offer, unless a pay screen is up.
        public void ShowPay(string reason)
        {
            if (showingPay)
            {
                return;
            }
            showingPay = true;
            Singleton<InitalChargeView>.Instance.OpenView();
        }

        // The welcome screen greets the player once, in the city.
        public bool IsShowWelcomeView()
        {
            return !MeVo.instance.showWelcome && MapParser.Instance.IsCityMap;
        }

        // Asked at each of the hero's steps: each arrival story plays once a session (StoryControl keeps
        // which have played), so no map holds its stories back.
        public bool CanPlayCopyStory(uint mapId)
        {
            return true;
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(1025, new NetMsgCallback(ReceiveMapSwitch));
            AppNet.main.addCMD(1026, new NetMsgCallback(ReceiveSight));
            AppNet.main.addCMD(1028, new NetMsgCallback(ReceiveRoleEnter));
            AppNet.main.addCMD(1043, new NetMsgCallback(ReceiveNextPhase));
            AppNet.main.addCMD(1074, new NetMsgCallback(ReceiveEnemyLocal));
            ListenInspire();
            ListenLive();
            AppNet.main.addCMD(1075, new NetMsgCallback(ReceiveMonShield));
        }

        private void ReceiveMapSwitch(INetData data)
        {
            MapSwitchMsg_4_1 msg = new MapSwitchMsg_4_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Singleton<MapMode>.Instance.IsChangingScene = false;
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MapMode>.Instance.IsChangingScene = true;
            loadMapOkSent = false;
            MeVo.instance.mapId = msg.mapid;
            if (!Singleton<StartLoadingView>.Instance.IsOpened)
            {
                Singleton<StartLoadingView>.Instance.OpenView();
            }
            // The scene of a map is named by its id.
            SceneManager.LoadScene(msg.mapid.ToString());
            SceneLoaded();
        }

        // 4_4: the roles entering the map; the player's own makes his display, the hero, once
        // (its tile x, y into the scene as DisplayCreater turns tiles into places), the others
        // become players on the map.
        private void ReceiveRoleEnter(INetData data)
        {
            MapRoleEnterMsg_4_4 msg = new MapRoleEnterMsg_4_4();
            msg.read(data.GetMemoryStream());
            foreach (PCustomDataType.PMapRole role in msg.roles)
            {
                // The hero's guard in use is his role's guard level, as a statue's (MonumentDisplay).
                if (role.id == MeVo.instance.Id)
                {
                    MeVo.instance.guardVO = new GuardVo { guardID = role.guard };
                }
                if (role.id == MeVo.instance.Id && AppMap.Instance.me == null)
                {
                    MeVo.instance.X = role.x * 0.62225395f;
                    MeVo.instance.Y = role.y * 0.62225395f;
                    com.u3d.bases.display.character.DisplayCreater.InitMeVoChange(MeVo.instance);
                    // His name over his head and his bar, as another player's, once his model is in (and at each new model).
                    MeVo.instance.ModelLoadCallBack = model => PlayerMgr.InitPlayerHud(model as com.u3d.bases.display.character.PlayerDisplay);
                    com.u3d.bases.display.character.DisplayCreater.CreateMe(MeVo.instance);
                }
                else if (role.id != MeVo.instance.Id)
                {
                    // Another role: a player on the map (PlayerMgr shows him), his look by his job, his hp and
                    // what his head and name read from the role (as 3_1 gives the hero his own).
                    PlayerVo vo = new PlayerVo { Id = role.id, Name = role.name, job = role.job, vip = role.vip, fightPoint = role.fightPoint, guildName = role.guildName };
                    vo.sex = role.sex;
                    vo.guildId = role.guildId;
                    vo.guildPosition = role.guildPosition;
                    vo.loveId = role.loveId;
                    vo.loveName = role.loveName;
                    vo.titleList = role.titleList;
                    vo.Evil = role.evil;
                    vo.campGroup = role.campGroup;
                    vo.servId = role.servId;
                    vo.mapId = role.mapId;
                    vo.Hp = role.hpFull;
                    vo.CurHp = role.hp;
                    vo.Level = role.level;
                    vo.X = role.x * 0.62225395f;
                    vo.Y = role.y * 0.62225395f;
                    // His elf and dancer (none when 0), as the hero's come by 110_1 and 124_13.
                    vo.m_ElfVo = role.elfId == 0 ? null : new ElfNVo { m_ElfId = role.elfId };
                    vo.dancerVo = role.dancerLvl == 0 ? null : new DancerVo { dancerId = role.dancerLvl, Name = role.dancerName, MasterVo = vo };
                    PlayerMgr.instance.addPlayer(vo);
                }
                // The hero is on the map: the robots a fight's mode set for it (PlayerRobotMgr.SetRobot) come in,
                // and on a duel's map the duel's robot (PVPDuelMode.Enemy of 36_15), its enemy.
                if (role.id == MeVo.instance.Id)
                {
                    PlayerRobotMgr.Instance.CreateRobot();
                    Com.Game.Module.PvpDuel.PVPDuelMode duel = Singleton<Com.Game.Module.PvpDuel.PVPDuelMode>.Instance;
                    if (MapParser.Instance.IsPVPMap && duel.IsVSRobot())
                    {
                        duel.Enemy.CreateCallBack = duel.SetEnemy;
                        PlayerMgr.instance.addPlayer(duel.Enemy);
                    }
                    // The god challenge's defender of 64_1 (none when the floor has none) and the adventure's rival of 40_2.
                    if (MapParser.Instance.IsShenMoDian)
                    {
                        com.game.module.ShenMoDian.ShenMoDianMode god = Singleton<com.game.module.ShenMoDian.ShenMoDianMode>.Instance;
                        if (god.infoMsg != null && god.infoMsg.defendRole.Count > 0)
                        {
                            god.vsPlayerAttr.CreateCallBack = god.setChallenger;
                            PlayerMgr.instance.addPlayer(god.vsPlayerAttr);
                        }
                    }
                    Com.Game.Module.Adventure.AdventureMode adventure = Singleton<Com.Game.Module.Adventure.AdventureMode>.Instance;
                    SysMapVo mapVo = MapParser.Instance.MapVo;
                    if (mapVo != null && mapVo.type == MapType.FAIRY_LAND && mapVo.subtype == 7 && adventure.vsPlayerAttr != null)
                    {
                        adventure.vsPlayerAttr.CreateCallBack = adventure.SetRobotAi;
                        PlayerMgr.instance.addPlayer(adventure.vsPlayerAttr);
                    }
                }
            }
        }

        // 4_2: the player's place on the map entered, with the map's phase and the monster wave
        // he is on (MeVo.monWave: the barrier his arrow leads to).
        private void ReceiveSight(INetData data)
        {
            MapSightMsg_4_2 msg = new MapSightMsg_4_2();
            msg.read(data.GetMemoryStream());
            MapMode.CUR_MAP_PHASE = msg.phase;
            MeVo.instance.monWave = msg.lastMonWave;
        }

        private void ReceiveNextPhase(INetData data)
        {
            MapSwitchNextPhaseMsg_4_19 msg = new MapSwitchNextPhaseMsg_4_19();
            msg.read(data.GetMemoryStream());
            MapMode.CUR_MAP_PHASE = msg.nextPhase;
        }

        private void ReceiveEnemyLocal(INetData data)
        {
            MapWhereIsTheEnemyMsg_4_50 msg = new MapWhereIsTheEnemyMsg_4_50();
            msg.read(data.GetMemoryStream());
            Singleton<MapMode>.Instance.m_EnemyLocal = msg;
        }

        private void SceneLoaded()
        {
            Singleton<StartLoadingView>.Instance.CloseView();
            TryCallLoadMapOk();
            MapMode mode = Singleton<MapMode>.Instance;
            bool first = mode.IsFirstInToScene;
            if (MyCamera == null)
            {
                MyCamera = new GameObject("MyCamera").AddComponent<MyCamera>();
            }
            mode.IsFirstInToScene = false;
            mode.IsChangingScene = false;
            IntoScene(first);
            if (mode.changeMapFunc != null)
            {
                EventDelegate.Callback callback = mode.changeMapFunc;
                mode.changeMapFunc = null;
                callback();
            }
        }

        /// <summary>
        /// The HUD opens on every scene, the fight HUD on a fight map; the first scene also starts
        /// what AppFacde runs once the player is in the world. Around them the map's own parts: the scene's map object and the
        /// last map's figures gone first, then the path finder on the new tiles, the NPCs of the
        /// map data, its traps, and the rest of a walk that crosses maps.
        /// </summary>
        private void IntoScene(bool first)
        {
            CanChangeBody = true;
            MapParser.Instance.MapGameObject = GameObject.Find("Map");
            AppMap.Instance.dispose();
            Singleton<MainView>.Instance.OpenView();
            OpenBattleView();
            if (first)
            {
                AppFacde.instance.InitAfterIntoScene();
            }
            AutoRoad.intance.InitAStar();
            Singleton<MapMode>.Instance.waitMonList.Clear();
            waitMons.Clear();
            Singleton<NpcMgr>.Instance.start();
            foreach (MapElementVo npc in MapParser.Instance.npcs)
            {
                Singleton<NpcMgr>.Instance.CreateNpc((uint)npc.id, npc.x, npc.z);
            }
            TrapSpawnMgr.instance.start();
            AutoRoad.intance.CheckCrossMove();
            // Back in a city: the duels' automatic next match (each mode's OnEnterCity).
            if (MapParser.Instance.IsCityMap)
            {
                Singleton<Com.Game.Module.PvpDuel.PVPDuelMode>.Instance.OnEnterCity();
                Singleton<com.game.module.JobDuel.JobDuelMode>.Instance.OnEnterCity();
                Singleton<com.game.module.BraveDuel.BraveDuelMode>.Instance.OnEnterCity();
                Singleton<Assets.Scripts.com.game.module.KingWar.KingWarMode>.Instance.OnEnterCity();
            }
        }

        // The scene entry opened the battle view (the escort and the resource fight open their own).
        private bool battleViewOpened;

        // A fight map (neither city nor wild) opens the fight HUD over the HUD; leaving one closes it. The
        // target's portrait shows where the map's row displays it (is_display; 0: a boss's bar alone).
        private void OpenBattleView()
        {
            MapParser map = MapParser.Instance;
            Singleton<MapMode>.Instance.isShowHead = map.MapVo == null ? (byte) 0 : (byte) map.MapVo.is_display;
            if (map.MapVo != null && !map.IsCityMap && !map.IsWildMap)
            {
                battleViewOpened = true;
                Singleton<BattleView>.Instance.OpenView();
            }
            else if (battleViewOpened)
            {
                battleViewOpened = false;
                Singleton<BattleView>.Instance.CloseView();
            }
        }

        // The inspiration (damage bonus) bought on the current copy: asked for when its view
        // opens (4_30), told again when bought (4_31); MapMode tells the view with code 40005.
        public void RequestGuWuInfo(int mapId)
        {
            AppNet.gameNet.send(Module_4.write_4_30((uint)mapId));
        }

        // Buys inspiration on the copy, paid as type says (the answer is 4_31).
        public void RequestGuWu(int mapId, byte type)
        {
            AppNet.gameNet.send(Module_4.write_4_31((uint)mapId, type));
        }

        private void ListenInspire()
        {
            AppNet.main.addCMD(1054, new NetMsgCallback(ReceiveInspireInfo));
            AppNet.main.addCMD(1055, new NetMsgCallback(ReceiveInspire));
        }

        private void ReceiveInspireInfo(INetData data)
        {
            MapEmbraveInfoMsg_4_30 msg = new MapEmbraveInfoMsg_4_30();
            msg.read(data.GetMemoryStream());
            TellInspire(msg.mapId, msg.list, false);
        }

        private void ReceiveInspire(INetData data)
        {
            MapEmbraveMsg_4_31 msg = new MapEmbraveMsg_4_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            TellInspire(msg.mapId, msg.list, true);
        }

        // The bonus is the sum of the runes' damage; it lasts as long as the copy does.
        private static void TellInspire(uint mapId, List<PMapEmbrave> list, bool isUpdate)
        {
            GuWuVO vo = new GuWuVO();
            vo.mapID = mapId;
            vo.list = list;
            vo.isUpdate = isUpdate;
            foreach (PMapEmbrave embrave in list)
            {
                vo.hurtRate += embrave.hurtAdd;
            }
            vo.time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            Singleton<MapMode>.Instance.hurtAdd = vo.hurtRate;
            Singleton<MapMode>.Instance.DataUpdateWithParam(40005, vo);
        }

        /// <summary>Puts the teammates picked for the guard copy (GuardMode.teammateAttrs) on the map.</summary>
        public void CreateGuardTeammates()
        {
            if (Singleton<GuardMode>.Instance.teammateAttrs == null) return;
            foreach (PlayerVo vo in Singleton<GuardMode>.Instance.teammateAttrs)
            {
                PlayerMgr.instance.addPlayer(vo);
            }
        }
    }
}
