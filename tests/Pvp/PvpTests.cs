/*
 * Feeds server messages into the game's Main as if they came off the socket, runs the engine loop,
 * then checks what the map shows and what the client sent. Receive builds the module and sub bytes
 * plus a body and calls Dispatch; requests go to the SentPackets object put in AppNet.gameNet;
 * Frames runs the engine until a condition holds. Main, the map and the player lists are shared
 * between tests, so each test removes the players it added and puts back the hero display it
 * found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.game;
using com.game.manager;
using com.game.module.DamageInfo;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using Com.Game.Module.Arena;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    /// <summary>
    /// Other players on the map and the arena's fight, through Main's dispatch to MapControl and ArenaControl as the program
    /// joins them, with the tables, action table and placeholders of the data folder.
    /// </summary>
    [Collection("world")]
    public class PvpTests
    {
        private static Main main;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty list of sent
        /// packets.
        /// </summary>
        private readonly SentPackets net = new SentPackets();

        public PvpTests()
        {
            // One Main serves every test: an existing one is reused, otherwise one is added to a
            // new GameObject, and either way it becomes AppNet.main.
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            // The data folder four directories above the build output supplies the tables, the
            // language file and the map data.
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            Resources.folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/Resources"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/ActionData.bytes")));
            // The views hang under ViewTree.go, which is made once and then shared.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // The Instance reads make sure each controller exists before any message is
            // dispatched; ToString only turns each read into a statement C# accepts.
            Singleton<MapControl>.Instance.ToString();
            Singleton<ArenaControl>.Instance.ToString();
        }

        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            // NetData is sized to the whole message and the bytes are copied into its buffer, in
            // the same module, sub, body layout the socket hands on.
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
        /// A fixed number of frames without sleeping, used to show that something does not happen
        /// within them.
        /// </summary>
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.Frame();
            }
        }

        private static void RoleEnter(params PMapRole[] roles)
        {
            // 4_4 carries a list of map roles, and writeLoop writes its count first, so several
            // roles can arrive in one message.
            Receive(4, 4, ms => PMapRole.writeLoop(ms, new List<PMapRole>(roles)));
        }

        private static bool Dead(PlayerDisplay display)
        {
            // Each link is tested because the display gets its controller and action controller
            // only after some frames; until then it counts as not dead.
            return display.Controller != null && display.Controller.ACTControler != null && display.Controller.ACTControler.State == ActionState.DEATH;
        }

        [Fact]
        public void A4_4RoleStandsWithItsHpOverHimAndOneWithNoHpArrivesDead()
        {
            // The roles arrive on map 10001, the map the other tests return the hero to.
            MeVo.instance.mapId = 10001;
            RoleEnter(new PMapRole { id = 2002, name = "Rival", job = 1, level = 20, x = 24, y = 22, hp = 800, hpFull = 900 },
                new PMapRole { id = 2004, name = "Ghost", job = 1, level = 20, x = 26, y = 22, hp = 0, hpFull = 900 });
            // Displays are looked up by the role id written as a string.
            PlayerDisplay rival = AppMap.Instance.GetPlayer("2002");
            PlayerDisplay ghost = AppMap.Instance.GetPlayer("2004");
            try
            {
                // Only the zero-hp player is waited for; the other one must stay alive through the
                // same frames.
                Frames(() => Dead(ghost));
                PlayerVo vo = PlayerMgr.instance.getPlayer(2002);
                // The player record keeps current hp, full hp and level from the message: 800, 900
                // and 20.
                Assert.Equal(new object[] { 800UL, 900UL, 20 }, new object[] { vo.CurHp, vo.Hp, vo.Level });
                Assert.True(Dead(ghost));
                Assert.False(Dead(rival));
                // The bar over his head shows current over full hp: 800 / 900 ≈ 0.889, compared to
                // three decimals.
                Assert.Equal(800 / 900f, rival.Controller.GoHealth.GetComponentInChildren<UISlider>().value, 3);
            }
            finally
            {
                // Removed in finally, so a failed assertion does not leave these players for the
                // next test of the collection.
                PlayerMgr.instance.removePlayer(2002, false, true);
                PlayerMgr.instance.removePlayer(2004, false, true);
            }
        }

        // A challenge begun (19_10) with Bob, a robot of 300 hp, on the arena map, where the hero's 4_4 (after his 3_1)
        // brings him.
        private static PlayerDisplay Challenge()
        {
            // Makes sure the role controller exists before the 3_1 below is dispatched.
            Com.Game.Module.Role.RoleControl.Instance.ToString();
            // 3_1 sets the hero: id 1001 with 1000 of 1000 hp, the id the 4_4 below uses for him.
            Receive(3, 1, ms => new PRoleAttr { id = 1001, name = "Tester", level = 12, job = 1, attr = new PBaseAttr { hpCur = 1000, hpFull = 1000 } }.write(ms));
            Receive(19, 10, ms =>
            {
                proto_util.writeUShort(ms, 0);
                PRobot bob = new PRobot { userid = 2003, name = "Bob", job = 1, lvl = 30, x = 22, y = 20 };
                // attr is filled after the initializer; both hp fields are 300, so the robot
                // starts at full health.
                bob.attr.hpCur = bob.attr.hpFull = 300;
                bob.write(ms);
            });
            MeVo.instance.mapId = ArenaControl.ARENA_MAP_ID;
            RoleEnter(new PMapRole { id = 1001, name = "Tester", job = 1, x = 20, y = 20, hp = 1000, hpFull = 1000 });
            // The robot shows up under its userid 2003.
            return AppMap.Instance.GetPlayer("2003");
        }

        private List<byte[]> Results()
        {
            // Only the arena result 19_5 is counted; every other sent packet is ignored.
            return net.sent.FindAll(p => p[0] == 19 && p[1] == 5);
        }

        [Fact]
        public void TheArenaRivalsDeathSendsAWinWhoseResultOpensItsWindowAndANewChallengeEndsOnce()
        {
            // The hero display before the test; the arena entry may put another one in AppMap.me,
            // so finally brings this one back.
            MeDisplay shippedMe = AppMap.Instance.me;
            PlayerDisplay bob = Challenge();
            try
            {
                Assert.NotNull(bob);
                Frames(() => bob.Controller != null);
                // The robot stands in another fight camp than the hero, which is what makes him a
                // rival.
                Assert.NotEqual(MeVo.instance.fightCamp, bob.GetMeVoByType<PlayerVo>().fightCamp);
                // Nothing ends the fight while he stands.
                Frames(30);
                Assert.Empty(Results());
                // A Main that starts in these frames makes its own socket.
                AppNet.gameNet = net;
                // Setting hp to zero starts his death directly, without a fight.
                bob.GetMeVoByType<PlayerVo>().CurHp = 0;
                Frames(() => Results().Count > 0);
                // Assert.Single fails if two results went out, and the one result's body is the
                // single byte 0.
                Assert.Equal(new byte[] { 19, 5, 0 }, Assert.Single(Results()));
                Receive(19, 5, ms =>
                {
                    // The reply's fields in order: code 0, rank 47, a uint, a byte and the two
                    // uints 30 and 120; only the rank is checked.
                    proto_util.writeUShort(ms, 0);
                    proto_util.writeUShort(ms, 47);
                    proto_util.writeUInt(ms, 0);
                    proto_util.writeUByte(ms, 0);
                    proto_util.writeUInt(ms, 30);
                    proto_util.writeUInt(ms, 120);
                });
                // The rank reaches ArenaMode's record, and the result opens DamageInfoView.
                Assert.Equal(47u, Singleton<ArenaMode>.Instance.myArenaVo.rank);
                Assert.True(Singleton<DamageInfoView>.Instance.IsOpened);
                // Closed here so the window does not stay open into later tests.
                Singleton<DamageInfoView>.Instance.CloseView();
                // His death plays on; it sends no second result.
                Frames(30);
                Assert.Single(Results());
            }
            finally
            {
                // Cleanup: the robot is removed, the hero goes back to map 10001, and any hero
                // display the arena made is taken off the map before the saved one is put back.
                PlayerMgr.instance.removePlayer(2003, false, true);
                MeVo.instance.mapId = 10001;
                if (AppMap.Instance.me != shippedMe)
                {
                    AppMap.Instance.remove(AppMap.Instance.me, true);
                    AppMap.Instance.me = shippedMe;
                }
            }
        }
    }
}
