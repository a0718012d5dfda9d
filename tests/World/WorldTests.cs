/*
 * Checks login, role creation and entry, the login button's guards and a map switch against the
 * bytes the client sends, which SentPackets records in place of the socket. Each test instance
 * points the engine at the data folder, sets the debug field and loads the tables, then sends a
 * team quit; Dispose restores the debug field. Server replies go in through Receive, whose handler
 * runs before it returns. Outgoing requests are compared with the Module_* writers' bytes, either
 * through Last or by searching sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game;
using com.game.module.login;
using com.game.module.map;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    // Keeps what the client sends, in place of the connection to the server.
    public class SentPackets : ISocket
    {
        /// <summary>
        /// Every send's bytes in order; Last is the newest, and reading it before anything is sent
        /// throws because the index is -1.
        /// </summary>
        public readonly List<byte[]> sent = new List<byte[]>();
        public bool closed;
        public string ip { get; set; }
        public int port { get; set; }
        /// <summary>
        /// Only records the target; ip stays null until the client connects, which the login button
        /// test relies on.
        /// </summary>
        public void connect(string ip, int port) { this.ip = ip; this.port = port; }
        public void retryConnect() { }
        public void send(MemoryStream msdata) { sent.Add(msdata.ToArray()); }
        public void setTryableNum(int num) { }
        public int getTryableNum() { return 0; }
        public void statusListener(NetStatusCallback listener) { }
        public void msgListenner(NetMsgCallback callback) { }
        /// <summary>
        /// Counts as connected until close is called; a closed connection is how a rejected login
        /// shows here.
        /// </summary>
        public bool connected() { return !closed; }
        public void close() { closed = true; }
        public void Update() { }
        public float GetLastReceiveDataTime() { return 0f; }
        public void ResetLastReceiveDataTime() { }
        public byte[] Last { get { return sent[sent.Count - 1]; } }
    }

    [Collection("world")]
    public class WorldTests : IDisposable
    {
        private static Main main;
        private readonly SentPackets net = new SentPackets();

        public WorldTests()
        {
            // The controllers register with the Main there is when they are made (another test's
            // too): dispatch through that one.
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            // The views and the server list of the data folder.
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            // Each instance gets a new empty temp file for stored preferences.
            PlayerPrefs.filePath = Path.GetTempFileName();
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            // The code's debug path, as the player's --debug 0 gives it.
            shippedDebug = DebugField.GetValue(null);
            DebugField.SetValue(null, 0);
            // The config tables and the map file of the data folder (another test may have loaded its
            // own), before the controllers as Main loads them.
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            com.game.manager.BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // A player just logged in is in no team (an earlier test may have left one): the server's quit, 50_3.
            com.game.module.Team.TeamControl.Instance.ToString();
            Receive(50, 3, ms => proto_util.writeUByte(ms, 0));
        }

        /// <summary>
        /// Looked up once by reflection, because debug is a private static field of AppStart; being
        /// static, its value is shared by the whole program.
        /// </summary>
        private static readonly System.Reflection.FieldInfo DebugField = typeof(com.game.start.AppStart).GetField("debug", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        private readonly object shippedDebug;

        // The switch goes back as shipped for the tests of the start.
        public void Dispose()
        {
            // xUnit calls Dispose after each test, so the 0 set in the constructor is undone even
            // when an assert fails.
            DebugField.SetValue(null, shippedDebug);
        }

        // A server message [M][S][body] through Main's dispatch.
        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        /// <summary>
        /// A 1_1 reply: result code, three flags, the number 1, the account name and empty trailing
        /// fields. Only the code differs between tests: 0 turns PaymentOpened on, while 3 closes
        /// the connection and leaves it off.
        /// </summary>
        private static void LoginReply(MemoryStream ms, ushort code)
        {
            proto_util.writeUShort(ms, code);
            proto_util.writeBool(ms, false);
            proto_util.writeBool(ms, true);
            proto_util.writeBool(ms, false);
            proto_util.writeUInt(ms, 1);
            proto_util.writeString(ms, "tester");
            proto_util.writeShort(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeShort(ms, 0);
        }

        [Fact]
        public void LoginSendsTheAccountAndEntersWithTheFirstListedRole()
        {
            LoginMode.Instance.userName = "tester";
            LoginMode.Instance.serverId = 7;
            LoginControl.Instance.SendLogin();
            // SendLogin writes 1_2 from userName and serverId, with an empty third field.
            Assert.Equal(Module_1.write_1_2("tester", 7, "").ToArray(), net.Last);
            Receive(1, 1, ms => LoginReply(ms, 0));
            Assert.True(LoginMode.Instance.PaymentOpened);
            // The 1_2 reply carries code 0, a version, two numbers and one role, 1001; the client
            // answers by entering with it through 1_15.
            Receive(1, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeString(ms, "1.0");
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 1);
                new PCustomDataType.PRole { id = 1001, name = "Tester", job = 1, lvl = 3 }.write(ms);
            });
            Assert.Equal(Module_1.write_1_15(1001).ToArray(), net.Last);
        }

        [Fact]
        public void ARejectedLoginClosesTheConnectionAndOpensNothing()
        {
            LoginMode.Instance.PrepareTestLogin();
            Receive(1, 1, ms => LoginReply(ms, 3));
            Assert.True(net.closed);
            Assert.False(LoginMode.Instance.PaymentOpened);
        }

        [Fact]
        public void ACreatedRoleEntersTheGame()
        {
            // The request is 1_14 with the same name and numbers. The 1_3 answer, code 0 with the
            // new id as a ulong, is followed by the same 1_15 entry that the login path sends.
            LoginControl.Instance.CreateRole("Tester", 2, 1);
            Assert.Equal(Module_1.write_1_14("Tester", 2, 1).ToArray(), net.Last);
            Receive(1, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 1001); });
            Assert.Equal(Module_1.write_1_15(1001).ToArray(), net.Last);
        }

        // The login view built from its placeholder, its server taken from the data folder's list.
        private static LoginView OpenLoginView()
        {
            LoginView view = Singleton<LoginView>.Instance;
            view.OpenView();
            // At most 30 frames, until the view holds a ServerInfo.
            for (int i = 0; i < 30 && view.Info == null; i++)
            {
                EngineLoop.Frame();
            }
            return view;
        }

        private static void ClickLogin(LoginView view, string name)
        {
            view.FindInChild<UIInput>("denglu/inp_account").value = name;
            // The click handler is called with null as its sender.
            view.FindInChild<Button>("denglu/btn_daanniu2").onClick(null);
        }

        [Fact]
        public void TheLoginButtonRefusesAnEmptyNameAndClosedServersOutsideTestMode()
        {
            LoginView view = OpenLoginView();
            Assert.Equal("127.0.0.1", view.Info.IP);
            // An empty name never reaches connect, so ip stays null.
            ClickLogin(view, "");
            Assert.Null(net.ip);
            // A closed server and one about to open are refused in turn; the single check after
            // both shows that neither connected.
            view.Info.State = ServerInfo.SERVER_STATE_CLOSE;
            ClickLogin(view, "tester");
            view.Info.State = ServerInfo.SERVER_STATE_PREPARE_OPEN;
            ClickLogin(view, "tester");
            Assert.Null(net.ip);
            // Test mode is switched off again before the asserts, so a failing assert cannot leave
            // it on for other tests.
            ServerListInfo.IsTest = true;
            ClickLogin(view, "tester");
            ServerListInfo.IsTest = false;
            Assert.Equal("127.0.0.1", net.ip);
            Assert.Equal(7001, net.port);
            Assert.Equal("tester", LoginMode.Instance.userName);
        }

        [Fact]
        public void AMapSwitchLoadsTheSceneAndTellsTheServer()
        {
            MapControl.Instance.ToString();
            Com.Game.Module.Role.RoleControl.Instance.ToString();
            // 4_1 with code 0, map 10000 and its name; the id goes into MeVo at once.
            Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10000); proto_util.writeString(ms, "City"); });
            Assert.Equal(10000u, MeVo.instance.mapId);
            // The scene-loaded 4_3, then (first scene) InitAfterIntoScene's requests after it.
            int loaded = -1;
            // Up to 500 frames with a 10 ms pause each, about five seconds plus frame time. All
            // sent packets are searched, since requests may already follow 4_3 when it is found.
            for (int frame = 0; frame < 500 && loaded < 0; frame++)
            {
                // SequenceEqual compares contents; comparing the arrays with == or Equals would
                // match only the same instance.
                loaded = net.sent.FindIndex(p => p.AsSpan().SequenceEqual(Module_4.write_4_3().ToArray()));
                if (loaded < 0)
                {
                    EngineLoop.Frame();
                    System.Threading.Thread.Sleep(10); // a view the scene load opens may be read in the background
                }
            }
            Assert.True(loaded >= 0);
            // A packet after 4_3 must exist, and the first-entry flag must already be cleared.
            Assert.True(net.sent.Count > loaded + 1);
            Assert.False(MapMode.Instance.IsFirstInToScene);
            // The player's role (3_1) into MeVo; the role entering with its id is the hero.
            Receive(3, 1, ms => new PCustomDataType.PRoleAttr { id = 1001, name = "Tester", level = 12, job = 1 }.write(ms));
            Assert.Equal("Tester", MeVo.instance.Name);
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PCustomDataType.PMapRole { id = 1001, name = "Tester" }.write(ms); });
            // Assert.Same checks identity: the map's me carries MeVo.instance itself, not a copy.
            Assert.Same(MeVo.instance, AppMap.Instance.me.Vo);
        }
    }
}
