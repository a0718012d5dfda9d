/*
 * Shared harness for the dungeon tests, plus tests of a few handlers that use it. Net.Setup points
 * AppNet at one long-lived Main and at SentSocket, which records each outgoing request as its
 * module and command. Receive frames a server message and hands it to Main.Dispatch. Each test
 * calls Setup and touches or calls a controller singleton. It then either looks for a request's
 * module_command string in Socket.sent or dispatches replies and reads the model they fill.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Boss;
using Com.Game.Module.LevelingPlace;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Dungeon
{
    /// <summary>
    /// The way in for the dungeon tests: one Main that the jobs' controllers register with, and a
    /// game socket that keeps each request's module and command.
    /// </summary>
    static class Net
    {
        /// <summary>
        /// Game socket for the tests: send records each request, every other member does nothing,
        /// and connected always returns true.
        /// </summary>
        public class SentSocket : ISocket
        {
            public readonly List<string> sent = new List<string>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
            /// <summary>
            /// Only the first two bytes, the module and the command, are kept and joined with an
            /// underscore; a request for module 8, command 62 is recorded as 8_62.
            /// </summary>
            public void send(MemoryStream msdata) { byte[] b = msdata.ToArray(); sent.Add(b[0] + "_" + b[1]); }
            public void setTryableNum(int num) { }
            public int getTryableNum() { return 0; }
            public void statusListener(NetStatusCallback listener) { }
            public void msgListenner(NetMsgCallback callback) { }
            public bool connected() { return true; }
            public void close() { }
            public void Update() { }
            public float GetLastReceiveDataTime() { return 0f; }
            public void ResetLastReceiveDataTime() { }
        }

        /// <summary>
        /// One socket for all tests, so sent builds up across them; assertions use Contains, or
        /// clear the list first.
        /// </summary>
        public static readonly SentSocket Socket = new SentSocket();
        /// <summary>
        /// Kept across calls, so every test dispatches through the same Main its controllers
        /// registered with.
        /// </summary>
        private static Main main;

        /// <summary>Points AppNet at this Main and socket (controllers made after it register with it), the views and
        /// the language text at the data folder's, and gives the player a job.</summary>
        public static void Setup()
        {
            // Four levels up from the build output folder to the data folder that views, bundles
            // and language text load from.
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.vo.MeVo.instance.job = 1; // a role has a job (views read rows by it)
            if (main == null)
            {
                // The Main that controllers made earlier (by another test or AppFacde) registered with.
                main = AppNet.main ?? new GameObject("Main").AddComponent<Main>();
            }
            // Set on every call because other tests, such as EffectsGoodsTests, put their own Main
            // or socket into AppNet.
            AppNet.main = main;
            AppNet.gameNet = Socket;
        }

        /// <summary>A server message M_S as the socket hands it on ([M][S] then the body), through Main's dispatch.</summary>
        public static void Receive(byte module, byte command, System.Action<MemoryStream> body)
        {
            // The stream holds exactly what the socket passes on: the two header bytes, then
            // whatever body writes.
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            // NetData is sized to the message and filled by copying, then dispatched at once, so a
            // handler's effects are visible when Receive returns.
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            main.Dispatch(data);
        }
    }

    [Collection("Engine")]
    public class DungeonTests
    {
        [Fact]
        public void LevelingPlaceInfoFillsItsModeAndTheSceneEntryAsksForIt()
        {
            Setup();
            // Asking for the leveling place sends 8_62.
            Singleton<LevelingPlaceControl>.Instance.requestLevelingPlace();
            Assert.Contains("8_62", Socket.sent);

            // The 8_62 reply: a remaining time of 600 and one reward row.
            Receive(8, 62, ms =>
            {
                proto_util.writeUShort(ms, 600);
                PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = 100001, val = 3 } });
            });
            DungeonTrainDungeonMsg_8_62 info = Singleton<LevelingPlaceMode>.Instance.Levelmsg;
            Assert.Equal((ushort)600, info.time);
            Assert.Equal(3u, info.reward[0].val);
            // EndTimestamp is the 600 plus the server clock's Timestamp as read now, which holds
            // while that clock does not move during the test.
            Assert.Equal(600 + com.game.module.SystemData.ServerTime.Instance.Timestamp, LevelingPlaceMode.EndTimestamp);
        }

        [Fact]
        public void ACopysRewardAddsItsTableRowToTheDropsAndDoublesItsExp()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            Singleton<Com.Game.Module.Copy.AwardControl>.Instance.ToString();
            com.game.vo.MeVo.instance.mapId = 20001;
            // Copy reward 8_5 with three stars; the fifth field is the double flag, and the goods
            // list carries 900000 x10 and 100001 x2.
            System.Action<byte> reward = isDouble => Receive(8, 5, ms =>
            {
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 3);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 95);
                proto_util.writeUByte(ms, isDouble);
                proto_util.writeShort(ms, 0);
                PGoodsSimple.writeLoop(ms, new List<PGoodsSimple> { new PGoodsSimple { id = 900000, count = 10 }, new PGoodsSimple { id = 100001, count = 2 } });
            });
            reward(0);
            Com.Game.Module.Copy.AwardVo award = Singleton<Com.Game.Module.Copy.AwardMode>.Instance.award;
            Assert.Equal(20001u, award.copyId);
            // The expected exp and gold follow from copy 20001's table row; the drop list holds
            // the two sent goods plus 900003, in this order.
            Assert.Equal(510u, award.exp);
            Assert.Equal(300u, award.gold);
            Assert.Equal(new uint[] { 100001, 900000, 900003 }, award.dropList.ConvertAll(g => g.id).ToArray());
            // With the flag set to 1, the expected exp goes from 510 to 1010.
            reward(1);
            Assert.Equal(1010u, Singleton<Com.Game.Module.Copy.AwardMode>.Instance.award.exp);
        }

        [Fact]
        public void AnOpenActivityIsRecordedOnceAndOnlyWhenItCanBeEntered()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            Singleton<com.game.module.StarMaze.StarMazeControl>.Instance.ToString();
            var activities = Singleton<com.game.module.Experience.ExperienceMode>.Instance.ActivityDic;
            // Removed first, so a record left by an earlier test cannot pass the check.
            activities.Remove(158);
            // 74_7 with 0 means the activity cannot be entered, so nothing is recorded; with 1,
            // activity 158 is added under its table name.
            Receive(74, 7, ms => proto_util.writeUByte(ms, 0));
            Assert.False(activities.ContainsKey(158));
            Receive(74, 7, ms => proto_util.writeUByte(ms, 1));
            Assert.Equal("Star Maze", activities[158].name);
        }

        [Fact]
        public void AnAchievementTakenWithoutAnErrorCodeMovesToTheTakenList()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            Singleton<com.game.module.Achievement.AchievementControl>.Instance.ToString();
            // Achievement info 37_1 with 1001 in the first id list and an empty second list;
            // growth.n is the 12 sent as a uint.
            Receive(37, 1, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 12);
                proto_util.writeLoopUInt(ms, new List<uint> { 1001 });
                proto_util.writeLoopUInt(ms, new List<uint>());
            });
            PAchieve growth = Singleton<com.game.module.Achievement.AchievementMode>.Instance.Info.list[0];
            Assert.Equal(12u, growth.n);
            System.Action<ushort> taken = code => Receive(37, 2, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUShort(ms, 1001);
            });
            // Error code 5 leaves 1001 in doList; code 0 then moves it to doneList.
            taken(5);
            Assert.Equal(new List<uint> { 1001 }, growth.doList);
            taken(0);
            Assert.Empty(growth.doList);
            Assert.Equal(new List<uint> { 1001 }, growth.doneList);

            // GetReward sends the take request 37_2.
            Singleton<com.game.module.Achievement.AchievementControl>.Instance.GetReward(1001);
            Assert.Contains("37_2", Socket.sent);
        }

        /// <summary>
        /// Returns this source file's path through CallerFilePath, so the data folder can be found
        /// relative to it.
        /// </summary>
        static string Here([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            return here;
        }

        [Fact]
        public void BossHomeStatesAreTheLastFloorAskedFor()
        {
            Setup();
            // The boss home controller and mode are looked up by full name in BossMode's assembly,
            // and their singletons are reached through reflection.
            System.Type control = typeof(BossMode).Assembly.GetType("Com.Game.Module.Boss.BossHomeControl");
            object boss = typeof(Singleton<>).MakeGenericType(control).GetProperty("Instance").GetValue(null);
            // Asking for floor 2 sends 127_1.
            control.GetMethod("RequestBossStates").Invoke(boss, new object[] { (byte)2 });
            Assert.Contains("127_1", Socket.sent);

            // Each 127_1 reply is for floor 2 and carries one boss with its state.
            System.Action<uint, byte> floor = (bossId, state) => Receive(127, 1, ms =>
            {
                proto_util.writeUByte(ms, 2);
                PBossHome.writeLoop(ms, new List<PBossHome> { new PBossHome { bossId = bossId, state = state } });
            });
            floor(501, 1);
            floor(502, 2);
            System.Type modeType = typeof(BossMode).Assembly.GetType("Com.Game.Module.Boss.BossHomeMode");
            object mode = typeof(Singleton<>).MakeGenericType(modeType).GetProperty("Instance").GetValue(null);
            Dictionary<uint, uint> states = (Dictionary<uint, uint>)modeType.GetField("bossStateDic").GetValue(mode);
            // Only the second reply's boss 502 remains, so a reply replaces the floor's states
            // instead of adding to them.
            Assert.Equal(new Dictionary<uint, uint> { { 502, 2 } }, states);
        }
    }
}
