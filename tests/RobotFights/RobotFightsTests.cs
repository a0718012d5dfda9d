/*
 * Puts robot rivals on the god challenge and guild rift maps through Main's Dispatch, runs the
 * engine on the real clock, and checks that a rival's death makes the client send its win.
 * Requests go to a per-test SentPackets placed in AppNet.gameNet once Main has finished starting;
 * HeroEnters sets the hero and brings him onto a map, Robot builds a rival of 300 hp, and Leave
 * undoes the map changes in each test's finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Assets.Scripts.com.game.module.GuildRift;
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.ShenMoDian;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.RobotFights
{
    /// <summary>
    /// The god challenge's and the guild rift's rivals on their maps, through Main's dispatch to MapControl, ShenMoDianControl
    /// and GuildRiftControl as the program joins them, with the tables, action table and placeholders of the data folder.
    /// </summary>
    [Collection("world")]
    public class RobotFightsTests
    {
        private static Main main;
        private readonly SentPackets net = new SentPackets();

        public RobotFightsTests()
        {
            if (AppNet.main == null)
            {
                // A new Main loads its tables in its first frames, then makes its own socket.
                AppNet.main = new GameObject("main").AddComponent<Main>();
                // Cleared first, so the wait below ends only when the new Main has set a socket of
                // its own, which net then replaces.
                AppNet.gameNet = null;
                Frames(() => AppNet.gameNet != null);
            }
            main = AppNet.main;
            // Set after Main's start-up, so net is the socket that every request of the test goes
            // to.
            AppNet.gameNet = net;
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            Resources.folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/Resources"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/ActionData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // The map, god challenge and guild rift controllers are made to exist before any
            // message; ToString only makes each read a statement.
            Singleton<MapControl>.Instance.ToString();
            Singleton<ShenMoDianControl>.Instance.ToString();
            Singleton<GuildRiftControl>.Instance.ToString();
        }

        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            // NetData is sized to the message and filled with the module, sub and body bytes, the
            // layout Dispatch takes.
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        // Frames on the real clock (the actions play by it) until done, at most five seconds.
        private static void Frames(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                EngineLoop.Frame();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// A rival at (22, 20), near the hero's (20, 20), level 30, with 300 of 300 hp.
        /// </summary>
        private static PRobot Robot(ulong id, string name)
        {
            PRobot robot = new PRobot { userid = id, name = name, job = 1, lvl = 30, x = 22, y = 20 };
            robot.attr.hpCur = robot.attr.hpFull = 300;
            return robot;
        }

        // The hero (3_1) comes onto the map by his 4_4.
        private static void HeroEnters(uint mapId)
        {
            // Makes sure the role controller exists before the 3_1 below is dispatched.
            Com.Game.Module.Role.RoleControl.Instance.ToString();
            Receive(3, 1, ms => new PRoleAttr { id = 1001, name = "Tester", level = 12, job = 1, attr = new PBaseAttr { hpCur = 1000, hpFull = 1000 } }.write(ms));
            // The map id is set between the 3_1 and the 4_4, so the hero lands on mapId.
            MeVo.instance.mapId = mapId;
            Receive(4, 4, ms => PMapRole.writeLoop(ms, new List<PMapRole> { new PMapRole { id = 1001, name = "Tester", job = 1, x = 20, y = 20, hp = 1000, hpFull = 1000 } }));
        }

        private List<byte[]> Sent(byte module, byte sub)
        {
            // Every sent packet of one module and sub, bodies included, for comparing exact bytes.
            return net.sent.FindAll(p => p[0] == module && p[1] == sub);
        }

        /// <summary>
        /// Removes the given players, puts MeVo back on 10001 and restores the saved hero display
        /// if the test's entry replaced it.
        /// </summary>
        private static void Leave(MeDisplay shippedMe, params ulong[] players)
        {
            foreach (ulong id in players)
            {
                PlayerMgr.instance.removePlayer(id, false, true);
            }
            MeVo.instance.mapId = 10001;
            if (AppMap.Instance.me != shippedMe)
            {
                AppMap.Instance.remove(AppMap.Instance.me, true);
                AppMap.Instance.me = shippedMe;
            }
        }

        [Fact]
        public void TheGodChallengesDefenderStandsOnItsMapAndHisDeathSendsAWinOfTheFloor()
        {
            MeDisplay shippedMe = AppMap.Instance.me;
            try
            {
                // 64_1: floor 3 with its defender Gorn.
                Receive(64, 1, ms =>
                {
                    // 64_1 body: code 0, the four bytes 3, 3, 1, 5, two ushorts, the list of one
                    // defender and an empty first-killers list.
                    proto_util.writeUShort(ms, 0);
                    foreach (byte b in new byte[] { 3, 3, 1, 5 })
                    {
                        proto_util.writeUByte(ms, b);
                    }
                    proto_util.writeUShort(ms, 1250);
                    proto_util.writeUShort(ms, 7);
                    PChallengeGodRole.writeLoop(ms, new List<PChallengeGodRole> { new PChallengeGodRole { serverId = 2, robot = Robot(3001, "Gorn") } });
                    PFirstKiller.writeLoop(ms, new List<PFirstKiller>());
                });
                HeroEnters(62000);
                // The defender's display is keyed by uint.MaxValue, not by his userid 3001.
                PlayerDisplay gorn = AppMap.Instance.GetPlayer(uint.MaxValue.ToString());
                Assert.NotNull(gorn);
                // The display gets its controller only after some frames.
                Frames(() => gorn.Controller != null);
                Assert.Equal("Gorn", gorn.GetMeVoByType<PlayerVo>().Name);
                // The defender stands in another fight camp than the hero, so he is a rival.
                Assert.NotEqual(MeVo.instance.fightCamp, gorn.GetMeVoByType<PlayerVo>().fightCamp);
                Assert.Empty(Sent(64, 2));
                // Setting hp to zero starts his death directly.
                gorn.GetMeVoByType<PlayerVo>().CurHp = 0;
                Frames(() => Sent(64, 2).Count > 0);
                // The body 3, 0 begins with the floor 3 from the 64_1, and exactly one win is
                // sent.
                Assert.Equal(new byte[] { 64, 2, 3, 0 }, Assert.Single(Sent(64, 2)));
            }
            finally
            {
                // The defender is removed under the same uint.MaxValue key he was shown under.
                Leave(shippedMe, uint.MaxValue);
            }
        }

        [Fact]
        public void AGuildRiftRivalsDeathSends103_7AndCountsAKillAndTheNextRivalReplacesHim()
        {
            MeDisplay shippedMe = AppMap.Instance.me;
            // GuildRiftMode is a singleton, so the flags changed here are reset in finally for
            // later tests.
            GuildRiftMode rift = Singleton<GuildRiftMode>.Instance;
            try
            {
                HeroEnters(60004);
                // The fight view's opening starts the fight; 103_6 then brings the rival at once.
                rift.IsBattleEnd = false;
                rift.CountdownArena();
                Receive(103, 6, ms => PRobot.writeLoop(ms, new List<PRobot> { Robot(4001, "Rook") }));
                // Unlike the god defender, a rift rival is keyed by his own userid.
                PlayerDisplay rook = AppMap.Instance.GetPlayer("4001");
                Assert.NotNull(rook);
                // The display gets its controller only after some frames.
                Frames(() => rook.Controller != null);
                Assert.NotEqual(MeVo.instance.fightCamp, rook.GetMeVoByType<PlayerVo>().fightCamp);
                Assert.Empty(Sent(103, 7));
                // Setting hp to zero starts his death directly.
                rook.GetMeVoByType<PlayerVo>().CurHp = 0;
                Frames(() => Sent(103, 7).Count > 0);
                // 103_7 has a single zero byte as its body, and it is sent once.
                Assert.Equal(new byte[] { 103, 7, 0 }, Assert.Single(Sent(103, 7)));
                // The rift counts the one kill.
                Assert.Equal(1u, rift.KillNum);
                // The next rival takes the dead one's place.
                Receive(103, 6, ms => PRobot.writeLoop(ms, new List<PRobot> { Robot(4002, "Vex") }));
                // A null GoBase shows the dead rival's object was destroyed when the next one
                // arrived.
                Assert.Null(rook.GoBase);
                Assert.NotNull(AppMap.Instance.GetPlayer("4002"));
            }
            finally
            {
                // IsStarted is cleared so the rift does not stay running into another test.
                rift.IsStarted = false;
                Leave(shippedMe, 4001, 4002);
            }
        }
    }
}
