/*
 * Pumps engine frames by hand to check two things. A type 3 flower drop stays open for its
 * effect's length and sends a pick request when a flower is clicked. The goods-gained popup opens
 * for a treasure gain only after the first goods info. The constructor runs before each test: it
 * wires AppNet to a Main and a packet recorder, loads language text, tables and map data, and
 * builds the flower and goods controllers so their handlers exist. Receive dispatches messages,
 * Frames pumps the loop until a condition holds, and Goods writes a one-entry goods list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts.com.game.module.Flower;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Role;
using Proto;
using Tests.World;
using UnityEngine;
using Xunit;

namespace Tests.EffectsTips
{
    /// <summary>
    /// An effect's length (the flowers' type 3 drop closes when effect 20045 has played) and the goods-gained popup
    /// after the first goods info, through Main's dispatch with the data folder's tables and placeholders.
    /// </summary>
    public class EffectsGoodsTests
    {
        private readonly SentPackets net = new SentPackets();

        public EffectsGoodsTests()
        {
            // Reuses a Main made earlier by any test, so handlers registered on it stay reachable.
            AppNet.main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.gameNet = net;
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            BaseDataMgr.instance.LoadMapData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/MapData.bytes")));
            com.game.module.ViewTree.go = com.game.module.ViewTree.go ?? new GameObject("viewtree");
            Singleton<FlowerControl>.Instance.ToString();
            Singleton<GoodsControl>.Instance.ToString();
        }

        /// <summary>
        /// Same framing as Net.Receive: module and command bytes, then the body, copied into a
        /// NetData and dispatched at once.
        /// </summary>
        private static void Receive(byte module, byte sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, module);
            proto_util.writeUByte(ms, sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            AppNet.main.Dispatch(data);
        }

        // Frames until done, at most ten seconds (bundles are read in the background).
        private static void Frames(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                EngineLoop.Frame();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// A one-entry list: a count of 1 as a short, then the id, the amount and a trailing zero
        /// byte.
        /// </summary>
        private static void Goods(MemoryStream ms, uint id, uint count)
        {
            proto_util.writeShort(ms, 1);
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, count);
            proto_util.writeUByte(ms, 0);
        }

        [Fact]
        public void AType3FlowerDropStaysOpenUntilItsEffectsLengthAndAPickedFlowerSends52_10()
        {
            MeVo.instance.mapId = 10001;
            FlowerDropView view = Singleton<FlowerDropView>.Instance;
            float opened = 0f;
            try
            {
                // FlowerEffectMsg_52_9: effect 7, type 3, from Bob, three potions (at least one for each flower).
                Receive(52, 9, ms =>
                {
                    proto_util.writeUInt(ms, 7);
                    proto_util.writeUByte(ms, 3);
                    proto_util.writeUInt(ms, 99);
                    proto_util.writeULong(ms, 3002);
                    proto_util.writeString(ms, "Bob");
                    proto_util.writeULong(ms, 1001);
                    proto_util.writeString(ms, "Tester");
                    proto_util.writeString(ms, "For you");
                    proto_util.writeUByte(ms, 1);
                    Goods(ms, 100001, 3);
                });
                // The opening time is taken in game time once the view's object exists, and the
                // length checks below measure from it.
                Frames(() => view.gameObject != null);
                opened = Time.time;
                // The effect is loaded in the background too: the view stays open after it (at once before its length).
                Frames(() => GameObject.Find("20045(Clone)") != null);
                Assert.NotNull(GameObject.Find("20045(Clone)"));
                Assert.True(view.IsOpened);

                Time.timeScale = 5f; // game time five times the real clock's (a slow frame may jump a second of it)
                GameObject flower = view.gameObject.transform.Find("flower/0").gameObject;
                Frames(() => flower.activeSelf);
                AppNet.gameNet = net; // Main's start, run in the frames when it is new, puts its own socket there
                UICamera.Notify(flower, "OnClick", null);
                // Only the first ten bytes of the last packet are compared, starting with module
                // 52 and command 10.
                Assert.Equal(new byte[] { 52, 10, 0, 0, 0, 7, 0, 1, 0x86, 0xA1 }, net.sent.Last().Take(10).ToArray());

                // Ten game seconds after opening the view must still be open, and it may close
                // only 12.233 seconds or more after opening.
                Frames(() => Time.time > opened + 10f);
                Assert.True(view.IsOpened);
                Frames(() => !view.IsOpened);
                Assert.False(view.IsOpened);
                Assert.True(Time.time - opened >= 12.233f);
            }
            finally
            {
                // Restored even when an assertion fails, because Time.timeScale and the view are
                // shared with other tests.
                Time.timeScale = 1f;
                if (view.IsOpened)
                {
                    view.CloseView();
                }
            }
        }

        [Fact]
        public void GetItemViewShowsATreasureGainOnlyAfterTheFirstGoodsInfo()
        {
            GoodsControl goods = Singleton<GoodsControl>.Instance;
            GetItemView popup = Singleton<GetItemView>.Instance;
            goods.isFirstUpdateGoodsInfo = true; // as at login
            Action<uint, uint> treasure = (id, count) => Receive(5, 21, ms => { proto_util.writeUShort(ms, 1); Goods(ms, id, count); });
            try
            {
                // A treasure gain 5_21 while the first goods info is still pending opens nothing.
                treasure(100003, 1);
                Assert.False(popup.IsOpened);
                // Goods info 5_1 clears the first-update flag without opening the popup itself.
                Receive(5, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 0); });
                Assert.False(goods.isFirstUpdateGoodsInfo);
                Assert.False(popup.IsOpened);

                // Now a gain of five of goods 100001 opens it; its label, in colour markup,
                // appears only once Frames has let the bundle load.
                treasure(100001, 5);
                Assert.True(popup.IsOpened);
                Frames(() => popup.gameObject != null && popup.gameObject.GetComponentsInChildren<UILabel>().Any(l => l.text == "[9d7354]Health Potion[-]X5"));
                Assert.Contains("[9d7354]Health Potion[-]X5", popup.gameObject.GetComponentsInChildren<UILabel>().Select(l => l.text));
            }
            finally
            {
                // Closed in finally, so the popup does not stay open after a failure.
                popup.CloseView();
            }
        }
    }
}
