/*
 * Runs the fortune cat's diamond and gold flows end to end. Each test instance shares one Main,
 * uses a packet recorder as the game network, and loads the data folder's language text and system
 * tables. Tests then feed hand-built server messages through Main's dispatch and check mode flags,
 * sent requests and view labels. Receive frames each message as two header bytes followed by the
 * body the caller writes, so a body's field order must match the message's reader exactly. Views
 * load in the background, so tests pump EngineLoop frames with short sleeps until the view reports
 * itself open before reading its labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.Fortunecat;
using com.game.module.SystemData;
using com.game.module.test;
using com.net;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.Shop
{
    /// <summary>
    /// The fortune cat's diamond page. 29_120 through Main's dispatch opens the round; the HUD's gold button
    /// (CommonMode.OpenPanel(388)) then opens Fortunecatview on it, built from the data folder's placeholder and text.
    /// </summary>
    [Collection("fortune-cat")]
    public class FortuneCatDiamondTests
    {
        /// <summary>
        /// Static, so every instance of the test class shares one Main. The constructor reuses
        /// AppNet.main when another test or class has already set it, instead of adding a new
        /// GameObject each time.
        /// </summary>
        private static Main main;
        /// <summary>
        /// A fresh recorder per test instance. The assertions read its Last packet, whose first two
        /// bytes are the module and command of the newest request.
        /// </summary>
        private readonly SentPackets net = new SentPackets();

        public FortuneCatDiamondTests()
        {
            // Only the first construction in the process adds a Main component; later ones pick up
            // the one already stored in AppNet.main.
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            // Requests that controls send while a test runs land in this recorder rather than
            // going out on a connection.
            AppNet.gameNet = net;
            // The relative path climbs four levels from the test binaries' output folder to the
            // repository's data folder, so it depends on how deep the build output sits.
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            // Each instance points player prefs at a new temporary file, so preferences stored by
            // one test are not read back by the next.
            PlayerPrefs.filePath = Path.GetTempFileName();
            // Language text is loaded before any view is built, since the labels checked below
            // show localized strings.
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            // The system tables are reloaded from the same SysData file on every construction.
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            // The view root is created only when no earlier test has set it, so one root object is
            // shared rather than replaced.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
        }

        /// <summary>
        /// Frames a server message as the socket would hand it over: module byte, command byte,
        /// then whatever body writes. For example, Receive(29, 120, ...) yields [29][120][body].
        /// </summary>
        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            // NetData is sized to the exact byte count and filled by copying, so its buffer holds
            // the message and nothing more.
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            // The assertions come right after Receive returns, so the tests rely on Dispatch
            // handling the message, and sending any follow-up request, before it returns.
            main.Dispatch(data);
        }

        /// <summary>
        /// Finds a child by its slash-separated path under go and returns that child's UILabel
        /// text. A wrong path makes Find return null, and the test then fails with a null reference
        /// rather than a failed assertion.
        /// </summary>
        private static string Text(GameObject go, string path)
        {
            return go.transform.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheRoundPushedOpensTheFortuneCatOnItsDiamondPage()
        {
            // Touching the instance makes sure the control exists before the round message is
            // dispatched.
            FortunecatControl.Instance.ToString();
            // Fixes the current time at 1700000000, which lies between the round's start
            // 1699990000 and its end 1700086400 written below.
            ServerTime.Instance.Timestamp = 1700000000;
            // GiftLuckyCatInfoMsg_29_120: round 1 until a day later, 2 of 10 draws, three prices, eight rates.
            Receive(29, 120, ms =>
            {
                // The leading short counts the rounds. The one round follows as five uints: id 1,
                // start, end, draws used 2 and the maximum 10.
                proto_util.writeShort(ms, 1);
                foreach (uint v in new uint[] { 1, 1699990000, 1700086400, 2, 10 })
                {
                    proto_util.writeUInt(ms, v);
                }
                // Each list is written as a short count followed by its entries. A count that
                // disagrees with the entries would make the reader take the following fields from
                // the wrong bytes.
                proto_util.writeShort(ms, 3);
                foreach (uint price in new uint[] { 100, 500, 1000 })
                {
                    proto_util.writeUInt(ms, price);
                }
                proto_util.writeShort(ms, 8);
                foreach (uint rate in new uint[] { 10000, 12000, 15000, 20000, 25000, 30000, 50000, 100000 })
                {
                    // Every rate row pairs the same item id with a rate. The page labels checked
                    // below show the first rate, 10000, as 1 and the last, 100000, as 10.
                    proto_util.writeUInt(ms, 900001);
                    proto_util.writeUInt(ms, rate);
                }
            });
            // The round alone turns the diamond page on; no view is open yet.
            Assert.True(FortunecatMode.Instance.IsOpenDiam);
            // Handling the round sends a 29_122 request for its log at once, so that request is
            // the last packet at this point.
            Assert.Equal(new byte[] { 29, 122 }, new[] { net.Last[0], net.Last[1] }); // the round's log asked

            // Panel 388 is the one the HUD's gold button opens. Here it brings up Fortunecatview
            // on its diamond page.
            Singleton<CommonMode>.Instance.OpenPanel(388);
            // Polls up to 200 frames with 5 ms sleeps until the diamond page reports open. One
            // more frame runs after the loop before any label is read.
            for (int i = 0; i < 200 && !FortunecatDiamView.Instance.IsOpened; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            EngineLoop.Frame();
            GameObject cat = Fortunecatview.Instance.gameObject;
            Assert.Equal("钻石祈福", Text(cat, "title/txt"));
            // Only the diamond page is shown; the gold page stays closed.
            Assert.False(FortunecatGoldView.Instance.IsOpened);
            Assert.Equal("1倍", Text(cat, "diam/choujiang/items/0/desc"));
            Assert.Equal("10倍", Text(cat, "diam/choujiang/items/7/desc"));
            // The maximum of 10 from the round appears in the limit text.
            Assert.Equal("活动期间最多可祈福[09c600]10[-]次", Text(cat, "diam/bg/Label"));
            // The round's maximum of 10 minus the 2 draws used leaves 8, shown at the end of the
            // times label.
            Assert.EndsWith("8[-]", Text(cat, "diam/choujiang/times"));
            // Opening the page requests the round again (29_120), which replaces the earlier
            // 29_122 as the last packet.
            Assert.Equal(new byte[] { 29, 120 }, new[] { net.Last[0], net.Last[1] }); // the page asks for its round
            // Closing the view keeps the shared singleton from staying open into other tests.
            Fortunecatview.Instance.CloseView();
        }

        // A ten-spin that gives one reward (one spin left): the reward view lets itself be closed once its icon lands.
        [Fact]
        public void TheRewardViewOfOneRewardCanBeClosed()
        {
            // Creates the control before the pool list (79_5) and the spin result (79_6) are
            // dispatched.
            FortunecatControl.Instance.ToString();
            // One pool, id 1, holding 88888, with 1 spin left out of 10.
            PCustomDataType.PGoldRoulette pool = new PCustomDataType.PGoldRoulette { id = 1, times = 1, pool = 88888, maxTimes = 10 };
            Receive(79, 5, ms => PCustomDataType.PGoldRoulette.writeLoop(ms, new List<PCustomDataType.PGoldRoulette> { pool }));
            // DivineDrawGoldRouletteMsg_79_6: the last spin, one reward of 20000 gold.
            List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple> { new PCustomDataType.PGoodsSimple { id = 900003, count = 20000 } };
            // The body is: code 0 (accepted), pool id 1, a byte 3, three zero counters, the 20000
            // won and the pool's new amount 68888 (88888 − 20000), then the one reward.
            Receive(79, 6, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 1);
                proto_util.writeUByte(ms, 3);
                foreach (ushort left in new ushort[] { 0, 0, 0 })
                {
                    proto_util.writeUShort(ms, left);
                }
                proto_util.writeUInt(ms, 20000);
                proto_util.writeUInt(ms, 68888);
                PCustomDataType.PGoodsSimple.writeLoop(ms, reward);
                for (int i = 0; i < 4; i++) proto_util.writeShort(ms, 0);   // grand and bless rewards, winners, log
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 0);
            });
            // The money bar the view shows once closing is allowed (the HUD's, here on its own).
            com.game.module.main.MoneyView.Instance.OpenView();
            FortunecatRewardView view = FortunecatRewardView.Instance;
            // The view is opened directly with the reward list rather than by the spin message.
            view.OpenView(reward);
            // The icon flies in for 0.2 s, closing is allowed 1 s after it lands.
            for (int i = 0; i < 400 && view.IsOpened; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(10);
                // The null check keeps the click from running while the view has no GameObject.
                if (view.gameObject != null && i % 20 == 19)
                {
                    UICamera.Notify(view.gameObject.transform.Find("btn_ok").gameObject, "OnClick", null);
                }
            }
            Assert.False(view.IsOpened);
            // Closes the money bar that this test opened on its own.
            com.game.module.main.MoneyView.Instance.CloseView();
        }
    }
}
