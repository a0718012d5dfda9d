using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Assets.Scripts.com.game.module.RedPacket;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using UnityEngine;
using Xunit;

namespace Tests.Shop
{
    /// <summary>
    /// Red packets: a server message goes through Main's dispatch to the job's own controller and
    /// mode, as the running program joins them; requests go to a socket that keeps what was sent.
    /// </summary>
    [Collection("Main")]
    public class ShopTests
    {
        /// <summary>The game socket of the tests: keeps each request's module and command.</summary>
        class SentSocket : ISocket
        {
            public readonly List<string> sent = new List<string>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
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

        static readonly SentSocket socket = new SentSocket();

        static ShopTests()
        {
            BaseDataMgr.instance.LoadData(Data("../../data/StreamingAssets/Design/SysData.bytes"));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
        }

        static string Data(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        /// <summary>A server message M_S as the socket hands it on: [M][S] then the body.</summary>
        static void Receive(byte module, byte command, System.Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        [Fact]
        public void RedPacketBalanceReachesTheModeOnModule54AndItsInfoIsAskedFor()
        {
            AppNet.gameNet = socket;
            Singleton<RedPacketControl>.Instance.ToString();
            Receive(54, 0, ms => proto_util.writeUInt(ms, 1234));
            Assert.Equal(1234u, Singleton<RedPacketMode>.Instance.RedPacketMoney);

            Singleton<RedPacketControl>.Instance.request1();
            Assert.Equal("54_1", socket.sent[socket.sent.Count - 1]);
        }
    }
}
