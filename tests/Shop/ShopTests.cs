/*
 * Checks, one feature per test, that hand-built server messages reach the right controller and
 * mode through Main's dispatch, and that requests go out with the right module and command. The
 * static constructor loads the data folder's system tables and language text and makes sure a Main
 * exists. Each test then points AppNet.gameNet at the shared SentSocket, which records every sent
 * frame as "module_command". Internal controllers and modes are reached through reflection helpers
 * that fetch the static Instance and call or read members by name. Mode singletons keep their
 * state between tests, so several tests clear or reset what they read before asserting.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Activity;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.TopList;
using com.game.module.Fortunecat;
using com.game.module.LoginAward;
using com.game.module.Mall;
using com.game.module.surpriseChest;
using com.game.module.SystemData;
using com.game.module.TreasureBag;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Shop
{
    /// <summary>
    /// Red packets, the lottery, the sign-in and the rankings: a server message goes through Main's dispatch to the job's own controller and
    /// mode, as the running program joins them; requests go to a socket that keeps what was sent.
    /// </summary>
    [Collection("Main")]
    public class ShopTests
    {
        /// <summary>The game socket of the tests: keeps each request's module and command.</summary>
        class SentSocket : ISocket
        {
            /// <summary>
            /// Holds one entry per send, built from the frame's first two bytes: a request to
            /// module 54, command 1 is stored as "54_1". Only tests clear it, so the list keeps
            /// growing across tests and LastSent reads the newest entry.
            /// </summary>
            public readonly List<string> sent = new List<string>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
            /// <summary>
            /// Only the first two bytes are read, and the body is ignored. Every request must carry
            /// at least a module and a command byte, or the indexing throws.
            /// </summary>
            public void send(MemoryStream msdata) { byte[] b = msdata.ToArray(); sent.Add(b[0] + "_" + b[1]); }
            public void setTryableNum(int num) { }
            public int getTryableNum() { return 0; }
            public void statusListener(NetStatusCallback listener) { }
            public void msgListenner(NetMsgCallback callback) { }
            /// <summary>
            /// Always reports a live connection. The remaining members do nothing and return zero
            /// where they must return a value.
            /// </summary>
            public bool connected() { return true; }
            public void close() { }
            public void Update() { }
            public float GetLastReceiveDataTime() { return 0f; }
            public void ResetLastReceiveDataTime() { }
        }

        /// <summary>
        /// Static, so one socket's record spans every test in the class.
        /// </summary>
        static readonly SentSocket socket = new SentSocket();

        /// <summary>
        /// Runs once, before the first test of the class. The Main collection keeps this class from
        /// running in parallel with other classes in the same collection, since they all share Main
        /// and the mode singletons.
        /// </summary>
        static ShopTests()
        {
            // The views of the data folder (an earlier test may have pointed the engine elsewhere).
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            // Data resolves paths from this source file, while streamingAssetsPath resolves from
            // the test binaries. Both must reach the same data folder.
            BaseDataMgr.instance.LoadData(Data("../../data/StreamingAssets/Design/SysData.bytes"));
            LanguageManager.SetUp(File.ReadAllText(Data("../../data/StreamingAssets/Design/zh.assetbundle")));
            // A Main created by another test class is reused, so only one Main exists in the
            // process.
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so names resolve from
        /// tests/Shop; "../../data/..." climbs to the repository root.
        /// </summary>
        static string Data(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        /// <summary>A server message M_S as the socket hands it on: [M][S] then the body.</summary>
        static void Receive(byte module, byte command, System.Action<MemoryStream> body)
        {
            // Frames the message as [module][command][body], copies exactly the stream's bytes
            // into a NetData buffer of that length, and dispatches it. The assertions that follow
            // expect Dispatch to have handled it by the time this returns.
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        /// <summary>The divination's info (79_1): a pool of 5000, the opened cards, no winners, no log, 2 refreshes.</summary>
        static void ReceiveDivination(List<PCustomDataType.PDivineItem> cards)
        {
            Receive(79, 1, ms =>
            {
                proto_util.writeUInt(ms, 5000);
                PCustomDataType.PDivineItem.writeLoop(ms, cards);
                proto_util.writeShort(ms, 0);   // winners
                proto_util.writeShort(ms, 0);   // log
                // The refresh test expects this count of 2 to survive a refused refresh, so it is
                // the starting point for that check.
                proto_util.writeUShort(ms, 2);
            });
        }

        /// <summary>The one instance of a class the game keeps to itself (internal), by its full name.</summary>
        static object Internal(string type)
        {
            // Looks the type up in the game assembly by its full name and reads its public static
            // Instance. FlattenHierarchy lets that property come from a base class. A misspelled
            // name makes GetType return null and the call throws.
            return typeof(Main).Assembly.GetType(type).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        }

        /// <summary>
        /// Resolves the method by name only, so an overloaded name throws AmbiguousMatchException.
        /// Invoke does not narrow numeric arguments, which is why call sites cast literals to the
        /// parameter types, such as (byte)1 or 100u.
        /// </summary>
        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method).Invoke(target, args);
        }

        /// <summary>
        /// Tries a public property first, then falls back to a public field of that name. Values
        /// come back boxed, so assertions compare them with typed literals such as 1234u or
        /// (ushort)0.
        /// </summary>
        static object Get(object target, string member)
        {
            PropertyInfo property = target.GetType().GetProperty(member);
            return property != null ? property.GetValue(target) : target.GetType().GetField(member).GetValue(target);
        }

        /// <summary>
        /// The control is fetched first so it exists when the 54_0 balance is dispatched. The
        /// balance of 1234 is then read off the internal mode, and request1 must produce a 54_1
        /// request.
        /// </summary>
        [Fact]
        public void RedPacketBalanceReachesTheModeOnModule54AndItsInfoIsAskedFor()
        {
            AppNet.gameNet = socket;
            object control = Internal("Assets.Scripts.com.game.module.RedPacket.RedPacketControl");
            Receive(54, 0, ms => proto_util.writeUInt(ms, 1234));
            Assert.Equal(1234u, Get(Internal("Assets.Scripts.com.game.module.RedPacket.RedPacketMode"), "RedPacketMoney"));

            Call(control, "request1");
            Assert.Equal("54_1", socket.sent[socket.sent.Count - 1]);
        }

        /// <summary>
        /// The requests are timed against the server clock starting at 5000. A refused reply (code
        /// 3) starts no wait, so the second request still goes out. An accepted reply (code 0) at
        /// 5000 blocks a request at 5050, 50 s later, and allows one at 5070, 70 s later.
        /// </summary>
        [Fact]
        public void ARedPacketIsSentAgainOnlySixtySecondsAfterTheLastAcceptedOne()
        {
            AppNet.gameNet = socket;
            object control = Internal("Assets.Scripts.com.game.module.RedPacket.RedPacketControl");
            System.Action<ushort> present = code => Receive(54, 2, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUInt(ms, 9);     // packet id
                proto_util.writeUByte(ms, 1);    // a password packet: not fetched at once
            });
            ServerTime.Instance.Timestamp = 5000;
            // request2's arguments are cast to byte and uint because Call passes them through
            // reflection without any conversion.
            Call(control, "request2", (byte)1, 100u, (byte)5, "luck", (byte)1);
            Assert.Equal("54_2", LastSent());
            present(3);   // refused: no wait starts
            // Clearing the record lets Assert.Empty below tell that no request went out at all.
            socket.sent.Clear();
            Call(control, "request2", (byte)1, 100u, (byte)5, "luck", (byte)1);
            Assert.Equal("54_2", LastSent());
            present(0);
            socket.sent.Clear();
            ServerTime.Instance.Timestamp = 5050;   // within the minute (the clock may tick on)
            Call(control, "request2", (byte)1, 100u, (byte)5, "luck", (byte)1);
            Assert.Empty(socket.sent);
            ServerTime.Instance.Timestamp = 5070;
            Call(control, "request2", (byte)1, 100u, (byte)5, "luck", (byte)1);
            Assert.Equal("54_2", LastSent());
        }

        /// <summary>
        /// The pool list (79_5) turns the gold page on and stores the pool. Spin replies (79_6)
        /// then patch that stored pool unless the reply is refused.
        /// </summary>
        [Fact]
        public void TheGoldPoolsReachTheFortuneCatAndASpinPatchesItsPoolUnlessRefused()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.Fortunecat.FortunecatControl");
            // One pool, id 1, with one free spin, 88888 held and at most 10 spins.
            PCustomDataType.PGoldRoulette pool = new PCustomDataType.PGoldRoulette { id = 1, freeTimes = 1, pool = 88888, maxTimes = 10 };
            Receive(79, 5, ms => PCustomDataType.PGoldRoulette.writeLoop(ms, new List<PCustomDataType.PGoldRoulette> { pool }));
            Assert.True(FortunecatMode.Instance.IsOpenGold);
            Assert.Equal(88888u, FortunecatMode.Instance.m_LuckyGoldLoglist[0].pool);

            // The spin reply names pool id 1, so it patches the pool just stored. newPool goes
            // where the pool's new amount is read.
            System.Action<ushort, uint> spin = (code, newPool) => Receive(79, 6, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUInt(ms, 1);        // pool id
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 0);      // free spins left
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 4);      // paid spins done
                proto_util.writeUInt(ms, 20000);
                proto_util.writeUInt(ms, newPool);
                for (int i = 0; i < 5; i++) proto_util.writeShort(ms, 0);   // rewards, winners, log
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 0);
            });
            // Code 3 is refused, so the free spin count stays 1 even though the reply says 0.
            spin(3, 1);
            Assert.Equal(1, FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes);
            // Code 0 applies the reply: free spins drop to the written 0 and the pool becomes
            // 90000.
            spin(0, 90000);
            Assert.Equal(0, FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes);
            Assert.Equal(90000u, FortunecatMode.Instance.m_LuckyGoldLoglist[0].pool);

            // A spin's price grows by delta every second spin, up to max spins.
            PCustomDataType.PGoldRoulettePrice price = new PCustomDataType.PGoldRoulettePrice { basePrice = 10, delta = 2, max = 6 };
            // The expected costs with base 10 and delta 2: spin 1 costs 10, spin 5 costs 14 (10 +
            // 2×2), and spin 9 costs only 16 (10 + 3×2), held down by the cap of 6.
            Assert.Equal(10u, FortunecatGoldView.Instance.Cost(1, price));
            Assert.Equal(14u, FortunecatGoldView.Instance.Cost(5, price));
            Assert.Equal(16u, FortunecatGoldView.Instance.Cost(9, price));
        }

        /// <summary>
        /// request_79_1 must send 79_1. The info reply then carries the 5000 pool and two cards,
        /// one at place 5 and one at place 0. A refresh reply is applied only when accepted.
        /// </summary>
        [Fact]
        public void DivinationInfoReachesTheModeWithItsOpenedCardsAndARefusedRefreshKeepsTheCards()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            DivinationControl.Instance.request_79_1();
            Assert.Equal("79_1", LastSent());
            List<PCustomDataType.PDivineItem> cards = new List<PCustomDataType.PDivineItem>
            {
                new PCustomDataType.PDivineItem { pos = 5, goodsId = 100001, num = 2 },
                new PCustomDataType.PDivineItem { pos = 0, goodsId = 100002, num = 3 },
            };
            ReceiveDivination(cards);
            Assert.Equal(5000u, DivinationMode.Instance.bonous_pool);
            Assert.Equal(1, DivinationMode.Instance.hadDrawCount);   // only a card with a place is opened
            // Places run from 1 to 12 (the next test fills all twelve), so opening place 5 leaves
            // 11 closed.
            Assert.DoesNotContain((byte)5, DivinationMode.Instance.list_closePos);
            Assert.Equal(11, DivinationMode.Instance.list_closePos.Count);

            // A refresh reply: the code, the new cards (none here) and the refresh count left.
            System.Action<ushort, ushort> refresh = (code, count) => Receive(79, 3, ms =>
            {
                proto_util.writeUShort(ms, code);
                PCustomDataType.PDivineItem.writeLoop(ms, new List<PCustomDataType.PDivineItem>());
                proto_util.writeUShort(ms, count);
            });
            // Refused code 7 changes nothing: the count stays at the info's 2 and both cards
            // remain.
            refresh(7, 1);
            Assert.Equal(2, DivinationMode.Instance.refreshCount);
            Assert.Equal(2, DivinationMode.Instance.list_items.Count);
            // Accepted, the count becomes the written 1 and the card list is replaced by the empty
            // one.
            refresh(0, 1);
            Assert.Equal(1, DivinationMode.Instance.refreshCount);
            Assert.Empty(DivinationMode.Instance.list_items);
        }

        /// <summary>
        /// The info message arrives while the view is open, so the view itself must react to a full
        /// set of twelve drawn cards.
        /// </summary>
        [Fact]
        public void DivinationShowsItsResetButtonOnceAllTwelveCardsAreDrawn()
        {
            AppNet.gameNet = socket;
            DivinationControl.Instance.ToString();
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            DivinationView view = DivinationView.Instance;
            view.OpenView();
            // Waits up to 200 frames of 5 ms for the view's GameObject, since the assertion below
            // reads one of its children.
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundles are read in the background
            }
            List<PCustomDataType.PDivineItem> cards = new List<PCustomDataType.PDivineItem>();
            // Fills every place from 1 to 12, so hadDrawCount reaches 12.
            for (byte pos = 1; pos <= 12; pos++)
            {
                cards.Add(new PCustomDataType.PDivineItem { pos = pos, goodsId = 100001, num = 1 });
            }
            ReceiveDivination(cards);
            Assert.Equal(12, DivinationMode.Instance.hadDrawCount);
            Assert.True(view.gameObject.transform.Find("right/btn_reset").gameObject.activeSelf);
            view.CloseView();
            // One frame runs after CloseView, before Main is enabled again.
            EngineLoop.Frame();
            AppNet.main.enabled = true;
        }

        /// <summary>
        /// write_120_4(1) must send 120_4. The pool groups (120_2) and the info (120_1) then set up
        /// a bag whose draw replies are applied only when accepted.
        /// </summary>
        [Fact]
        public void TreasureBagInfoReachesTheModeAndOnlyAnAcceptedDrawCountsAndUnlocksItsReward()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            TreasureBagControl.Instance.write_120_4(1);
            Assert.Equal("120_4", LastSent());
            System.Func<byte, uint, PCustomDataType.PTreaBagSelect> group = (color, goods) => new PCustomDataType.PTreaBagSelect
            {
                color = color,
                goodsList = new List<PCustomDataType.PGoodsSimple> { new PCustomDataType.PGoodsSimple { id = goods, count = 1 } },
            };
            Receive(120, 2, ms =>
            {
                // The first list is empty. The second holds two groups: colour 6 with goods 100003
                // and colour 5 with goods 100004.
                PCustomDataType.PTreaBagSelect.writeLoop(ms, new List<PCustomDataType.PTreaBagSelect>());
                PCustomDataType.PTreaBagSelect.writeLoop(ms, new List<PCustomDataType.PTreaBagSelect> { group(6, 100003), group(5, 100004) });
            });
            // The info puts 8 draws done and 7 left, with one extra reward unlocked at 10 draws.
            Receive(120, 1, ms =>
            {
                foreach (uint v in new uint[] { 1900000000, 300, 50, 8, 7, 2 }) proto_util.writeUInt(ms, v);   // expire .. draws done, left, resets
                PCustomDataType.PTreaExtraReward.writeLoop(ms, new List<PCustomDataType.PTreaExtraReward> { new PCustomDataType.PTreaExtraReward { times = 10, goodsId = 100001, num = 1 } });
                for (int i = 0; i < 3; i++) proto_util.writeShort(ms, 0);   // chosen, my log, server log
            });
            TreasureBagMode mode = TreasureBagMode.Instance;
            Assert.Equal(7u, mode.info.remainDrawTimes);
            // The chosen list is written empty, so isChoose stays false.
            Assert.False(mode.isChoose);

            // The draw reply carries a code, one colour-6 prize and a trailing byte 2. The
            // accepted case shows both counters moving by that 2.
            System.Action<ushort> draw = code => Receive(120, 4, ms =>
            {
                proto_util.writeUShort(ms, code);
                PCustomDataType.PTreasureBagDraw.writeLoop(ms, new List<PCustomDataType.PTreasureBagDraw> { new PCustomDataType.PTreasureBagDraw { goodsId = 100003, num = 1, color = 6 } });
                proto_util.writeUByte(ms, 2);
            });
            // Refused code 5: 7 draws remain and the player's log stays empty.
            draw(5);
            Assert.Equal(7u, mode.info.remainDrawTimes);
            Assert.Empty(mode.info.myDrawLog);
            // Accepted: 7 − 2 = 5 draws left and 8 + 2 = 10 done, which reaches the extra reward's
            // 10 draws.
            draw(0);
            Assert.Equal(5u, mode.info.remainDrawTimes);
            Assert.Equal(10u, mode.info.drawTimes);
            Assert.Equal(1, mode.info.extraReward[0].state);          // ten draws reached: the reward may be taken
            Assert.Equal(100003u, mode.info.myDrawLog[0].id);
            Assert.Equal(100003u, mode.info.globalDrawLog[0].goodsId); // a red prize goes into the server's log too
        }

        /// <summary>
        /// The tree data (122_1) holds one tree, id 1, with three levels and a day left. Handling
        /// it must request the player's tree with 122_2.
        /// </summary>
        [Fact]
        public void TheGodTreeAsksForThePlayersTreeAndOnlyAnAcceptedWaterGrowsIt()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            object mode = Internal("com.game.module.GodTree.GodTreeMode");
            Internal("com.game.module.GodTree.GodTreeControl");
            System.Func<byte, PCustomDataType.PGodtreeLvl> level = lvl => new PCustomDataType.PGodtreeLvl { lvl = lvl, cost = 30, expSum = 200 };
            Receive(122, 1, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUShort(ms, 1);       // tree id
                proto_util.writeUInt(ms, 86400);     // seconds left
                PCustomDataType.PGodtreeLvl.writeLoop(ms, new List<PCustomDataType.PGodtreeLvl> { level(0), level(1), level(2) });
            });
            Assert.Equal("122_2", LastSent());   // the tree's data asks for the player's tree
            Assert.Equal(3, ((System.Collections.IList)Get(mode, "pGodTreeDatalist")).Count);

            // Command 2 carries only the tree info. Command 3 is a water reply and puts a uint
            // code before the info.
            System.Action<byte, ushort> tree = (command, lvl) => Receive(122, command, ms =>
            {
                if (command == 3) proto_util.writeUInt(ms, lvl == 9 ? 4u : 0u);   // a water's code: level 9 stands for a refused one
                PCustomDataType.PGodtreeInfo.writeLoop(ms, new List<PCustomDataType.PGodtreeInfo> { new PCustomDataType.PGodtreeInfo { id = 1, lvl = (byte)lvl, exp = 50 } });
            });
            tree(2, 1);
            // info is the mode's stored object. Later asserts reread it through this same
            // reference, so they expect the mode to update it in place rather than replace it.
            PCustomDataType.PGodtreeInfo info = (PCustomDataType.PGodtreeInfo)Get(mode, "pGodTreeInfo");
            Assert.Equal(1, info.lvl);
            // The refused water's info says level 9, but the stored level stays 1.
            tree(3, 9);
            Assert.Equal(1, info.lvl);
            tree(3, 2);
            Assert.Equal(2, info.lvl);
            Assert.True((bool)Get(mode, "up"));   // a level gained lists the level rewards again
        }

        /// <summary>
        /// request1(1) must send 17_1. The goods list (17_1) is then sorted, and an exchange reply
        /// (17_2) changes a count only when accepted.
        /// </summary>
        [Fact]
        public void CrystalExchangeGoodsReachTheModeAndOnlyAnAcceptedExchangeCountsALimitedOneDownToTheEnd()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            Call(Internal("Assets.Scripts.com.game.module.MagicCrystalExchange.ExchangeControl"), "request1", (ushort)1);
            Assert.Equal("17_1", LastSent());
            // Goods 3 is type 1 with 0 left, goods 2 is type 0, and goods 1 is type 1 with 1 left.
            System.Func<ushort, byte, ushort, PCustomDataType.PDailyExchange> goods = (id, type, count) => new PCustomDataType.PDailyExchange { id = id, goodsId = 100001, num = 1, type = type, count = count };
            Receive(17, 1, ms =>
            {
                proto_util.writeUShort(ms, 1);
                PCustomDataType.PDailyExchange.writeLoop(ms, new List<PCustomDataType.PDailyExchange> { goods(3, 1, 0), goods(2, 0, 0), goods(1, 1, 1) });
            });
            object mode = Internal("Assets.Scripts.com.game.module.MagicCrystalExchange.ExchangeMode");
            // The list returned is read again after each exchange without fetching it a second
            // time, so the test expects GetExchangeInfo to hand out the stored list itself.
            List<PCustomDataType.PDailyExchange> list = (List<PCustomDataType.PDailyExchange>)Call(mode, "GetExchangeInfo", 1u);
            Assert.Equal(new ushort[] { 1, 2, 3 }, list.ConvertAll(g => g.id));   // a limited one used up goes last

            System.Action<ushort> exchanged = code => Receive(17, 2, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUShort(ms, 1);   // goods id
                proto_util.writeUShort(ms, 1);   // times
            });
            // Refused code 5: goods 1 keeps its 1 left and stays in front.
            exchanged(5);
            Assert.Equal(1, list[0].count);
            // Accepted: goods 1 drops to 0 and moves behind goods 2, still ahead of goods 3,
            // giving the order 2, 1, 3.
            exchanged(0);
            Assert.Equal(new ushort[] { 2, 1, 3 }, list.ConvertAll(g => g.id));
            Assert.Equal(0, list[1].count);
        }

        /// <summary>
        /// Reaching the Black Market through the NPC dialog must request coins and goods (70_1,
        /// 70_2). A later request1 asks for coins only when forced, and a refresh reply is applied
        /// only when accepted.
        /// </summary>
        [Fact]
        public void BlackMarketCoinsAreAskedForOnceAndOnlyAnAcceptedRefreshReplacesTheGoods()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            object control = Internal("Assets.Scripts.com.game.module.BlackMarket.BlackMarketControl");
            object mode = Internal("Assets.Scripts.com.game.module.BlackMarket.BlackMarketMode");
            // The world's tasks (6_1: the main task under way, and the silk road the mode adds), then the Merchant's
            // dialog as reaching him opens it (ClickEventHandler) and its first function, as the player clicks it.
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            // The task reply: code 0, a uint, one task 10001 in state 1, and an empty list.
            Receive(6, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 10002);
                PCustomDataType.PTaskDoing.writeLoop(ms, new List<PCustomDataType.PTaskDoing> { new PCustomDataType.PTaskDoing { taskId = 10001, state = 1 } });
                proto_util.writeShort(ms, 0);
            });
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            // NPC 10103's dialog is opened, and its first function button is expected to read
            // Black Market.
            Singleton<com.game.module.NpcDialog.NpcDialogModel>.Instance.CurrentNpcId = 10103;
            Singleton<com.game.module.NpcDialog.NpcDialogView>.Instance.OpenView();
            NewTaskOrNpc.NewTaskView dialog = Singleton<NewTaskOrNpc.NewTaskView>.Instance;
            for (int i = 0; i < 200 && dialog.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundles are read in the background
            }
            AppNet.main.enabled = true;
            Transform function = dialog.gameObject.transform.Find("anchor/npc/btnList/0");
            Assert.Equal("Black Market", function.Find("label").GetComponent<UILabel>().text);
            UICamera.Notify(function.gameObject, "OnClick", null);
            // Clicking the function sends 70_1 then 70_2, so the last two records are checked in
            // that order.
            Assert.Equal(new[] { "70_1", "70_2" }, socket.sent.GetRange(socket.sent.Count - 2, 2));
            Receive(70, 1, ms => proto_util.writeUInt(ms, 12));
            // The 70_1 reply carries the coin count 12.
            Assert.Equal(12u, Get(mode, "coin"));
            socket.sent.Clear();
            Call(control, "request1", false);   // the coins are known: not asked again unless forced
            Assert.Empty(socket.sent);
            Call(control, "request1", true);
            Assert.Equal("70_1", LastSent());

            // The refresh reply: the code, refreshes paid today, a ushort 5, and one goods row at
            // place 0.
            System.Action<ushort, ushort> refresh = (code, done) => Receive(70, 4, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUShort(ms, done);   // refreshes paid today
                proto_util.writeUShort(ms, 5);
                PCustomDataType.PBlackMarket.writeLoop(ms, new List<PCustomDataType.PBlackMarket> { new PCustomDataType.PBlackMarket { pos = 0, goodsId = 100001, num = 1, price = 3, canBuy = true } });
            });
            // Refused code 2 leaves diamRefreshCount at 0, though the reply says 1.
            refresh(2, 1);
            Assert.Equal((ushort)0, Get(mode, "diamRefreshCount"));
            // Accepted, the count takes the written 1 and posInfo takes the written row.
            refresh(0, 1);
            Assert.Equal((ushort)1, Get(mode, "diamRefreshCount"));
            Assert.Equal(100001u, ((List<PCustomDataType.PBlackMarket>)Get(mode, "posInfo"))[0].goodsId);
        }

        /// <summary>
        /// QuizAnswer(2) must send 46_2. The start (46_11), a question (46_1) and two answers
        /// (46_2) then build the round's tallies, and the end (46_12) closes it.
        /// </summary>
        [Fact]
        public void AQuizQuestionReachesTheModeAndEachAnswerCountsRightOrWrongWithItsGold()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            object control = Internal("com.game.module.Quiz.QuizControl");
            object mode = Internal("com.game.module.Quiz.QuizMode");
            Call(control, "QuizAnswer", (byte)2);
            Assert.Equal("46_2", LastSent());
            Receive(46, 11, ms => proto_util.writeUShort(ms, 300));   // the quiz starts: a new round
            Assert.True((bool)Get(mode, "IsStart"));
            Receive(46, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);    // the first question
                proto_util.writeUShort(ms, 7);
                proto_util.writeUByte(ms, 20);
            });
            Assert.Equal((byte)1, Get(mode, "curQuizIndex"));
            // An answer reply: whether it was right, and the gold won.
            System.Action<bool, uint> answered = (right, gold) => Receive(46, 2, ms =>
            {
                proto_util.writeBool(ms, right);
                proto_util.writeUInt(ms, gold);
            });
            // The two answers give 10 + 2 = 12 gold in total, one right and one wrong. Each answer
            // moves the question index on, from 1 to 3.
            answered(true, 10);
            answered(false, 2);
            Assert.Equal(1, Get(mode, "bingoNum"));
            Assert.Equal(1, Get(mode, "wrongNum"));
            Assert.Equal(12, Get(mode, "totalGold"));
            Assert.Equal((byte)3, Get(mode, "curQuizIndex"));
            // 46_12 has no body and ends the quiz.
            Receive(46, 12, ms => { });
            Assert.False((bool)Get(mode, "IsStart"));
        }

        [Fact]
        public void AnAuctionPageReachesTheModeWithinItsPagesAndTheBuyLimitIsKept()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            object control = Internal("Assets.Scripts.com.game.module.Auction.AuctionControl");
            object mode = Internal("Assets.Scripts.com.game.module.Auction.AuctionMode");
            // Wrapping null in an object array passes one null argument. Passing null alone would
            // bind it to the params array itself.
            Call(control, "requestPswInfo", new object[] { null });
            Assert.Equal("71_30", LastSent());
            // A page reply: the current page, the page count, and an empty goods list.
            System.Action<byte, byte> page = (at, of) => Receive(71, 1, ms =>
            {
                proto_util.writeUByte(ms, at);
                proto_util.writeUByte(ms, of);
                proto_util.writeShort(ms, 0);   // no goods
            });
            page(3, 2);   // a page past the last is the last
            Assert.Equal((byte)2, Get(mode, "pageCur"));
            page(0, 0);   // no pages still counts one
            Assert.Equal((byte)1, Get(mode, "pageSum"));
            // 71_22 carries the buy limit, 40.
            Receive(71, 22, ms => proto_util.writeUInt(ms, 40));
            Assert.Equal(40u, Get(mode, "BuyLimit"));
        }

        [Fact]
        public void TheActivityExchangeIsAskedForWhenItsControlStartsAndKeepsTheGoodsItCosts()
        {
            AppNet.gameNet = socket;
            socket.sent.Clear();
            Com.Game.Module.Exchange.ExchangeControl.Instance.ToString();   // as AppFacde starts it
            Assert.Contains("16_1", socket.sent);
            // One exchange, id 4, gives two of 100001 for five of 100003. The cost goods are
            // expected to show up in ExchangeGoodsIds.
            PCustomDataType.PExchange exchange = new PCustomDataType.PExchange
            {
                id = 4, name = "Lantern", goodsId = 100001, num = 2,
                costList = new List<PCustomDataType.PGoodsSimple> { new PCustomDataType.PGoodsSimple { id = 100003, count = 5 } },
            };
            Receive(16, 1, ms => PCustomDataType.PExchange.writeLoop(ms, new List<PCustomDataType.PExchange> { exchange }));
            Com.Game.Module.Exchange.ExchangeMode mode = Com.Game.Module.Exchange.ExchangeMode.Instance;
            Assert.Equal(4, mode.ActExchanges[0].id);
            Assert.Contains(100003u, mode.ExchangeGoodsIds);
            Receive(16, 2, ms =>
            {
                proto_util.writeUShort(ms, 3);   // refused
                proto_util.writeUShort(ms, 4);
                proto_util.writeUShort(ms, 1);
            });
            // The refused reply (code 3) for exchange 4 leaves DoActExchangeId at 0.
            Assert.Equal(0, mode.DoActExchangeId);
        }

        /// <summary>
        /// The chest info (119_1) fills four slots and a log, and canOpen follows the first chest's
        /// time. An open-slot reply (119_2) changes a slot only when accepted.
        /// </summary>
        [Fact]
        public void SurpriseChestsReachTheModeAndAReadyChestOrAnOpenedSlotWaitsForThePlayer()
        {
            AppNet.gameNet = socket;
            Singleton<SurpriseChestControl>.Instance.ToString();
            // Places 0 and 1 are open and places 2 and 3 closed. Place 0 holds goods with the
            // given time; place 1 is open but empty.
            System.Func<byte, uint, uint, PCustomDataType.PSurpriseChest> chest = (pos, goods, time) =>
                new PCustomDataType.PSurpriseChest { pos = pos, isOpen = (byte)(pos < 2 ? 1 : 0), goodsId = goods, time = time };
            System.Action<uint> info = time => Receive(119, 1, ms =>
            {
                PCustomDataType.PSurpriseChest.writeLoop(ms, new List<PCustomDataType.PSurpriseChest> { chest(0, 100001, time), chest(1, 0, 0), chest(2, 0, 0), chest(3, 0, 0) });
                PCustomDataType.PSurpriseChestLog.writeLoop(ms, new List<PCustomDataType.PSurpriseChestLog> { new PCustomDataType.PSurpriseChestLog { name = "Tester", goodsId = 100001, min = 30 } });
            });
            info(3600);   // still opening; the open empty slot has no chest from the bag to take
            // All four slots are stored by place, and the log's one entry reaches logList.
            Assert.Equal(4, SurpriseChestMode.Instance.chestDic.Count);
            Assert.Equal("Tester", SurpriseChestMode.Instance.logList[0].name);
            Assert.False(SurpriseChestMode.Instance.canOpen);
            info(0);      // opened: its reward waits
            Assert.True(SurpriseChestMode.Instance.canOpen);

            Receive(119, 2, ms => { proto_util.writeUShort(ms, 5); PCustomDataType.PSurpriseChest.writeLoop(ms, new List<PCustomDataType.PSurpriseChest>()); });   // refused
            Assert.Equal(0, SurpriseChestMode.Instance.chestDic[2].isOpen);
            // Accepted code 0, naming place 2 as opened, updates the stored slot 2.
            Receive(119, 2, ms => { proto_util.writeUShort(ms, 0); PCustomDataType.PSurpriseChest.writeLoop(ms, new List<PCustomDataType.PSurpriseChest> { new PCustomDataType.PSurpriseChest { pos = 2, isOpen = 1 } }); });
            Assert.Equal(1, SurpriseChestMode.Instance.chestDic[2].isOpen);
            // GetInfo asks for the chests again with 119_1.
            SurpriseChestMode.Instance.GetInfo();
            Assert.Equal("119_1", LastSent());
        }

        /// <summary>
        /// The limited shop's goods (15_2) are sorted by their order field. A buy reply (15_1)
        /// lowers a count only when accepted, and ApplyBuyGoods sends the buy request.
        /// </summary>
        [Fact]
        public void TheShopsGoodsReachTheMallInOrderAndOnlyABoughtItemCountsDown()
        {
            AppNet.gameNet = socket;
            Singleton<MallControl>.Instance.ToString();
            // Each pack has 3 left out of 5, costs 50 and holds ten of 100001. Packs differ only
            // in id and order.
            System.Func<uint, ushort, PCustomDataType.PLimitGoods> goods = (id, order) => new PCustomDataType.PLimitGoods
            {
                id = id, name = "pack " + id, describe = "", saleType = 1, price = 50, count = 3, sum = 5, order = order,
                items = new List<PCustomDataType.PGoodsSimple> { new PCustomDataType.PGoodsSimple { id = 100001, count = 10 } }
            };
            Receive(15, 2, ms =>
            {
                proto_util.writeUByte(ms, 2);   // the limited shop
                proto_util.writeShort(ms, 0);   // no subtypes
                PCustomDataType.PLimitGoods.writeLoop(ms, new List<PCustomDataType.PLimitGoods> { goods(1102, 2), goods(1101, 1) });
            });
            List<PCustomDataType.PLimitGoods> shop = MallMode.Instance.getPlimitgoods(2);
            Assert.Equal(new uint[] { 1101, 1102 }, new uint[] { shop[0].id, shop[1].id });   // by order

            // A buy reply: the code, shop 2, goods 1101 and 2 bought.
            System.Action<ushort> bought = code => Receive(15, 1, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 1101);
                proto_util.writeUInt(ms, 2);
            });
            bought(2);   // refused: not enough diamonds
            Assert.Equal(3u, MallMode.Instance.GetLimitGoods(2, 1101).count);
            // Accepted: 3 − 2 = 1 left.
            bought(0);
            Assert.Equal(1u, MallMode.Instance.GetLimitGoods(2, 1101).count);
            // ApplyBuyGoods(2, 1101, 1) sends the buy request 15_1.
            MallMode.Instance.ApplyBuyGoods(2, 1101, 1);
            Assert.Equal("15_1", LastSent());
        }

        /// <summary>
        /// Reads the newest record. It throws when the list is empty, for instance right after a
        /// Clear with nothing sent.
        /// </summary>
        string LastSent()
        {
            return socket.sent[socket.sent.Count - 1];
        }

        /// <summary>
        /// The lottery info (33_1) arrives at time 1000. GoldFreeCd is then read at later times to
        /// show the cooldown counting down to zero.
        /// </summary>
        [Fact]
        public void LotteryInfoReachesTheModeAndItsFreeDrawCountsDown()
        {
            AppNet.gameNet = socket;
            Singleton<LuckDrawControl>.Instance.ToString();
            ServerTime.Instance.Timestamp = 1000;
            Receive(33, 1, ms =>
            {
                proto_util.writeUShort(ms, 2);   // gold free draws left
                proto_util.writeUInt(ms, 100);   // their cooldown
                proto_util.writeUInt(ms, 0);     // diamond free cooldown
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 1500);  // discount deadline
                proto_util.writeUInt(ms, 0);
            });
            Assert.Equal(2, LuckDrawMode.Instance.data.goldFreeTimes);
            Assert.Equal(1500u, LuckDrawMode.Instance.specialPriceCd);
            ServerTime.Instance.Timestamp = 1040;
            // 1000 + 100 − 1040 = 60 seconds left.
            Assert.Equal(60u, LuckDrawMode.Instance.GoldFreeCd);
            ServerTime.Instance.Timestamp = 1200;
            // At 1200 the cooldown has passed, and the uint reads 0 rather than wrapping around.
            Assert.Equal(0u, LuckDrawMode.Instance.GoldFreeCd);
        }

        [Fact]
        public void ADrawGoesOutAsModule33AndTheSoulChestOpensTodaysChest()
        {
            AppNet.gameNet = socket;
            Singleton<LuckDrawControl>.Instance.ToString();
            // EquipTen sends the draw request 33_2 and remembers its type.
            LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.EquipTen);
            Assert.Equal("33_2", LastSent());
            Assert.Equal(LuckDrawTypeEnum.EquipTen, LuckDrawMode.Instance.LuckDrawType);

            ServerTime.Instance.Timestamp = 1000;
            // At time 1000, chest 1 ended at 900. Chest 2 runs from 900 to 2000, so it is the
            // current one.
            PCustomDataType.PSoulChest past = new PCustomDataType.PSoulChest { id = 1, startTime = 100, endTime = 900 };
            PCustomDataType.PSoulChest today = new PCustomDataType.PSoulChest { id = 2, startTime = 900, endTime = 2000, seqPrice = 280 };
            Receive(33, 3, ms => PCustomDataType.PSoulChest.writeLoop(ms, new List<PCustomDataType.PSoulChest> { past, today }));
            Assert.True(LuckDrawMode.Instance.CanDown);
            Assert.Equal(2u, LuckDrawMode.Instance.DownInfo.id);
            // The ten-draw diamond cost is the current chest's seqPrice of 280.
            Assert.Equal(280u, LuckDrawMode.Instance.DiamondNeedForDownTen);
            // DownOnce sends 33_4.
            LuckDrawMode.Instance.LuckDraw(LuckDrawTypeEnum.DownOnce);
            Assert.Equal("33_4", LastSent());
        }

        /// <summary>
        /// The sign-in state (29_3) sets the day and the tip. An accepted claim (29_4) must request
        /// the state again, and a state showing the reward taken turns the tip off.
        /// </summary>
        [Fact]
        public void SignInStateReachesTheModeAndATakenRewardAsksForItAgain()
        {
            AppNet.gameNet = socket;
            Singleton<LoginAwardControl>.Instance.ToString();
            Receive(29, 3, ms =>
            {
                proto_util.writeUByte(ms, 5);   // days signed
                proto_util.writeUByte(ms, 2);   // the next day can be signed
                proto_util.writeUByte(ms, 0);
            });
            Assert.Equal(5, LoginAwardMode.Instance.SignDay);
            // State 2 (the next day can be signed) turns the tip on.
            Assert.True(LoginAwardMode.Instance.ShowTips);

            LoginAwardMode.Instance.ApplyGetSignAward();
            Assert.Equal("29_4", LastSent());
            // An accepted reply (code 0) makes the control ask for the state again with 29_3.
            Receive(29, 4, ms => proto_util.writeUShort(ms, 0));
            Assert.Equal("29_3", LastSent());

            Receive(29, 3, ms =>
            {
                proto_util.writeUByte(ms, 6);
                proto_util.writeUByte(ms, 1);   // taken; taking it again needs a top-up
                proto_util.writeUByte(ms, 0);
            });
            // State 1 turns the tip off.
            Assert.False(LoginAwardMode.Instance.ShowTips);
        }

        /// <summary>
        /// Rank pages (20_1) are stored by type. An activity type such as 20032 is stored under a
        /// shorter key, and SendRequestForRankInfo sends 20_1.
        /// </summary>
        [Fact]
        public void ARankingPageIsKeptUnderItsTypeAndAnActivitysUnderItsRankings()
        {
            AppNet.gameNet = socket;
            Singleton<RankControl>.Instance.ToString();
            object rankMode = Internal("Com.Game.Module.TopList.RankMode");
            // Two pages arrive with the same layout: the ordinary type 2 and the activity 20032,
            // each with no rows and own place 7.
            foreach (ushort type in new ushort[] { 2, 20032 })
            {
                Receive(20, 1, ms =>
                {
                    proto_util.writeUShort(ms, 0);
                    proto_util.writeUShort(ms, type);
                    proto_util.writeUByte(ms, 3);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUShort(ms, 0);   // no rows
                    proto_util.writeUShort(ms, 7);   // own place
                    proto_util.writeBool(ms, true);
                });
            }
            Assert.Equal(7, ((Proto.RankInfoMsg_20_1)Call(rankMode, "GetRankInfo", (ushort)2)).pos);
            // The activity page is found under 32, not 20032, yet it keeps its full type.
            Assert.Equal(20032, ((Proto.RankInfoMsg_20_1)Call(rankMode, "GetRankInfo", (ushort)32)).type);

            Singleton<RankControl>.Instance.SendRequestForRankInfo(2, 2, true);
            Assert.Equal("20_1", LastSent());
        }

        /// <summary>
        /// The VIP info (32_1) sets level and exp, and getVipInfo sends 32_1. Reward replies (32_2)
        /// are kept only when accepted, and never twice for one level.
        /// </summary>
        [Fact]
        public void VipInfoReachesTheModelAndARewardIsKeptOnceWhenTaken()
        {
            AppNet.gameNet = socket;
            Singleton<VIPControl>.Instance.ToString();
            Receive(32, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);     // VIP level
                proto_util.writeUInt(ms, 150);    // its exp
                proto_util.writeShort(ms, 0);
            });
            Assert.Equal(1u, VIPModel.Instance.vipLevel);
            Assert.Equal(150u, VIPModel.Instance.exp);
            Singleton<VIPControl>.Instance.getVipInfo();
            Assert.Equal("32_1", LastSent());

            // awardState is cleared first because the model keeps it from earlier tests.
            VIPModel.Instance.awardState.Clear();
            Receive(32, 2, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUByte(ms, 1); });   // refused
            Assert.Empty(VIPModel.Instance.awardState);
            // Two accepted replies for level 1 leave a single entry.
            for (int i = 0; i < 2; i++)
            {
                Receive(32, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); });
            }
            Assert.Equal(new List<byte> { 1 }, VIPModel.Instance.awardState);
        }

        /// <summary>
        /// The paid tiers (45_3) decide IsFirstPay and the month card's days left. ApplyGoodsCode
        /// sends 45_5.
        /// </summary>
        [Fact]
        public void PaidTiersReachTheMallAndAMonthCardAloneKeepsTheFirstPayDouble()
        {
            AppNet.gameNet = socket;
            Singleton<MallControl>.Instance.ToString();
            Receive(45, 3, ms => { proto_util.writeLoopUInt(ms, new List<uint> { 25 }); proto_util.writeUByte(ms, 20); });   // the month card (SysPay 25, type 2)
            // With only the month card paid, IsFirstPay stays false. The byte after the list, 20,
            // becomes the card's days left.
            Assert.False(MallMode.Instance.IsFirstPay);
            Assert.Equal(20, MallMode.Instance.mouthCardLeftDay);
            Receive(45, 3, ms => { proto_util.writeLoopUInt(ms, new List<uint> { 25, 6 }); proto_util.writeUByte(ms, 19); });
            // Adding tier 6 turns IsFirstPay on and puts 6 into moneyList.
            Assert.True(MallMode.Instance.IsFirstPay);
            Assert.Contains(6u, MallMode.Instance.moneyList);
            // ApplyGoodsCode sends 45_5.
            MallMode.Instance.ApplyGoodsCode();
            Assert.Equal("45_5", LastSent());
        }

        /// <summary>
        /// ApplyDayInfo must send 29_0. The reply sets the day and the tip, and GetOpenDay picks
        /// the first untaken day up to the current one, or 10 when none is left.
        /// </summary>
        [Fact]
        public void SevenDayLoginReachesTheModeAndTheFirstUntakenDayIsOffered()
        {
            AppNet.gameNet = socket;
            Singleton<ActivityControl>.Instance.ToString();
            ActivityMode.Instance.ApplyDayInfo();
            Assert.Equal("29_0", LastSent());
            Receive(29, 0, ms => { proto_util.writeUByte(ms, 3); proto_util.writeLoopUByte(ms, new List<byte> { 1, 3 }); });   // day 3, days 1 and 3 taken
            Assert.Equal(3, ActivityMode.Instance.Day);
            Assert.True(ActivityMode.Instance.LoginTips);
            Assert.Equal(1, ActivityMode.Instance.GetOpenDay());   // day 2 (index 1)
            // On day 2 with days 1 and 2 taken, nothing up to the current day is left, so the tip
            // turns off.
            Receive(29, 0, ms => { proto_util.writeUByte(ms, 2); proto_util.writeLoopUByte(ms, new List<byte> { 1, 2 }); });
            Assert.False(ActivityMode.Instance.LoginTips);
            Assert.Equal(10, ActivityMode.Instance.GetOpenDay());   // none left
        }

        /// <summary>
        /// All seven days taken must still give the panel a day to show. The view is built with the
        /// job set and Main disabled while frames run.
        /// </summary>
        [Fact]
        public void TheSevenDayPanelOpenedWithEveryDayTakenShowsTheSeventhDay()
        {
            AppNet.gameNet = socket;
            Singleton<ActivityControl>.Instance.ToString();
            Receive(29, 0, ms => { proto_util.writeUByte(ms, 7); proto_util.writeLoopUByte(ms, new List<byte> { 1, 2, 3, 4, 5, 6, 7 }); });
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // The player's job is set to 1 before the view is built.
            com.game.vo.MeVo.instance.job = 1;
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            LoginSevenDayView view = Singleton<LoginSevenDayView>.Instance;
            view.OpenView();
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundles are read in the background
            }
            for (int i = 0; i < 5; i++)
            {
                EngineLoop.Frame();   // the selection waits 0.04 s
            }
            AppNet.main.enabled = true;
            // No slot follows the seventh day: the panel shows day 7 itself.
            Assert.Equal("[i]Day 7[/i]", view.gameObject.transform.Find("desc/day").GetComponent<UILabel>().text);
            view.CloseView();
        }
    

        /// <summary>
        /// VIPView reads levels 0 to 22 from the data tables. Each level must have its row under
        /// its own key, and the next level's exp must exceed the current one.
        /// </summary>
        [Fact]
        public void EachVipLevelTheViewReadsHasItsRowUnderItsLevel()
        {
            AppNet.gameNet = socket;
            Singleton<VIPControl>.Instance.ToString();
            // Level 2 with 320 exp.
            Receive(32, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 320); proto_util.writeShort(ms, 0); });
            // VIPView reads a level's row both by key (GetDataById) and by its vip field, up to level 22.
            for (uint level = 0; level <= 22; level++)
            {
                // For each level from 0 to 22, the row found by key carries the same vip number,
                // and GetVIPInfoVo finds a row too.
                Assert.Equal((int)level, BaseDataMgr.instance.GetDataById<com.game.data.SysVipInfoVo>(level).vip);
                Assert.NotNull(BaseDataMgr.instance.GetVIPInfoVo(level));
            }
            // The next level's row (level 3) needs more exp than the 320 held.
            Assert.True(BaseDataMgr.instance.GetVIPInfoVo(VIPModel.Instance.vipLevel + 1).exp > (int)VIPModel.Instance.exp);
        }

        // At the top level (22) the view's page is the last one: no right arrow (it led to a level 23 with no title and no row).
        [Fact]
        public void AtTheTopVipLevelTheViewShowsNoRightArrow()
        {
            // Level 22 is the highest the rows cover. The view is opened on page 0 with Main
            // disabled while frames run.
            AppNet.gameNet = socket;
            Singleton<VIPControl>.Instance.ToString();
            Receive(32, 1, ms => { proto_util.writeUByte(ms, 22); proto_util.writeUInt(ms, 100000); proto_util.writeShort(ms, 0); });
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            VIPView view = Singleton<VIPView>.Instance;
            view.OpenView(0);
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundle is read in the background
            }
            AppNet.main.enabled = true;
            // The level label and the sprite named 22 match the received level.
            Assert.Equal("22", view.FindInChild<UILabel>("right/vip_level").text);
            Assert.True(view.FindChild("vipSprite/22").activeSelf);
            Assert.False(view.FindChild("btn_right_arrow").activeSelf);
            view.CloseView();
            // Sets the shared model back to level 2 with 320 exp, so it does not stay at the top
            // level.
            Receive(32, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 320); proto_util.writeShort(ms, 0); });
        }

        /// <summary>
        /// Checks SetTag on a view whose bundle has not been loaded: the view gets a bare
        /// GameObject holding only the two children SetTag switches.
        /// </summary>
        [Fact]
        public void SubBuyViewShowsItsBuyTagBeforeItFirstOpens()
        {
            object view = Internal("Assets.Scripts.com.game.module.Auction.SubBuyView");
            GameObject go = new GameObject("buyView");
            GameObject buy = new GameObject("btnBuy"), notBuy = new GameObject("notBuy");
            buy.transform.SetParent(go.transform, false);
            notBuy.transform.SetParent(go.transform, false);
            view.GetType().GetProperty("gameObject").SetValue(view, go);
            // Tag is nested in AuctionMode, hence the + in the reflection name.
            System.Type tag = typeof(Main).Assembly.GetType("Assets.Scripts.com.game.module.Auction.AuctionMode+Tag");
            // SetTag is private, so it is reached with NonPublic and Instance flags, taking the
            // Buy value parsed from the nested enum.
            view.GetType().GetMethod("SetTag", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new[] { System.Enum.Parse(tag, "Buy") });
            Assert.True(buy.activeSelf);
            Assert.False(notBuy.activeSelf);
            // Clears gameObject again, so the singleton does not keep this object.
            view.GetType().GetProperty("gameObject").SetValue(view, null);
        }

        /// <summary>
        /// The joy points message (29_100) arrives at time 1700000000. It must open the holiday
        /// window until its end and order the tasks so a reachable reward comes first.
        /// </summary>
        [Fact]
        public void JoyPointsOpenTheHolidayWindowUntilTheirTimeAndSortTheRewardsToTake()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.HolidayCelebrations.HolidayCelebrationsControl");
            ServerTime.Instance.Timestamp = 1700000000;
            // One activity, id 5, with 3600 s left and 25 points, then two tasks needing 50 and
            // 20. Each task starts with a byte of its need divided by 10 and ends with a zero byte
            // and an empty list. An empty list closes the message.
            Receive(29, 100, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 5);        // activity
                proto_util.writeUInt(ms, 3600);     // seconds left
                proto_util.writeUInt(ms, 25);       // points
                proto_util.writeShort(ms, 2);
                foreach (uint need in new uint[] { 50, 20 })
                {
                    proto_util.writeUByte(ms, (byte)(need / 10));
                    proto_util.writeUInt(ms, need);
                    proto_util.writeUByte(ms, 0);
                    proto_util.writeShort(ms, 0);
                }
                proto_util.writeShort(ms, 0);
            });
            com.game.module.HolidayCelebrations.HolidayCelebrationsMode mode = com.game.module.HolidayCelebrations.HolidayCelebrationsMode.Instance;
            Assert.True(mode.isOpenHolidayCelebrations);
            // The end time is now plus the seconds left: 1700000000 + 3600 = 1700003600.
            Assert.Equal(1700003600u, mode.endTime);
            Assert.Equal(20u, mode.GiftHolidayTaskMsg.list[0].needPoint);   // the one 25 points reach comes first
            Assert.True(mode.ShowHHHdHolidayCelebrationsCrazy);
        }

        // The holiday window's exchange tab (16_1: one exchange, then none left open): the row of the first list is
        // hidden once no exchange remains, and does not stay with its old goods.
        [Fact]
        public void TheHolidayExchangeTabHidesItsRowsOnceNoExchangeIsLeft()
        {
            // The first 16_1 holds one open exchange. The window is opened with Main disabled,
            // then the exchange tab is shown so its first row exists.
            AppNet.gameNet = socket;
            Com.Game.Module.Exchange.ExchangeControl.Instance.ToString();
            ServerTime.Instance.Timestamp = 1700000000;
            PCustomDataType.PExchange gift = new PCustomDataType.PExchange
            {
                id = 1, name = "Holiday gift", countdown = 3600, goodsId = 100004, num = 1, type = 1, sum = 5, count = 5,
                costList = new List<PCustomDataType.PGoodsSimple> { new PCustomDataType.PGoodsSimple { id = 100302, count = 2 } },
            };
            Receive(16, 1, ms => PCustomDataType.PExchange.writeLoop(ms, new List<PCustomDataType.PExchange> { gift }));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            object view = Internal("com.game.module.HolidayCelebrations.HolidayCelebrationsView");
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            Call(view, "OpenView");
            for (int i = 0; i < 200 && Get(view, "gameObject") == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundles are read in the background
            }
            AppNet.main.enabled = true;
            com.game.module.HolidayCelebrations.CelebrationDuihuanView tab = (com.game.module.HolidayCelebrations.CelebrationDuihuanView)Get(view, "CelebrationDuihuanV");
            // Show fills the tab's grid; its first row is named "0".
            tab.Show();
            GameObject row = tab.grid.transform.Find("0").gameObject;
            Assert.True(row.activeSelf);
            Receive(16, 1, ms => PCustomDataType.PExchange.writeLoop(ms, new List<PCustomDataType.PExchange>()));   // none left open
            Assert.False(row.activeSelf);
            Call(view, "CloseView");
        }

        /// <summary>
        /// The shop's goods (5_9) are sorted by place, and the grid count comes from the shop's
        /// table row. A refused buy (5_10) leaves the count as it was.
        /// </summary>
        [Fact]
        public void AShopsGoodsReachTheStoreInPlaceOrderAndARefusedBuyKeepsTheirCount()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.Store.StoreControl");
            // Shop type 6, a ushort, a byte and a uint, then two goods. Each goods entry is
            // written at its place, with goods id 100000 plus the place, a count of 1 and a price
            // of 30.
            Receive(5, 9, ms =>
            {
                proto_util.writeUByte(ms, 6);
                proto_util.writeUShort(ms, 3);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 20);
                proto_util.writeShort(ms, 2);
                foreach (byte pos in new byte[] { 2, 1 })
                {
                    proto_util.writeUByte(ms, pos);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUInt(ms, 100000u + pos);
                    proto_util.writeUShort(ms, 5);
                    proto_util.writeUShort(ms, 1);
                    proto_util.writeUShort(ms, 1);
                    proto_util.writeUByte(ms, 7);
                    proto_util.writeUInt(ms, 30);
                }
            });
            com.game.module.Store.StoreMode store = com.game.module.Store.StoreMode.Instance;
            List<PCustomDataType.PShopItem> items = store.GetStoreItems(com.game.consts.StoreShopConst.StoreType.SHOPTYPE_PVPDUEL);
            // Written in place order 2, 1, the goods come back in place order as 100001, 100002.
            Assert.Equal(new uint[] { 100001, 100002 }, items.ConvertAll(o => o.goodsId).ToArray());
            store.shopType = com.game.consts.StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
            Assert.Equal(6, store.GetGridNum());   // the shop's row of the table
            // A refused buy (code 2) for shop 6, place 1 leaves the first item's count at 1.
            Receive(5, 10, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUByte(ms, 6); proto_util.writeUByte(ms, 1); });
            Assert.Equal(1, items[0].count);
        }

        /// <summary>
        /// Recharge activities (29_14) decide AllGet, and the return chests (29_85) decide whether
        /// the recharge return is open while a chest remains.
        /// </summary>
        [Fact]
        public void RechargeActivitiesOtherThanTheHolidaysShowTheirButtonAndAReturnIsOpenWhileAChestIsLeft()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.InvestPlan.InvestPlanControl");
            System.Action<uint> activity = id => Receive(29, 14, ms => PCustomDataType.PPayActivityInfo.writeLoop(ms, new List<PCustomDataType.PPayActivityInfo>
            {
                new PCustomDataType.PPayActivityInfo { id = id, type = 1, startTime = 1, endTime = 2000000000, data = new List<PCustomDataType.PPayData> { new PCustomDataType.PPayData { index = 1, value = 60 } } },
            }));
            object invest = Internal("com.game.module.InvestPlan.InvestPlanMode");
            activity(1002);   // the holidays' recharge gift (SysHoliday 2) alone
            Assert.True((bool)Get(invest, "AllGet"));
            // Any other activity id turns AllGet off.
            activity(2001);
            Assert.False((bool)Get(invest, "AllGet"));

            Com.Game.Module.RechangeAdd.RechangeAddControl.Instance.ToString();
            // The returns: a total of 350 and 86400, then two chests. Chest 1 needs 60 and is in
            // state 2; chest 2 needs 300 and takes the given state.
            System.Action<byte> chests = state => Receive(29, 85, ms =>
            {
                proto_util.writeUInt(ms, 350);
                proto_util.writeUInt(ms, 86400);
                proto_util.writeShort(ms, 2);
                proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 60); proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 300); proto_util.writeUByte(ms, state);
            });
            // The player's level is set to 12 before the chests arrive.
            com.game.vo.MeVo.instance.Level = 12;
            // With the second chest in state 1 the return is open. With both in state 2 it closes.
            chests(1);
            Assert.True(Com.Game.Module.RechangeAdd.RechangeAddMode.Instance.isOpenRecharge);
            chests(2);
            Assert.False(Com.Game.Module.RechangeAdd.RechangeAddMode.Instance.isOpenRecharge);
        }
    

        /// <summary>
        /// At time 1700000000, the rebate (29_74) is open only while its end lies ahead, and the
        /// daily offer (29_70) only while it has seconds left.
        /// </summary>
        [Fact]
        public void TheRebateIsOpenUntilItsEndAndTheDailyOfferWhileItHasTimeLeft()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.GitCornucopia.GitCornucopiaControl");
            object mode = Internal("com.game.module.GitCornucopia.GitCornucopiaMode");
            ServerTime.Instance.Timestamp = 1700000000;
            System.Action<uint> rebate = end => Receive(29, 74, ms => PCustomDataType.PRechargeGift.writeLoop(ms, new List<PCustomDataType.PRechargeGift>
            {
                new PCustomDataType.PRechargeGift { id = 7001, type = 1, sum = 180, startTime = 1699000000, endTime = end },
            }));
            // The end, 1701000000, lies after now, so the rebate is open.
            rebate(1701000000);
            Assert.True((bool)Get(mode, "IsRechargeOpen"));
            // The end, 1699999999, is one second before now, so it closes.
            rebate(1699999999);
            Assert.False((bool)Get(mode, "IsRechargeOpen"));
            // The offer: one entry, 8001, a uint 150, two empty box lists, the seconds left, a
            // uint 30, and an empty task list.
            System.Action<uint> offer = left => Receive(29, 70, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 8001);
                proto_util.writeUInt(ms, 150);
                proto_util.writeShort(ms, 0);   // boxes
                proto_util.writeShort(ms, 0);   // boxes taken
                proto_util.writeUInt(ms, left);
                proto_util.writeUInt(ms, 30);
                proto_util.writeShort(ms, 0);   // tasks
            });
            offer(36000);
            Assert.True((bool)Get(mode, "IsOpen"));
            offer(0);
            Assert.False((bool)Get(mode, "IsOpen"));
        }
    

        /// <summary>
        /// Activity notices (29_40) keep the HUD tip on until each one is read. The daily gifts
        /// (29_102) are open and clear only when every gift is in state 1.
        /// </summary>
        [Fact]
        public void ActivityNoticesShowTheHudTipUntilEachIsReadAndTheDailyGiftsCloseWhenAllAreBought()
        {
            AppNet.gameNet = socket;
            Singleton<ActivityControl>.Instance.ToString();
            // Each notice is written as an id counting from 1, a tag, a title and its content,
            // after the type byte and the count.
            System.Action<byte, int> notices = (type, count) => Receive(29, 40, ms =>
            {
                proto_util.writeUByte(ms, type);
                proto_util.writeShort(ms, (short)count);
                for (int i = 0; i < count; i++)
                {
                    proto_util.writeUShort(ms, (ushort)(i + 1));
                    proto_util.writeString(ms, "tag");
                    proto_util.writeString(ms, "title " + i);
                    proto_util.writeString(ms, "content");
                }
            });
            notices(2, 2);
            Assert.True(ActivityMode.Instance.ShowGongGaoTips);
            // Each GetActivityNotice returns the next unread notice. The tip stays on after the
            // first is read and turns off once the second is.
            Assert.Equal("title 0", ActivityMode.Instance.GetActivityNotice().title);
            Assert.True(ActivityMode.Instance.ShowGongGaoTips);
            Assert.Equal("title 1", ActivityMode.Instance.GetActivityNotice().title);
            Assert.False(ActivityMode.Instance.ShowGongGaoTips);

            Com.Game.Module.DaysGift.DaysGiftControl.Instance.ToString();
            // Two gifts: the one priced 6 is always in state 1, and the one priced 30 takes the
            // given state.
            System.Action<byte> gifts = state => Receive(29, 102, ms =>
            {
                proto_util.writeShort(ms, 2);
                foreach (uint price in new uint[] { 6, 30 })
                {
                    proto_util.writeUInt(ms, price);
                    proto_util.writeShort(ms, 0);
                    proto_util.writeString(ms, "gift");
                    proto_util.writeUByte(ms, price == 6 ? (byte)1 : state);
                }
            });
            // One gift still in state 0: the activity is open and not clear.
            gifts(0);
            Assert.True(Com.Game.Module.DaysGift.DaysGiftMode.Instance.IsActivityOpen);
            Assert.False(Com.Game.Module.DaysGift.DaysGiftMode.Instance.IsGiftClear);
            // Both gifts in state 1: IsGiftClear turns on.
            gifts(1);
            Assert.True(Com.Game.Module.DaysGift.DaysGiftMode.Instance.IsGiftClear);
        }

        // The daily gifts twice (29_102, two rewards a gift) with the gift window open: each gift's reward cells are the
        // window's own two, the first the placeholder's, filled again and not added to.
        [Fact]
        public void TheDailyGiftsFillTheirRewardCellsAgainOnEachUpdate()
        {
            // The same message is sent once before the window opens and once after, so the second
            // update must reuse the cells already built.
            AppNet.gameNet = socket;
            Com.Game.Module.DaysGift.DaysGiftControl.Instance.ToString();
            System.Action gifts = () => Receive(29, 102, ms =>
            {
                // One gift priced 30 with two rewards: 5 of 100001 and 10 of 100003.
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 30);
                PCustomDataType.PGoodsSimple.writeLoop(ms, new List<PCustomDataType.PGoodsSimple> { new PCustomDataType.PGoodsSimple { id = 100001, count = 5 }, new PCustomDataType.PGoodsSimple { id = 100003, count = 10 } });
                proto_util.writeString(ms, "gift");
                proto_util.writeUByte(ms, 0);
            });
            gifts();
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            Com.Game.Module.DaysGift.DaysGiftView view = Com.Game.Module.DaysGift.DaysGiftView.Instance;
            view.OpenView();
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundles are read in the background
            }
            AppNet.main.enabled = true;
            gifts();
            Transform items = view.gameObject.transform.Find("Grid/0/items");
            // Exactly two cells after two updates, filled with the second update's counts.
            Assert.Equal(2, items.childCount);
            Assert.Equal("5", items.Find("0/num").GetComponent<UILabel>().text);
            Assert.Equal("10", items.Find("1/num").GetComponent<UILabel>().text);
            view.CloseView();
        }

        /// <summary>
        /// The breakfast info (115_31) sets signState. A sign reply (115_33) requests the info
        /// again only when accepted.
        /// </summary>
        [Fact]
        public void TheBreakfastReachesItsModeAndOnlyAnAcceptedSignAsksForItAgain()
        {
            AppNet.gameNet = socket;
            Com.Game.Module.Breakfast.BreakfastControl.Instance.ToString();
            // Two records of five fields each, then an empty camp list. The test expects signState
            // to read as 2.
            Receive(115, 31, ms =>
            {
                proto_util.writeUInt(ms, 2); proto_util.writeUInt(ms, 200); proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 2); proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 100); proto_util.writeUShort(ms, 3); proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 2);
                proto_util.writeShort(ms, 0);
            });
            Assert.Equal(2, Com.Game.Module.Breakfast.BreakfastMode.Instance.breakfastInfo.signState);
            // Clearing the record lets the refused reply be checked for sending nothing.
            socket.sent.Clear();
            Receive(115, 33, ms => proto_util.writeUShort(ms, 1));   // refused
            Assert.Empty(socket.sent);
            // Accepted: the control asks again with 115_31.
            Receive(115, 33, ms => proto_util.writeUShort(ms, 0));
            Assert.Equal("115_31", LastSent());
        }

        /// <summary>
        /// The window is open when the info arrives, and no breakfast is offered for tomorrow, so
        /// the view itself must set the sign button and the count.
        /// </summary>
        [Fact]
        public void TheBreakfastWindowSetsItsSignButtonWhenNoBreakfastIsOfferedForTomorrow()
        {
            AppNet.gameNet = socket;
            Com.Game.Module.Breakfast.BreakfastControl.Instance.ToString();
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Com.Game.Module.Breakfast.BreakfastView view = Singleton<Com.Game.Module.Breakfast.BreakfastView>.Instance;
            AppNet.main.enabled = false;   // the frames run the views, not Main's start
            view.OpenView();
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);   // the bundles are read in the background
            }
            AppNet.main.enabled = true;
            Receive(115, 31, ms =>
            {
                proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 0);   // no order id
                proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 100); proto_util.writeUShort(ms, 3); proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 2);
                PCustomDataType.PCampBreakfast.writeLoop(ms, new List<PCustomDataType.PCampBreakfast> { new PCustomDataType.PCampBreakfast { camp = 1, orderNum = 10, signNum = 8, perReward = 12 }, new PCustomDataType.PCampBreakfast { camp = 2, orderNum = 6, signNum = 3, perReward = 20 } });
            });
            // The sign button's title is set to its sign text.
            Assert.Equal("打卡", view.FindInChild<UILabel>("body/BottomRight/btn_daka/title").text);
            // "3/5" comes from the second record's two ushorts, 3 and 5.
            Assert.Equal("3/5", view.FindInChild<UILabel>("body/BottomRight/daka/renshu").text);
            view.CloseView();
        }
    

        /// <summary>
        /// Race lists (20_2) go to the normal or the special dictionary by rank type.
        /// m_IsShowActivity is on only while a normal race is present.
        /// </summary>
        [Fact]
        public void ActivityRacesShowTheRankingsButtonUnlessOnlySpecialKindsRun()
        {
            AppNet.gameNet = socket;
            Singleton<RankControl>.Instance.ToString();
            System.Action<uint> races = kind => Receive(20, 2, ms => PCustomDataType.PRankActivity.writeLoop(ms, new List<PCustomDataType.PRankActivity>
            {
                new PCustomDataType.PRankActivity { rankType = kind, rankName = "race", goalName = "goal", state = 1 },
            }));
            // Race 20001 is a normal kind: the button shows and the race is kept under its type.
            races(20001);
            Assert.True(RankMode.Instance.m_IsShowActivity);
            Assert.True(RankMode.Instance.m_AcitivitysDic.ContainsKey(20001));
            races(20024);   // the elves' race: a special kind
            // Only the special race remains, so the rankings button is hidden.
            Assert.False(RankMode.Instance.m_IsShowActivity);
            Assert.True(RankMode.Instance.m_AcitivitysDicSpecial.ContainsKey(20024));
        }
    

        /// <summary>
        /// 91_2 carries the ingot count, and 91_3 a list of rooms with two bytes each.
        /// </summary>
        [Fact]
        public void TheRedPacketReplaysIngotsAndRoomsReachItsMode()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.RedPacketReplay.RedPacketReplayControl");
            object mode = Internal("com.game.module.RedPacketReplay.RedPacketReplayMode");
            Receive(91, 2, ms => proto_util.writeUInt(ms, 40));
            Assert.Equal(40u, Get(mode, "Ingot"));
            Receive(91, 3, ms =>
            {
                proto_util.writeShort(ms, 2);
                // Two rooms, 11 and 12, each written with the bytes 3 and 5.
                foreach (uint room in new uint[] { 11, 12 }) { proto_util.writeUInt(ms, room); proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 5); }
            });
            Assert.Equal(2, ((System.Collections.IList)Get(mode, "ListRoom")).Count);
        }

        /// <summary>
        /// The quiz start opens QuizFightView only when the player's map is 40003, and the quiz end
        /// closes it. The map is saved and restored because MeVo is shared.
        /// </summary>
        [Fact]
        public void TheQuizViewOpensOnTheQuizsStartOnlyOnTheQuizMapAndClosesAtItsEnd()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.Quiz.QuizControl");
            object view = Internal("com.game.module.Quiz.QuizFightView");
            uint map = com.game.vo.MeVo.instance.mapId;
            com.game.vo.MeVo.instance.mapId = 10001;
            // On map 10001 the start message leaves the view closed.
            Receive(46, 11, ms => proto_util.writeUShort(ms, 300));
            Assert.False((bool)Get(view, "IsOpened"));
            com.game.vo.MeVo.instance.mapId = 40003;   // the quiz square
            Receive(46, 11, ms => proto_util.writeUShort(ms, 300));
            Assert.True((bool)Get(view, "IsOpened"));
            Receive(46, 12, ms => { });
            Assert.False((bool)Get(view, "IsOpened"));
            // Restores the map the player had before the test.
            com.game.vo.MeVo.instance.mapId = map;
        }
            /// <summary>
            /// Turning zero gifts on (29_104) requests the gifts (29_105) and three return lists
            /// (29_106). isShow stays on until every day of all three is taken, and code 501 on a
            /// take marks the gift taken.
            /// </summary>
            [Fact]
        public void TheZeroGiftsIconShowsOnceEachPeriodsReturnsCameWhileOneIsLeftAndATakenGiftIsKeptOnCode501()
        {
            AppNet.gameNet = socket;
            Singleton<Com.Game.Module.ZeroGift.ZeroGiftController>.Instance.ToString();
            Com.Game.Module.ZeroGift.ZeroGiftMode mode = Singleton<Com.Game.Module.ZeroGift.ZeroGiftMode>.Instance;
            socket.sent.Clear();
            Receive(29, 104, ms => proto_util.writeBool(ms, true));
            // One 29_105 followed by three 29_106 requests, in exactly that order, with the record
            // cleared just before.
            Assert.Equal(new[] { "29_105", "29_106", "29_106", "29_106" }, socket.sent);
            Receive(29, 105, ms =>
            {
                proto_util.writeUShort(ms, 0);
                PCustomDataType.PZeroGift.writeLoop(ms, new List<PCustomDataType.PZeroGift> { new PCustomDataType.PZeroGift { id = 10001, remianTime = 60, state = 1 } });
            });
            System.Action<ushort, byte> returns = (id, state) => Receive(29, 106, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, id);
                PCustomDataType.PZeroReturn.writeLoop(ms, new List<PCustomDataType.PZeroReturn> { new PCustomDataType.PZeroReturn { day = 1, goodsId = 900001, num = 10, state = state } });
            });
            // The returns dictionary is cleared so only this test's three return lists count.
            mode.returnInfoDic.Clear();
            returns(20001, 2);
            returns(20002, 2);
            Assert.True(mode.isShow);   // the icon's own word until all three came
            returns(10001, 2);
            Assert.False(mode.isShow);  // every day taken
            // A return of 10001 back in state 1 opens the zero gift again.
            returns(10001, 1);
            Assert.True(mode.IsOpenZeroGift);
            // The take reply with code 501 for gift 10001 sets its state to 2.
            Receive(29, 108, ms => { proto_util.writeUShort(ms, 501); proto_util.writeUShort(ms, 10001); });
            Assert.Equal(2, mode.giftInfo[0].state);
        }
            /// <summary>
            /// Roulettes (29_34) are kept in id order. A spin (29_36) queues its reward only when
            /// accepted, and an update (29_35) patches a roulette's count.
            /// </summary>
            [Fact]
        public void TheRoulettesComeInIdOrderAndOnlyAnAcceptedSpinIsQueuedWithItsCountPatched()
        {
            AppNet.gameNet = socket;
            Singleton<com.game.module.GiftLuckyRoulette.GiftLuckyRouletteControl>.Instance.ToString();
            com.game.module.GiftLuckyRoulette.GiftLuckyRouletteMode mode = Singleton<com.game.module.GiftLuckyRoulette.GiftLuckyRouletteMode>.Instance;
            Receive(29, 34, ms => PCustomDataType.PLuckyRoulette.writeLoop(ms, new List<PCustomDataType.PLuckyRoulette>
            {
                new PCustomDataType.PLuckyRoulette { id = 2, type = 4, name = "b", desc = "", sweetPrompt = "", free = 1 },
                new PCustomDataType.PLuckyRoulette { id = 1, type = 1, name = "a", desc = "", sweetPrompt = "", count = 3 },
            }));
            // Written with id 2 first, the list is stored with id 1 first.
            Assert.Equal(1u, mode.infoList[0].id);
            Assert.True(mode.ShowTips);
            // The reward queue is cleared so only this test's spin can fill it.
            mode.rewardList.Clear();
            System.Action<ushort> spin = code => Receive(29, 36, ms =>
            {
                proto_util.writeUShort(ms, code);
                // Five uints: roulette 1, then goods 100002 with 5 twice.
                foreach (uint v in new uint[] { 1, 100002, 5, 100002, 5 }) proto_util.writeUInt(ms, v);
            });
            spin(3);
            Assert.Empty(mode.rewardList);
            spin(0);
            Assert.Equal(100002u, mode.GetNextReward().goodsid);
            Receive(29, 35, ms => PCustomDataType.PLuckyRouletteUpdate.writeLoop(ms, new List<PCustomDataType.PLuckyRouletteUpdate>
            {
                new PCustomDataType.PLuckyRouletteUpdate { id = 1, count = 2, sum = 5 },
            }));
            // The update for roulette 1 sets its count to 2.
            Assert.Equal(2u, mode.GetRouletteVOByID(1).count);
        }
            /// <summary>
            /// The seven-day info (29_63) is open until day 8, and its tip shows while a task waits
            /// in doList. A take (29_64) moves the task to doneList only when accepted.
            /// </summary>
            [Fact]
        public void TheSevenDayGiftsAreOpenUntilTheEighthDayAndOnlyAnAcceptedTakeMovesATaskToDone()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.GiftSevenDay.GiftSevenDayControl");
            object mode = Internal("com.game.module.GiftSevenDay.GiftSevenDayMode");
            RankMode.Instance.m_AcitivitysDicSpecial.Clear();   // no race of a day to take
            // One task with achievement 1 in doList and nothing done, plus an empty daily list.
            System.Action<ushort> info = days => Receive(29, 63, ms =>
            {
                proto_util.writeUShort(ms, days);
                PCustomDataType.PAchieve.writeLoop(ms, new List<PCustomDataType.PAchieve>
                {
                    new PCustomDataType.PAchieve { type = 1, subtype = 1, n = 12, doList = new List<uint> { 1 }, doneList = new List<uint>() },
                });
                PCustomDataType.PSevenDayDailyReward.writeLoop(ms, new List<PCustomDataType.PSevenDayDailyReward>());
            });
            // Day 8 closes the gifts.
            info(8);
            Assert.False((bool)Get(mode, "IsOpen"));
            info(2);
            Assert.True((bool)Get(mode, "IsOpen"));
            Assert.True((bool)Get(mode, "ShowTips"));
            // A take reply: the code and the achievement id 1.
            System.Action<ushort> taken = code => Receive(29, 64, ms => { proto_util.writeUShort(ms, code); proto_util.writeUShort(ms, 1); });
            // Refused code 1: achievement 1 stays in doList.
            taken(1);
            PCustomDataType.PAchieve task = ((Proto.GiftSevenDayAchieveMsg_29_63)Get(mode, "Info")).list[0];
            Assert.Contains(1u, task.doList);
            // Accepted: 1 moves from doList to doneList and the tip turns off.
            taken(0);
            Assert.Empty(task.doList);
            Assert.Equal(new List<uint> { 1 }, task.doneList);
            Assert.False((bool)Get(mode, "ShowTips"));
        }
            /// <summary>
            /// A dig spot (67_1) is kept by goods id and gives the path's map. A refused dig (67_2,
            /// code 3) keeps the path and leaves no result.
            /// </summary>
            [Fact]
        public void ADigSpotGivesTheMapsPathAndARefusedDigKeepsItWithoutAResult()
        {
            AppNet.gameNet = socket;
            Internal("Assets.Scripts.com.game.module.WaBao.DiggerControl");
            object mode = Internal("Assets.Scripts.com.game.module.WaBao.DiggerModle");
            Receive(67, 1, ms => PCustomDataType.PDiggerPos.writeLoop(ms, new List<PCustomDataType.PDiggerPos>
            {
                new PCustomDataType.PDiggerPos { mapId = 10001, x = 9, y = 12, goods = 100021 },
            }));
            // The spot's goods 100021 is found; any other goods is not.
            Assert.True((bool)Call(mode, "listDiggerPosCountsId", 100021u));
            Assert.False((bool)Call(mode, "listDiggerPosCountsId", 100022u));
            // The low path is set to the spot's map 10001.
            Assert.Equal(10001u, ((com.game.autoroad.RunPathVo)Get(mode, "CurRunPathVo_low")).MapId);
            Receive(67, 2, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 100021); proto_util.writeShort(ms, 0); });
            Assert.NotNull(Get(mode, "CurRunPathVo_low"));
            Assert.Null(Get(mode, "listDiggerResult"));
        }
            /// <summary>
            /// The hundred gift (29_72) is read against the time 1700000000. An empty list clears
            /// the stored gift.
            /// </summary>
            [Fact]
        public void TheHundredGiftIsOnSaleUntilItsEnd()
        {
            AppNet.gameNet = socket;
            Singleton<ActivityControl>.Instance.ToString();
            ServerTime.Instance.Timestamp = 1700000000;
            System.Action<uint> gift = end => Receive(29, 72, ms => PCustomDataType.PHundredGift.writeLoop(ms, new List<PCustomDataType.PHundredGift>
            {
                new PCustomDataType.PHundredGift { id = 7, endTime = end, price = 100, words1 = "", words2 = "", words3 = "" },
            }));
            // An end after now leaves isGetHundred false.
            gift(1700086400);
            Assert.False(ActivityMode.Instance.isGetHundred);
            // An end before now turns isGetHundred true.
            gift(1699990000);
            Assert.True(ActivityMode.Instance.isGetHundred);
            // An empty list sets hundredGift to null.
            Receive(29, 72, ms => proto_util.writeShort(ms, 0));
            Assert.Null(ActivityMode.Instance.hundredGift);
        }
            /// <summary>
            /// A VIP trial reply (32_3) stores its seconds and requests the VIP info again. A
            /// second trial while one runs keeps the first time.
            /// </summary>
            [Fact]
        public void AVipTrialIsKeptWhileItRunsAndAsksForTheVipInfoAgain()
        {
            AppNet.gameNet = socket;
            Singleton<VIPControl>.Instance.ToString();
            // The trial time is zeroed first, because the model keeps it from earlier tests.
            VIPModel.Instance.enjoyVipRemainTime = 0;
            Receive(32, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 150); proto_util.writeShort(ms, 0); });
            socket.sent.Clear();
            System.Action<uint> trial = time => Receive(32, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, time); });
            // A 5 s trial sends 32_1, stores 5 and turns isShowSup on.
            trial(5);
            Assert.Equal("32_1", LastSent());
            Assert.Equal(5u, (uint)VIPModel.Instance.enjoyVipRemainTime);
            Assert.True(VIPModel.Instance.isShowSup);
            trial(60);   // a trial under way keeps its time
            Assert.Equal(5u, (uint)VIPModel.Instance.enjoyVipRemainTime);
            // Zeroes the trial again so the shared model does not carry it into other tests.
            VIPModel.Instance.enjoyVipRemainTime = 0;
        }
            /// <summary>
            /// The gift lottery (29_96) shows only before its expiry. The joiners' pages (29_99)
            /// add up into one message.
            /// </summary>
            [Fact]
        public void TheGiftLotteryShowsUntilItExpiresAndItsPlayersPagesAddUp()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.giftlottery.GiftLotteryControl");
            object mode = Internal("com.game.module.giftlottery.GiftLotteryMode");
            ServerTime.Instance.Timestamp = 1700000000;
            System.Action<uint> lottery = expire => Receive(29, 96, ms => PCustomDataType.PLottery.writeLoop(ms, new List<PCustomDataType.PLottery>
            {
                new PCustomDataType.PLottery { id = 3, type = 1, expire = expire },
            }));
            lottery(1700086400);
            Assert.True((bool)Get(mode, "ShowGiftLottery"));
            lottery(1699990000);
            Assert.False((bool)Get(mode, "ShowGiftLottery"));
            // The stored join message is cleared through reflection, so the two pages below start
            // from nothing.
            mode.GetType().GetField("GiftLotteryJoinInfoMsg").SetValue(mode, null);
            // A page: code 0, lottery 3, the page number, a page count of 2, and one log entry.
            System.Action<byte> page = at => Receive(29, 99, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 3);
                proto_util.writeUByte(ms, at);
                proto_util.writeUByte(ms, 2);
                PCustomDataType.PLotteryDrawLog.writeLoop(ms, new List<PCustomDataType.PLotteryDrawLog> { new PCustomDataType.PLotteryDrawLog { name = "p" + at, customIcon = "" } });
            });
            page(1);
            page(2);
            Proto.GiftLotteryJoinInfoMsg_29_99 players = (Proto.GiftLotteryJoinInfoMsg_29_99)Get(mode, "GiftLotteryJoinInfoMsg");
            // Two pages of one entry each give 2 entries in all, with page now 2.
            Assert.Equal(2, players.drawLog.Count);
            Assert.Equal((byte)2, players.page);
        }
            /// <summary>
            /// A storm list (29_103) with one entry opens the storm day and sets the guide from its
            /// skipId. An empty list closes it.
            /// </summary>
            [Fact]
        public void AStormDayOpensWithItsGuideAndNoneClosesIt()
        {
            AppNet.gameNet = socket;
            Singleton<com.game.module.StormDay.StormDayControl>.Instance.ToString();
            com.game.module.StormDay.StormDayMode mode = com.game.module.StormDay.StormDayMode.Instance;
            System.Action<bool> storm = on => Receive(29, 103, ms => PCustomDataType.PStormDay.writeLoop(ms, on
                ? new List<PCustomDataType.PStormDay> { new PCustomDataType.PStormDay { id = 10001, name = "Mount storm", value = 5000, skipId = 85, time = 3600 } }
                : new List<PCustomDataType.PStormDay>()));
            storm(true);
            Assert.True(mode.IsStormDayOpen);
            // The guide id is the storm's skipId, 85.
            Assert.Equal(85, mode.GuideId);
            Assert.True(mode.IsOpenById(10001));
            storm(false);
            Assert.False(mode.IsStormDayOpen);
        }
            /// <summary>
            /// A one-draw reply (33_2) opens LuckDrawTipsView only when accepted.
            /// </summary>
            [Fact]
        public void AnAcceptedOneDrawShowsItsGoodsInTheTipsViewAndARefusedOneNothing()
        {
            AppNet.gameNet = socket;
            Singleton<LuckDrawControl>.Instance.ToString();
            System.Action<ushort> draw = code => Receive(33, 2, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 0);   // one draw
                PCustomDataType.PGift.writeLoop(ms, new List<PCustomDataType.PGift> { new PCustomDataType.PGift { type = 1, id = 100002, num = 5 } });
            });
            // The view is closed first so the check starts from a closed view.
            LuckDrawTipsView.Instance.CloseView();
            draw(3);
            Assert.False(LuckDrawTipsView.Instance.IsOpened);
            draw(0);
            Assert.True(LuckDrawTipsView.Instance.IsOpened);
            LuckDrawTipsView.Instance.CloseView();
        }
            /// <summary>
            /// The draw points (33_6) and the points shop (33_7) are stored. An exchange reply
            /// (33_8) requests the shop again only when accepted.
            /// </summary>
            [Fact]
        public void TheDrawPointsShopIsKeptAndOnlyAnAcceptedExchangeAsksForItAgain()
        {
            AppNet.gameNet = socket;
            Singleton<LuckDrawControl>.Instance.ToString();
            Receive(33, 6, ms => proto_util.writeUInt(ms, 120));
            Receive(33, 7, ms => PCustomDataType.PBetExchangeItem.writeLoop(ms, new List<PCustomDataType.PBetExchangeItem>
            {
                new PCustomDataType.PBetExchangeItem { id = 1, goodsId = 100003, num = 1, price = 100 },
            }));
            Assert.Equal(120u, LuckDrawMode.Instance.ChoujiangScore);
            Assert.Equal(100003u, LuckDrawMode.Instance.listExchangeInfo[0].goodsId);
            System.Action<ushort> exchanged = code => Receive(33, 8, ms => { proto_util.writeUShort(ms, code); proto_util.writeUInt(ms, 100003); proto_util.writeUInt(ms, 1); });
            // Clearing the record lets the refused exchange be checked for sending nothing.
            socket.sent.Clear();
            exchanged(1);
            Assert.Empty(socket.sent);
            exchanged(0);
            Assert.Equal("33_7", LastSent());
        }
            /// <summary>
            /// A grab reply (54_9) updates received packet 7: refused code 1 keeps state 1, code 0
            /// sets state 2 with the diamonds, and code 5406 sets state 3.
            /// </summary>
            [Fact]
        public void AGrabbedRedPacketIsTakenWithItsDiamondsOverWhenNoneIsLeftAndKeptWhenRefused()
        {
            AppNet.gameNet = socket;
            Internal("Assets.Scripts.com.game.module.RedPacket.RedPacketControl");
            RedPacketMode mode = Singleton<RedPacketMode>.Instance;
            // One received packet, id 7, in state 1 with 100 for 5 shares.
            System.Action received = () => Receive(54, 8, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                PCustomDataType.PRecvRedPacket.writeLoop(ms, new List<PCustomDataType.PRecvRedPacket>
                {
                    new PCustomDataType.PRecvRedPacket { packetId = 7, type = 1, name = "Rich", recvState = 1, money = 100, packetNum = 5, blessWords = "" },
                });
            });
            System.Action<ushort, uint> grab = (code, diam) => Receive(54, 9, ms => { proto_util.writeUShort(ms, code); proto_util.writeUInt(ms, 7); proto_util.writeUInt(ms, diam); });
            received();
            grab(1, 0);
            Assert.Equal(1, mode.GetRecvDataById(7).recvState);
            // Accepted: state 2 with the 20 diamonds from the reply.
            grab(0, 20);
            Assert.Equal(2, mode.GetRecvDataById(7).recvState);
            Assert.Equal(20u, mode.GetRecvDataById(7).diam);
            // The packet is received again before the next grab.
            received();
            grab(5406, 0);
            Assert.Equal(3, mode.GetRecvDataById(7).recvState);
        }
            /// <summary>
            /// A join reply (91_4) keeps room 11 and its players only when accepted. A refused
            /// reply carries no players.
            /// </summary>
            [Fact]
        public void OnlyAnAcceptedJoinKeepsTheRoomAndItsPlayers()
        {
            AppNet.gameNet = socket;
            Internal("com.game.module.RedPacketReplay.RedPacketReplayControl");
            object mode = Internal("com.game.module.RedPacketReplay.RedPacketReplayMode");
            System.Action<ushort> join = code => Receive(91, 4, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUShort(ms, 11);
                PCustomDataType.PChainPlayer.writeLoop(ms, code != 0 ? new List<PCustomDataType.PChainPlayer>() : new List<PCustomDataType.PChainPlayer>
                {
                    new PCustomDataType.PChainPlayer { id = 1002, job = 2, name = "Rich", state = 1 },
                    new PCustomDataType.PChainPlayer { id = 1001, job = 1, name = "Tester", state = 0 },
                });
            });
            join(1);
            // Refused: the stored room id is not 11.
            Assert.NotEqual((ushort)11, Get(mode, "RoomId"));
            join(0);
            // Accepted: the room id is 11 and both players are kept.
            Assert.Equal((ushort)11, Get(mode, "RoomId"));
            Assert.Equal(2, ((System.Collections.IList)Get(mode, "ListRoomPlayer")).Count);
            // Closes RedPacketReplayRoomView, fetched through reflection, so it does not stay open
            // into other tests.
            Internal("Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView").GetType().GetMethod("CloseView").Invoke(Internal("Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView"), null);
        }
            /// <summary>
            /// A rename reply (3_7) closes ChangeNameView only when accepted.
            /// </summary>
            [Fact]
        public void ATakenNameClosesTheRenameWindowAndARefusedOneKeepsIt()
        {
            AppNet.gameNet = socket;
            Singleton<com.game.module.ChangeName.ChangeNameControl>.Instance.ToString();
            object view = Internal("com.game.module.ChangeName.ChangeNameView");
            // EmptyTypes selects the parameterless OpenView.
            view.GetType().GetMethod("OpenView", System.Type.EmptyTypes).Invoke(view, null);
            // The reply: the code, player id 1002 and the new name.
            System.Action<ushort> named = code => Receive(3, 7, ms => { proto_util.writeUShort(ms, code); proto_util.writeULong(ms, 1002); proto_util.writeString(ms, "Hero"); });
            named(7);
            Assert.True((bool)Get(view, "IsOpened"));
            named(0);
            Assert.False((bool)Get(view, "IsOpened"));
        }
    }
}
