/*
 * Drives the trade route, goddess light, escort, magic loop, gathering, system settings and
 * ranking modules end to end. Each test builds a raw server frame with Receive, hands it to Main's
 * dispatch, and then reads the module's mode, often by reflection because many controls and modes
 * are internal. Outgoing requests land in one shared SentSocket that keeps only the first two
 * bytes of each frame as "module_command", so tests compare counts or the last entry rather than
 * bodies. The static constructor loads the design tables and creates Main once before any test
 * runs. Sharing the Main collection keeps xUnit from running these tests in parallel with others
 * in that collection.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Shop
{
    /// <summary>
    /// The trade route, the rankings and the settings: a server message goes through Main's dispatch to the job's own
    /// controller and mode, as the running program joins them; requests go to a socket that keeps what was sent.
    /// </summary>
    [Collection("Main")]
    public class TradeRouteRankingSettingsTests
    {
        /// <summary>
        /// An ISocket that connects nowhere and always reports itself connected; send is the only
        /// member that keeps anything.
        /// </summary>
        class SentSocket : ISocket
        {
            public readonly List<string> sent = new List<string>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
            /// <summary>
            /// Only the header is kept, module byte then command byte. A frame starting 73, 1 is
            /// recorded as "73_1", so two requests to the same command look identical here.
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
        /// Static, so the sends of every test in this class pile up in one list; tests take a count
        /// before they act, or look only at the last entry.
        /// </summary>
        static readonly SentSocket socket = new SentSocket();

        /// <summary>
        /// Runs once, before the first test, so the design tables and Main exist for every dispatch
        /// below.
        /// </summary>
        static TradeRouteRankingSettingsTests()
        {
            // The views of the data folder (an earlier test may have pointed the engine elsewhere).
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            // The tables are found through Data, which resolves the path from this source file, so
            // the result does not depend on the folder the tests run from.
            BaseDataMgr.instance.LoadData(Data("../../data/StreamingAssets/Design/SysData.bytes"));
            // Main is made only if no earlier class made it; otherwise the existing AppNet.main is
            // reused.
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
        }

        /// <summary>
        /// CallerFilePath makes the compiler pass the calling source file's path. Resolving
        /// "../../data/..." from tests/Shop therefore reaches the data folder two levels up.
        /// </summary>
        static string Data(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        /// <summary>A server message M_S as the socket hands it on: [M][S] then the body.</summary>
        static void Receive(byte module, byte command, System.Action<MemoryStream> body)
        {
            // The frame is laid out as the socket hands it on: module byte, command byte, then the
            // body the caller writes. Receive(73, 5, ushort 1) gives the bytes 73, 5 and then the
            // two bytes of the ushort.
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            // NetData is sized to exactly the frame length, and the bytes are copied into its
            // buffer before dispatch, so the header comes first there too.
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        /// <summary>The one instance of a class the game keeps to itself (internal), by its full name.</summary>
        static object Internal(string type)
        {
            // Finds the type by full name in the game's assembly and reads its public static
            // Instance. FlattenHierarchy lets the search also find an Instance declared on a base
            // class. Tests call this on a control and drop the result, only to bring that control
            // into being before its message arrives.
            return typeof(Main).Assembly.GetType(type).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        }

        static object Get(object target, string member)
        {
            PropertyInfo property = target.GetType().GetProperty(member);
            // Reads a public property if there is one and otherwise a public field of the same
            // name, so tests can name either kind of member; a name that matches neither throws.
            return property != null ? property.GetValue(target) : target.GetType().GetField(member).GetValue(target);
        }

        [Fact]
        public void ACaravanReachesTheModeAndAStartedLoadAsksForItAgain()
        {
            // Set again in each test because another test class may have pointed AppNet.gameNet at
            // its own socket.
            AppNet.gameNet = socket;
            Internal("Assets.Scripts.com.game.module.SilkRoad.SilkRoadControl");
            object mode = Internal("Assets.Scripts.com.game.module.SilkRoad.SilkRoadMode");
            MeVo.instance.Id = 1001;
            // The body is a zero view flag, then one caravan for the player's own id 1001 with
            // status 3, carrying 20 of a single good at box position 1.
            Receive(73, 1, ms =>
            {
                proto_util.writeUByte(ms, 0);   // no view
                new PCustomDataType.PSilkRoads { roleId = 1001, status = 3, boxes = { new PCustomDataType.PSilkRoadsBox { pos = 1, goodsId = 100001, num = 20 } } }.write(ms);
            });
            Assert.True((bool)Get(mode, "IsCD"));
            // Caravans are keyed by role id, so entry 1001 is the player's own.
            Assert.Equal(20u, ((Dictionary<ulong, PCustomDataType.PSilkRoads>)Get(mode, "dicInfo"))[1001].boxes[0].num);

            // Counted here because the static socket still holds the sends of earlier tests.
            int before = socket.sent.Count;
            Receive(73, 5, ms => proto_util.writeUShort(ms, 1));   // refused: nothing asked
            Assert.Equal(before, socket.sent.Count);
            // Code 0 is the accepted case: the mode is expected to ask for the caravan info again.
            // That request shows up as a "73_1" among the sends made after the count was taken.
            Receive(73, 5, ms => proto_util.writeUShort(ms, 0));
            Assert.Contains("73_1", socket.sent.GetRange(before, socket.sent.Count - before));
        }

        [Fact]
        public void TheMapsLinesReachTheSettingsAndARefusedSwitchKeepsTheLine()
        {
            AppNet.gameNet = socket;
            // ToString only touches the singleton, so its control exists before the reply comes.
            Singleton<Com.Game.Module.SystemSetting.SystemSettingControl>.Instance.ToString();
            Com.Game.Module.SystemSetting.SystemSettingMode mode = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance;
            mode.RequestMy_instance();
            Assert.Equal("4_32", socket.sent[socket.sent.Count - 1]);
            // The reply gives the current line, 102, and the line list out of order: 103, 101,
            // 102.
            Receive(4, 32, ms => { proto_util.writeUInt(ms, 102); proto_util.writeLoopUInt(ms, new List<uint> { 103, 101, 102 }); });
            Assert.Equal(102u, mode.My_instance);
            Assert.Equal(2, mode.getListNum(mode.My_instance));   // the lines in order: 101, 102, 103

            // A switch reply with a nonzero code must leave the line at 102; only code 0 moves it
            // to 103.
            Receive(4, 33, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 103); });
            Assert.Equal(102u, mode.My_instance);
            Receive(4, 33, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 103); });
            Assert.Equal(103u, mode.My_instance);

            // Settings arrive as two parallel lists, ids 1 and 2 with values 1 and 0, so the
            // setting at 2 reads 0.
            Receive(11, 1, ms => { proto_util.writeLoopUInt(ms, new List<uint> { 1, 2 }); proto_util.writeLoopUInt(ms, new List<uint> { 1, 0 }); });
            Assert.Equal(0u, mode.AllSeting[2]);
        }

        [Fact]
        public void TheGoddesssLightReachesTheModeAndItsIconShowsOnlyWhileTheMainCitysLightLasts()
        {
            Internal("Assets.Scripts.com.game.module.GodnessLight.GoddessLightControl");
            object mode = Internal("Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode");
            MethodInfo icon = mode.GetType().GetMethod("IsShowMainViewIcon");
            // The player's level is set before the light messages arrive.
            MeVo.instance.Level = 40;
            // 75_1 opens light type 3 with 600 seconds left. 75_2 then brings that light's info
            // with 5000 exp and both trailing flags at 0.
            Receive(75, 1, ms => { proto_util.writeUByte(ms, 3); proto_util.writeUInt(ms, 600); });
            Receive(75, 2, ms => { proto_util.writeUByte(ms, 3); proto_util.writeUInt(ms, 600); proto_util.writeUInt(ms, 5000); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0); });
            Assert.Equal(5000u, Get(mode, "exp"));
            Assert.True((bool)icon.Invoke(mode, null));
            Receive(75, 1, ms => { proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); });   // over
            Assert.False((bool)icon.Invoke(mode, null));
        }

        [Fact]
        public void TheBlessingsTimeLeftDropsOneSecondASecondHoweverOftenItsInfoComes()
        {
            Internal("Assets.Scripts.com.game.module.GodnessLight.GoddessLightControl");
            object mode = Internal("Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode");
            // GoddnessLightInfoMsg_75_2: the normal light (1), 600 s of blessing left, no exp, praying (1), no couple bonus.
            System.Action<byte> info = praying => Receive(75, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 600); proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, praying); proto_util.writeUByte(ms, 0); });
            // The same info is sent twice so that the test checks the countdown still loses one
            // second per second, not one per message.
            info(1);
            info(1);
            AppNet.main.enabled = false;   // the frames below run the timers, not the game's start
            // Frames run until the time left moves off 600 or three seconds pass, whichever comes
            // first. The short sleeps let real time advance between frames.
            for (System.DateTime end = System.DateTime.UtcNow.AddSeconds(3); (uint)Get(mode, "blessLeftTime") == 600 && System.DateTime.UtcNow < end; )
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
            AppNet.main.enabled = true;
            // Exactly 599: two running timers would have taken off two seconds.
            Assert.Equal(599u, Get(mode, "blessLeftTime"));
            info(0);   // the prayer over: its timers stop
        }

        [Fact]
        public void TheEscortsCountsReachTheModeAndARefusedStartKeepsThem()
        {
            Internal("Assets.Scripts.com.game.module.Convoy.ConvoyControl");
            object mode = Internal("com.game.module.Convoy.ConvoyMode");
            com.game.vo.MeVo.instance.mapId = 10001;   // on a city map, where an escort's end closes the battle view
            // The 85_1 body is a zero byte, a zero uint, then four counts 2, 3, 2, 1. The test
            // expects the escort count left at 3 and the rob count left at 2.
            Receive(85, 1, ms => { proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); foreach (byte b in new byte[] { 2, 3, 2, 1 }) proto_util.writeUByte(ms, b); });
            Assert.Equal((byte)3, Get(mode, "ConvoyTimesLeft"));
            Assert.Equal((byte)2, Get(mode, "RobTimesLeft"));
            // A start reply with code 5 must leave the escort count at 3.
            Receive(85, 4, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 4); proto_util.writeUByte(ms, 2); });
            Assert.Equal((byte)3, Get(mode, "ConvoyTimesLeft"));
        }

        [Fact]
        public void TheMagicLoopsReachTheModeAndARefusedUpgradeKeepsThePointsLevel()
        {
            Internal("Assets.Scripts.com.game.module.MagicLoop.MagicLoopControl");
            object mode = Internal("Assets.Scripts.com.game.module.MagicLoop.MagicLoopMode");
            // Reads the level that GetMagicPointInfo returns for the arguments 1 and 1.
            System.Func<ushort> level = () => ((PCustomDataType.PMagicPoint)mode.GetType().GetMethod("GetMagicPointInfo").Invoke(mode, new object[] { (ushort)1, (byte)1 })).lvl;
            // Writes a list of one point, id 1, at the given level.
            System.Action<MemoryStream, ushort> points = (ms, lvl) => PCustomDataType.PMagicPoint.writeLoop(ms, new List<PCustomDataType.PMagicPoint> { new PCustomDataType.PMagicPoint { id = 1, lvl = lvl } });
            // The full list sets point 1 to level 3.
            Receive(106, 1, ms => { proto_util.writeShort(ms, 1); proto_util.writeUShort(ms, 1); points(ms, 3); });
            Assert.Equal(3, level());
            // An upgrade reply with code 5 carries level 4 but must not apply it; the same reply
            // with code 0 does.
            Receive(106, 2, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUShort(ms, 1); points(ms, 4); });
            Assert.Equal(3, level());
            Receive(106, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 1); points(ms, 4); });
            Assert.Equal(4, level());
        }

        [Fact]
        public void AStartedGatheringStartsTheBarAndARefusedOneStopsItAndIsMarked()
        {
            Singleton<CollectControl>.Instance.ToString();
            CollectMode mode = Singleton<CollectMode>.Instance;
            List<string> events = new List<string>();
            // Each update is kept as "code:param", so the test checks both the order and the
            // payload.
            mode.dataUpdatedWithParam += (sender, code, param) => events.Add(code + ":" + param);
            // Reset because the singleton keeps the flag from earlier tests.
            mode.isCollect = false;
            // With code 0 and param 7 the flag stays false; with code 5 and param 8 it turns true.
            Receive(62, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 7); });
            Assert.False(mode.isCollect);
            Receive(62, 1, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 8); });
            Assert.True(mode.isCollect);
            // Update 38 is expected for the accepted reply with its 7, then update 39 for the
            // refused one with its 8.
            Assert.Equal(new List<string> { "38:7", "39:8" }, events);
        }

        [Fact]
        public void ARefusedRankingPageLeavesTheLastOne()
        {
            AppNet.gameNet = socket;
            Singleton<Com.Game.Module.TopList.RankControl>.Instance.ToString();
            object rankMode = Internal("Com.Game.Module.TopList.RankMode");
            // Two pages for the same ranking type, 3: first an accepted one (code 0), then a
            // refused one (code 5).
            foreach (ushort code in new ushort[] { 0, 5 })
            {
                Receive(20, 1, ms =>
                {
                    proto_util.writeUShort(ms, code);
                    proto_util.writeUShort(ms, 3);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUShort(ms, 0);          // no rows
                    // Own place is code + 7: 7 for the accepted page and 12 for the refused one.
                    // Reading 7 afterwards shows the refused page was not stored.
                    proto_util.writeUShort(ms, (ushort)(code + 7));   // own place
                    proto_util.writeBool(ms, true);
                });
            }
            Assert.Equal(7, ((RankInfoMsg_20_1)rankMode.GetType().GetMethod("GetRankInfo").Invoke(rankMode, new object[] { (ushort)3 })).pos);
        }
    }
}
