using System;
using System.Collections.Generic;
using System.IO;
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
        public readonly List<byte[]> sent = new List<byte[]>();
        public bool closed;
        public string ip { get; set; }
        public int port { get; set; }
        public void connect(string ip, int port) { this.ip = ip; this.port = port; }
        public void retryConnect() { }
        public void send(MemoryStream msdata) { sent.Add(msdata.ToArray()); }
        public void setTryableNum(int num) { }
        public int getTryableNum() { return 0; }
        public void statusListener(NetStatusCallback listener) { }
        public void msgListenner(NetMsgCallback callback) { }
        public bool connected() { return !closed; }
        public void close() { closed = true; }
        public void Update() { }
        public float GetLastReceiveDataTime() { return 0f; }
        public void ResetLastReceiveDataTime() { }
        public byte[] Last { get { return sent[sent.Count - 1]; } }
    }

    [Collection("world")]
    public class WorldTests
    {
        private static Main main;
        private readonly SentPackets net = new SentPackets();

        public WorldTests()
        {
            if (main == null)
            {
                main = new GameObject("main").AddComponent<Main>();
            }
            AppNet.main = main;
            AppNet.gameNet = net;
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
            Assert.Equal(Module_1.write_1_2("tester", 7, "").ToArray(), net.Last);
            Receive(1, 1, ms => LoginReply(ms, 0));
            Assert.True(LoginMode.Instance.PaymentOpened);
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
            LoginControl.Instance.CreateRole("Tester", 2, 1);
            Assert.Equal(Module_1.write_1_14("Tester", 2, 1).ToArray(), net.Last);
            Receive(1, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 1001); });
            Assert.Equal(Module_1.write_1_15(1001).ToArray(), net.Last);
        }

        [Fact]
        public void AMapSwitchLoadsTheSceneAndTellsTheServer()
        {
            MapControl.Instance.ToString();
            Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10000); proto_util.writeString(ms, "City"); });
            Assert.Equal(10000u, MeVo.instance.mapId);
            Assert.Equal(Module_4.write_4_3().ToArray(), net.Last);
            Assert.False(MapMode.Instance.IsFirstInToScene);
        }
    }
}
