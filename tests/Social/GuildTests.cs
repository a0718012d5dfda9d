using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// Guild and faction wars: each server message goes through Main's dispatch to the
    /// job's controller and mode; requests go to a socket that keeps what was sent.
    /// </summary>
    [Collection("Main")]
    public partial class GuildTests
    {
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

        readonly SentSocket socket = new SentSocket();

        public GuildTests()
        {
            // The views of the data folder (an earlier test may have pointed the engine elsewhere).
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = socket;
        }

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

        /// <summary>Creates an internal controller as AppFacde does, so it registers its commands.</summary>
        static void Start(string control)
        {
            System.Type type = typeof(Main).Assembly.GetType(control);
            typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
        }
    }
}
