using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using com.net;
using PCustomDataType;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.Map
{
    /// <summary>
    /// The field map of the wild kind (Green Field, type 4 subtype 1) as the HUD opens on it, and the task list of a
    /// hero past the special task's level, through Main's dispatch with the data folder's tables, map file and placeholders.
    /// </summary>
    [Collection("Main")]
    public class FieldMapTests : IDisposable
    {
        static readonly SentPackets net = new SentPackets();
        static readonly System.Reflection.FieldInfo DebugField = typeof(com.game.start.AppStart).GetField("debug", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        readonly object shippedDebug = DebugField.GetValue(null);

        static FieldMapTests()
        {
            string data = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data"));
            Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
            Resources.folder = Path.Combine(data, "Resources");
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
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
            Singleton<TaskControl>.Instance.ToString();
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            Singleton<Com.Game.Module.Activity.ActivityControl>.Instance.ToString();
        }

        // The debug path, the world's hero of level 12 and its tasks (main task 10001 under way), in the world already.
        public FieldMapTests()
        {
            DebugField.SetValue(null, 0);
            Singleton<MapMode>.Instance.IsFirstInToScene = false;
            AppNet.gameNet = net;
            Hero(12);
            // What the HUD reads as it opens, as the world's script sends it: no login activity (29_43), the login
            // days (29_0), no team (50_3).
            Receive(29, 43, ms => proto_util.writeShort(ms, 0));
            Receive(29, 0, ms => { proto_util.writeUByte(ms, 3); proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); });
            Receive(50, 3, ms => proto_util.writeUByte(ms, 0));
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
        }

        public void Dispose()
        {
            Hero(12);
            ViewManager.CloseAllView(true);
            Singleton<MainTrailer>.Instance.CloseView();
            DebugField.SetValue(null, shippedDebug);
        }

        // RoleInfoMsg_3_1: the player's role at the level given.
        static void Hero(ushort level)
        {
            Receive(3, 1, ms => new PRoleAttr { id = 1001, name = "Tester", level = level, job = 1, attr = new PBaseAttr { hpCur = 1000, hpFull = 1000 } }.write(ms));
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

        static void Frames(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }

        // The server's 4_1 to mapId, the scene's load until the client tells the server (4_3), then the hero on it (4_4).
        static void Enter(uint mapId)
        {
            net.sent.Clear();
            Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, mapId); proto_util.writeString(ms, "map"); });
            Frames(() => net.sent.Exists(p => p[0] == 4 && p[1] == 3));
            Assert.Contains(net.sent, p => p[0] == 4 && p[1] == 3);
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PMapRole { id = 1001, name = "Tester", level = 12, job = 1, x = 20, y = 20, hp = 1000, hpFull = 1000 }.write(ms); });
            Frames(() => AppMap.Instance.me != null && AppMap.Instance.me.Controller != null);
        }

        [Fact]
        public void TheFieldMapIsWildAndTheHudOpensTheTrailerOnItNotInTheTown()
        {
            Enter(10001);
            Assert.False(MapParser.Instance.IsWildMap);
            Assert.False(Singleton<MainTrailer>.Instance.IsOpened);

            Enter(10002);
            Assert.True(MapParser.Instance.IsWildMap);
            MainTrailer trailer = Singleton<MainTrailer>.Instance;
            Assert.True(trailer.IsOpened);
            // The first function not yet reached at level 12 with the main task 10001: the wings (row 9, level 20).
            Assert.True(trailer.FindChild("trumpwakeup").activeSelf);
            Assert.Equal("Wings", trailer.FindInChild<UILabel>("trumpwakeup/name").text);
            Assert.Equal("Opens at level 20", trailer.FindInChild<UILabel>("view/lab_txt").text);
        }

        [Fact]
        public void AHeroOfLevel70HasTheSpecialTaskInHisTaskList()
        {
            Hero(70);
            TaskVo special = Singleton<TaskModel>.Instance.GetTaskNavigatorList().Find(t => t.TaskId == TaskModel.SpecialTaskId);
            Assert.NotNull(special);
            Assert.Equal(2u, special.order);
        }
    }
}
