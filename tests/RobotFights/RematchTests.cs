using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.game;
using com.game.manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.u3d.bases.display.character;
using Com.Game.Module.Arena;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Trump;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.RobotFights
{
    /// <summary>
    /// The duel's re-match on coming back to the city and its window's pet group, the PVP panel's hero bar, the arena's challenge
    /// closing its windows and another player's elf and dancer, through Main's dispatch with the data folder's tables, map file and placeholders.
    /// </summary>
    [Collection("Main")]
    public class RematchTests : IDisposable
    {
        static readonly SentPackets net = new SentPackets();
        static readonly System.Reflection.FieldInfo DebugField = typeof(com.game.start.AppStart).GetField("debug", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        readonly object shippedDebug = DebugField.GetValue(null);

        static RematchTests()
        {
            string data = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data"));
            Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
            Resources.folder = Path.Combine(data, "Resources");
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/ActionData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = net;
            Singleton<MapControl>.Instance.ToString();
            Singleton<Com.Game.Module.Role.RoleControl>.Instance.ToString();
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            Singleton<Com.Game.Module.Activity.ActivityControl>.Instance.ToString();
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            Singleton<PVPDuelControl>.Instance.ToString();
            Singleton<ArenaControl>.Instance.ToString();
        }

        // The code's debug path and the player's role (3_1) in the world already, as FIGHT-MAPS' tests start.
        public RematchTests()
        {
            DebugField.SetValue(null, 0);
            Singleton<MapMode>.Instance.IsFirstInToScene = false;
            AppNet.gameNet = net;
            Hero(1000);
            // What the HUD reads as it opens (as FIGHT-MAPS' tests send it): no login activity, the login days, the tasks, no team.
            Receive(29, 43, ms => proto_util.writeShort(ms, 0));
            Receive(29, 0, ms => { proto_util.writeUByte(ms, 3); proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); });
            Receive(6, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 10002);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 10001);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            Receive(50, 3, ms => proto_util.writeUByte(ms, 0));
        }

        public void Dispose()
        {
            // A story an earlier test's monsters start in these frames (the slime's birth) ends, as the story tests end
            // one, before its view is closed with the rest.
            Singleton<Com.Game.Module.Story.StoryMode>.Instance.DataUpdate(Singleton<Com.Game.Module.Story.StoryMode>.Instance.FORCE_STOP_STORY);
            Frames(() => !Singleton<Com.Game.Module.Story.StoryView>.Instance.IsOpened);
            ViewManager.CloseAllView(true);
            DebugField.SetValue(null, shippedDebug);
        }

        static void Hero(ulong hp)
        {
            Receive(3, 1, ms => new PRoleAttr { id = 1001, name = "Tester", level = 12, job = 1, attr = new PBaseAttr { hpCur = hp, hpFull = 1000 } }.write(ms));
        }

        static void Receive(byte module, byte command, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            NetData data = new NetData((int) ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        // Frames on the real clock until done, at most five seconds (a Main that starts in them makes its own socket).
        static void Frames(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                AppNet.gameNet = net;
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }

        static bool Sent(byte module, byte command)
        {
            return net.sent.Exists(p => p[0] == module && p[1] == command);
        }

        // The server's 4_1 to mapId, the scene's load until the client tells the server (4_3), and the hero's 4_4.
        static void Enter(uint mapId)
        {
            AppNet.gameNet = net;
            net.sent.Clear();
            Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, mapId); proto_util.writeString(ms, "map"); });
            Frames(() => Sent(4, 3));
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PMapRole { id = 1001, name = "Tester", level = 12, job = 1, x = 20, y = 20, hp = 1000, hpFull = 1000 }.write(ms); });
            Frames(() => AppMap.Instance.me != null && AppMap.Instance.me.Controller != null);
        }

        [Fact]
        public void AWonDuelMatchesAgainOnComingBackToTheCityWithItsViewOpen()
        {
            Enter(60101);
            Singleton<PVPDuelView>.Instance.OpenView();
            // PvpDuelBattleResultMsg_36_9: won, 3 fights, 1 in a row, +10, no dragon card, +25 points, no reward.
            Receive(36, 9, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 3);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 10);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 25);
                proto_util.writeShort(ms, 0);
            });
            Enter(10001);
            Assert.False(Sent(36, 5));
            Frames(() => Sent(36, 5));
            Assert.True(Sent(36, 5));
        }

        [Fact]
        public void TheWindowOfTheDuelTakesAChangeOfThePetGroupWhileOpen()
        {
            Enter(10001);
            Singleton<PVPDuelView>.Instance.OpenView();
            Frames(() => Singleton<PVPDuelView>.Instance.gameObject != null);
            // The group's update 7 fills the four companion slots from the normal group (no pet in it here).
            Assert.Null(Record.Exception(() => Singleton<LingBaoGroupMode>.Instance.DataUpdate(7)));
        }

        [Fact]
        public void TheHerosHpChangeMovesThePvpPanelsBar()
        {
            Enter(60101);
            Transform bar = Singleton<BattleView>.Instance.gameObject.transform.Find("PVP/touxiang/sld_hp");
            Assert.True(bar.gameObject.activeInHierarchy);
            Hero(580);
            Assert.Equal("580/1000", bar.Find("hp").GetComponent<UILabel>().text);
            Frames(() => bar.GetComponent<UISlider>().value < 0.581f);
            Assert.Equal(0.58f, bar.GetComponent<UISlider>().value, 2);
        }

        [Fact]
        public void TheArenasChallengeBegunClosesItsWindowAndTheHall()
        {
            Enter(10001);
            Singleton<ExperienceView>.Instance.OpenView();
            Singleton<ArenaView>.Instance.OpenView();
            Receive(19, 10, ms =>
            {
                proto_util.writeUShort(ms, 0);
                PRobot bob = new PRobot { userid = 2003, name = "Bob", job = 1, lvl = 30, x = 22, y = 20 };
                bob.attr.hpCur = bob.attr.hpFull = 300;
                bob.write(ms);
            });
            // Bob waits for the hero's next 4_4: the next tests' maps bring no one.
            PlayerRobotMgr.Instance.SetRobot(null, null);
            Assert.False(Singleton<ArenaView>.Instance.IsOpened);
            Assert.False(Singleton<ExperienceView>.Instance.IsOpened);
        }

        [Fact]
        public void AnotherPlayersElfAndDancerFrom4_4ComeBesideHim()
        {
            Enter(10001);
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PMapRole { id = 2006, name = "Mira", level = 22, job = 1, x = 24, y = 22, hp = 900, hpFull = 900, elfId = 1001, dancerLvl = 1, dancerName = "Nia" }.write(ms); });
            PlayerDisplay mira = AppMap.Instance.GetPlayer("2006");
            try
            {
                Frames(() => mira.m_ElfNDisplay != null && mira.dancerDisplay != null);
                PlayerVo vo = PlayerMgr.instance.getPlayer(2006);
                Assert.Equal(1001u, vo.m_ElfVo.m_ElfId);
                Assert.NotNull(mira.m_ElfNDisplay);
                Assert.Equal("Nia", NGUITools.FindInChild<UILabel>(mira.dancerDisplay.GoName, "label").text);
            }
            finally
            {
                PlayerMgr.instance.removePlayer(2006, false, true);
            }
        }
    }
}
