/*
 * Checks that two controllers registering one command id both hear a packet that Main dispatches.
 * A fresh Main stands in AppNet.main for the test, and the old one is restored afterwards. The
 * handlers append to the static Heard list in the order they run.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.net;
using UnityEngine;
using Xunit;

namespace Tests.Core
{
    [Collection("Engine")]
    public class DispatchTests
    {
        private static readonly List<string> Heard = new List<string>();

        public class MountSideControl : BaseControl<MountSideControl>
        {
            protected override void NetListener()
            {
                AppNet.main.addCMD(16899u, data => Heard.Add("mount " + data.GetMemoryStream().ReadByte()));
            }
        }

        public class LoveSideControl : BaseControl<LoveSideControl>
        {
            protected override void NetListener()
            {
                main.addCMD(16899u, data => Heard.Add("love " + data.GetMemoryStream().ReadByte()));
            }
        }

        [Fact]
        public void ACommandTwoControllersRegisteredReachesBoth()
        {
            Main before = AppNet.main;
            GameObject host = new GameObject("main");
            Main main = host.AddComponent<Main>();
            AppNet.main = main;
            Assert.NotNull(MountSideControl.Instance);
            Assert.NotNull(LoveSideControl.Instance);
            NetData data = new NetData(3);
            // 66 * 256 + 3 = 16899, the registered id, and ReadByte then gives 9, so the id is
            // expected big-endian in the first two bytes.
            data.GetBuffer()[0] = 66;
            data.GetBuffer()[1] = 3;
            data.GetBuffer()[2] = 9;
            main.Dispatch(data);
            Object.DestroyImmediate(host);
            AppNet.main = before;
            Assert.Equal(new[] { "mount 9", "love 9" }, Heard);
        }
    }
}
