/*
 * Tests that drive the game's message handling and HUD windows end to end. Receive packs a module
 * byte, a sub byte and a body into a NetData and hands it to Main.Dispatch. From there the
 * registered controller updates its mode, and the tests read that mode or singleton view right
 * away. Frames pumps EngineLoop until a view's GameObject exists. Main, the modes, the views and
 * MeVo are shared singletons that outlive each test, so tests that change tables or the player
 * restore them in finally blocks. The "world" collection keeps xUnit from running these tests in
 * parallel with that shared state.
 */
using System;
using System.IO;
using System.Linq;
using com.game;
using com.game.module.login;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.OffHook;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    /// <summary>
    /// The HUD's windows and the server choice: a server message through Main's dispatch to the controller, mode and view,
    /// as the running program joins them, with the views built from the data folder's placeholders.
    /// </summary>
    [Collection("world")]
    public class HudViewsServerChoiceTests
    {
        /// <summary>
        /// Static and reused: the constructor runs once per test, but it takes the Main already
        /// stored in AppNet.main, so only one Main component is ever created.
        /// </summary>
        private static Main main;
        /// <summary>
        /// A new recorder for each test, since xUnit builds a fresh class instance per test. It is
        /// installed as AppNet.gameNet, and tests read its sent list, Last and port.
        /// </summary>
        private readonly SentPackets net = new SentPackets();

        public HudViewsServerChoiceTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            // The data folder is four levels up from the test binaries' directory, where the build
            // output sits under the project.
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            // Points PlayerPrefs at a newly created temporary file, so stored preferences never
            // come from an earlier run.
            PlayerPrefs.filePath = Path.GetTempFileName();
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            // The view root is created only once and then shared by every view opened in any test.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // These Instance reads matter only for their side effect: the controllers must exist
            // before the tests dispatch messages meant for them.
            RoleControl.Instance.ToString();
            OffHookControl.Instance.ToString();
            com.game.module.BraveDuel.BraveDuelControl.Instance.ToString();
        }

        /// <summary>
        /// Builds a frame of [module][sub][body...] and copies it into a NetData of exactly that
        /// length. For example, TitleAnswer(0, 1, 1001) yields 42, 2, then a ushort 0, a byte 1 and
        /// a uint 1001. Dispatch is called synchronously, which is why the tests can assert
        /// straight after it.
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
            main.Dispatch(data);
        }

        /// <summary>
        /// Steps at most 60 frames and stops early once done returns true. It never fails by
        /// itself; if the view never loads, the assertions that follow report it.
        /// </summary>
        private static void Frames(Func<bool> done)
        {
            for (int i = 0; i < 60 && !done(); i++)
            {
                EngineLoop.Frame();
            }
        }

        private static void TitleAnswer(ushort code, byte op, uint id)
        {
            // Module 42, sub 2 carries a result code, an op (1 to wear, 0 to take off) and a title
            // id.
            Receive(42, 2, ms => { proto_util.writeUShort(ms, code); proto_util.writeUByte(ms, op); proto_util.writeUInt(ms, id); });
        }

        [Fact]
        public void TheTitlesOwnedComeFromTheListAndTheWornOnesFromEachAnswer()
        {
            // Two owned titles (1001, 2001), followed by a zero-length second list.
            Receive(42, 1, ms => { proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 1001); proto_util.writeUInt(ms, 2001); proto_util.writeShort(ms, 0); });
            Assert.Equal(new uint[] { 1001, 2001 }, RoleMode.Instance.titleList);
            // Cleared so the worn list below is built only by the answers that follow.
            MeVo.instance.titleList.Clear();
            TitleAnswer(0, 1, 1001);
            // A nonzero code is a refusal, so 2001 is never added while 1001 stays worn.
            TitleAnswer(1, 1, 2001);
            Assert.Equal(new uint[] { 1001 }, MeVo.instance.titleList);
            // Op 0 with code 0 takes 1001 off again, which leaves the list empty.
            TitleAnswer(0, 0, 1001);
            Assert.Empty(MeVo.instance.titleList);
        }

        [Fact]
        public void TheHooksRewardsGoOnlyWhenTheServerGivesThem()
        {
            Receive(3, 57, ms =>
            {
                // Four uints: the first and the second, which is remainTime (36000), then two
                // more. After them come two key/value ushort pairs.
                proto_util.writeUInt(ms, 7200); proto_util.writeUInt(ms, 36000); proto_util.writeUInt(ms, 5000); proto_util.writeUInt(ms, 100);
                proto_util.writeUShort(ms, 12); proto_util.writeUShort(ms, 5000); proto_util.writeUShort(ms, 13); proto_util.writeUShort(ms, 2500);
                proto_util.writeBool(ms, true); proto_util.writeShort(ms, 0);
                // After a bool and an empty list, a one-entry goods list holds item 100001 with a
                // count of 5.
                proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 100001); proto_util.writeUInt(ms, 5);
            });
            Assert.Equal(36000u, OffHookMode.Instance.info.remainTime);
            // Sub 60 with a nonzero ushort keeps the goods; only 0 empties the list.
            Receive(3, 60, ms => proto_util.writeUShort(ms, 1));
            Assert.Single(OffHookMode.Instance.info.goods);
            Receive(3, 60, ms => proto_util.writeUShort(ms, 0));
            Assert.Empty(OffHookMode.Instance.info.goods);
        }

        [Fact]
        public void AHookCardRunningPastTheIdleTimeEndsTheRatesList()
        {
            // Ten minutes of idle time left, the hook card (key 1) runs twenty.
            Receive(3, 57, ms =>
            {
                // remainTime is 600 seconds, which the next test comment calls ten minutes.
                proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 600); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 100);
                proto_util.writeUShort(ms, 12); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 13); proto_util.writeUShort(ms, 0);
                // A one-entry list: key 1 with value 1200, the twenty minutes of the card.
                proto_util.writeBool(ms, false); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 1200);
                proto_util.writeShort(ms, 0);
            });
            // The card outlasts the remaining time, so the description is a single range line,
            // 0-20, with no later rate line after it.
            Assert.Matches(@"^\[5e4641\]0-20分钟\[-\]\[5b3818\]\d+/min\n\[-\]$", OffHookMode.Instance.GetHookRateDesc());
        }

        [Fact]
        public void MatchingOpensOnItsStartAndClosesOnlyOnAStop()
        {
            // Sub 4 with code 0 opens the matching window, but its prefab loads over frames.
            Receive(111, 4, ms => proto_util.writeUShort(ms, 0));
            Frames(() => MatchingView.Instance.gameObject != null);
            Assert.True(MatchingView.Instance.IsOpened);
            Assert.Equal("取消", MatchingView.Instance.FindInChild<UILabel>("btn_cel/label").text);
            // Sub 5 with a nonzero code leaves the window open; only code 0 closes it.
            Receive(111, 5, ms => proto_util.writeUShort(ms, 1));
            Assert.True(MatchingView.Instance.IsOpened);
            Receive(111, 5, ms => proto_util.writeUShort(ms, 0));
            Assert.False(MatchingView.Instance.IsOpened);
        }

        /// <summary>
        /// A minimal view that only turns on the money bar, so the bar's ownership can be tested
        /// without real content.
        /// </summary>
        public class MoneyWindow : BaseView<MoneyWindow>
        {
            public override bool IsShowMoney { get { return true; } }
        }

        public class OtherMoneyWindow : BaseView<OtherMoneyWindow>
        {
            public override bool IsShowMoney { get { return true; } }
        }

        // The money bar goes with the last window that showed it; another window's close leaves it.
        [Fact]
        public void AWindowShowingMoneyOpensTheMoneyBarAndTakesItAwayWithItself()
        {
            MoneyWindow first = Singleton<MoneyWindow>.Instance;
            // GameObjects are set by hand, so these windows count as loaded without any prefab.
            first.gameObject = new GameObject("first");
            OtherMoneyWindow second = Singleton<OtherMoneyWindow>.Instance;
            second.gameObject = new GameObject("second");
            first.OpenView();
            Frames(() => MoneyView.Instance.gameObject != null);
            Assert.True(MoneyView.Instance.IsOpened);
            second.OpenView();
            // Closing the first window while the second still shows money must leave the bar open.
            first.CloseView();
            Assert.True(MoneyView.Instance.IsOpened);
            second.CloseView();
            Assert.False(MoneyView.Instance.IsOpened);
        }

        [Fact]
        public void AnotherRoleEnteringIsAPlayerOfTheMapAndHisInfoOpensHisRoleScreen()
        {
            // Module 4, sub 4 carries a list of map roles; here one role, id 2002, registers as a
            // player of the map.
            Receive(4, 4, ms => { proto_util.writeShort(ms, 1); new PCustomDataType.PMapRole { id = 2002, name = "Rival", job = 1, level = 20 }.write(ms); });
            Assert.Equal("Rival", PlayerMgr.instance.getPlayer(2002).Name);
            OtherInfoView.Instance.OpenView(2002);
            // Opening the view for another role only sends request 3_3 for that role. The window
            // stays closed until the answer comes.
            Assert.Equal(Module_3.write_3_3(2002).ToArray(), net.Last);
            Assert.False(OtherInfoView.Instance.IsOpened);
            // The answer: code 0, one PRoleAttr for 2002, then two empty lists.
            Receive(3, 3, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeShort(ms, 1);
                new PCustomDataType.PRoleAttr { id = 2002, name = "Rival", level = 20, job = 1 }.write(ms);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            Assert.True(OtherInfoView.Instance.IsOpened);
            // Closed so later tests find the singleton view shut.
            OtherInfoView.Instance.CloseView();
        }

        // The hp potion (100136) used from the goods popup or the goods tips on a blood map: once, and only below full hp
        // and off its cooldown, which the use starts.
        [Fact]
        public void TheHpPotionUsedFromAGoodsWindowGoesOnceAndStartsItsCooldown()
        {
            SkillMode skills = SkillMode.Instance;
            Assets.Scripts.com.game.module.Tips.GoodsMindUseView popup = Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance;
            Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView tips = Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance;
            com.game.data.SysMapVo map = com.game.manager.BaseDataMgr.instance.GetMapVo(10001);
            MeVo.instance.mapId = 10001;
            // Marks map 10001 as a blood map for this test only; the finally block sets it back to
            // 0.
            map.is_blood = 1;
            GoodsControl.Instance.ToString();
            // Module 5, sub 1 puts a stack of the potion, with instance id 940, into the bag.
            Action<uint> potions = count => Receive(5, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); new PCustomDataType.PGoods { id = 940, goodsId = 100136, count = count }.write(ms); });
            potions(1);
            int level = MeVo.instance.Level;
            ulong hp = MeVo.instance.Hp, curHp = MeVo.instance.CurHp;
            MeVo.instance.Level = 1;
            MeVo.instance.Hp = 100;
            // Half of full hp, so a use is allowed.
            MeVo.instance.CurHp = 50;
            try
            {
                foreach (bool fromPopup in new[] { true, false })
                {
                    // A scale of 1000 lets a cooldown left by the previous pass run out within a
                    // few frames. The short sleep lets real time advance between frames.
                    Time.timeScale = 1000f; // past the cooldown of an earlier use
                    while (skills.IsUseEatCDByGoodsID(100136))
                    {
                        System.Threading.Thread.Sleep(5);
                        EngineLoop.Frame();
                    }
                    Time.timeScale = 1f;
                    // The first click sends one use (5_3 for 940). The second click comes while
                    // the cooldown started by the first is running, so it sends nothing. Either
                    // way the window closes.
                    foreach (int expected in new[] { 1, 0 })
                    {
                        IView window = fromPopup ? (IView) popup : tips;
                        if (fromPopup)
                        {
                            popup.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId(100136));
                        }
                        else
                        {
                            tips.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId(100136));
                        }
                        Frames(() => window.gameObject != null);
                        // Cleared so the count covers only this click.
                        net.sent.Clear();
                        (fromPopup ? popup.FindInChild<Button>("anchor/btn_use") : tips.FindInChild<Button>("background/Grid/btn_use")).onClick(null);
                        Assert.Equal(expected, net.sent.Count(p => p.AsSpan().SequenceEqual(Module_5.write_5_3(940, "").ToArray())));
                        Assert.True(skills.IsUseEatCDByGoodsID(100136));
                        Assert.False(window.IsOpened);
                    }
                }
            }
            finally
            {
                Time.timeScale = 1f;
                map.is_blood = 0;
                MeVo.instance.Hp = hp;
                MeVo.instance.CurHp = curHp;
                MeVo.instance.Level = level;
                // An empty stack takes the potion out of the bag again.
                potions(0);
            }
        }

        // The popup shown for 3 Gem Shards that combine (cost 1: a Gem of 3), closed, then shown for a Starter
        // Gift Pack: its use sends the pack's use (5_3), not the shards' combine (5_8).
        [Fact]
        public void TheUseOfAnItemShownAfterACombinableOneUsesIt()
        {
            Assets.Scripts.com.game.module.Tips.GoodsMindUseView popup = Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance;
            com.game.data.SysItemVo shard = com.game.manager.BaseDataMgr.instance.getGoodsVo(100003);
            GoodsControl.Instance.ToString();
            // Instance 941 holds the shards (100003) and instance 942 holds the pack (100902).
            Action<ushort, ushort> bag = (shards, packs) => Receive(5, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 2); new PCustomDataType.PGoods { id = 941, goodsId = 100003, count = shards }.write(ms); new PCustomDataType.PGoods { id = 942, goodsId = 100902, count = packs }.write(ms); });
            bag(3, 1);
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 1;
            // A cost of 1 makes the three shards combinable, so the popup first opens in its
            // combine form.
            shard.cost = 1;
            try
            {
                popup.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId(100003));
                Frames(() => popup.gameObject != null);
                popup.CloseView();
                popup.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId(100902));
                Frames(() => popup.gameObject != null);
                net.sent.Clear();
                popup.FindInChild<Button>("anchor/btn_use").onClick(null);
                // Exactly one packet is sent, and it is the pack's use rather than a 5_8 combine
                // for the shards.
                Assert.Equal(Module_5.write_5_3(942, "").ToArray(), Assert.Single(net.sent));
            }
            finally
            {
                shard.cost = 0;
                MeVo.instance.Level = level;
                popup.CloseView();
                bag(0, 0);
            }
        }

        [Fact]
        public void TheChosenServerGoesOnTheLoginAndTheLoginGoesThere()
        {
            LoginView login = Singleton<LoginView>.Instance;
            login.OpenView();
            // LoginView fills Info only after it loads, so the test waits on Info rather than on
            // the GameObject.
            Frames(() => login.Info != null);
            SelectServerView picker = Singleton<SelectServerView>.Instance;
            picker.OpenView();
            Frames(() => picker.gameObject != null);
            // Selects the first group tab, which fills the server grid.
            picker.FindInChild<UIToggle>("left/Grid/00000").value = true;
            // Entry 1 is the second server in the grid. Its click sets the login's Info and closes
            // the picker.
            picker.FindInChild<Button>("severList/panel/grid/1").onClick(picker.FindChild("severList/panel/grid/1"));
            Assert.Equal("Second server", login.Info.Name);
            Assert.False(picker.IsOpened);
            login.FindInChild<UIInput>("denglu/inp_account").value = "tester";
            login.FindInChild<Button>("denglu/btn_daanniu2").onClick(null);
            // The login connects to the chosen server's port and records its id.
            Assert.Equal(7002, net.port);
            Assert.Equal(2, LoginMode.Instance.serverId);
            // Info is put back on server 1 so later logins don't start from the second server.
            login.Info = SelectServerMode.Instance.GetServerInfoByServerId(1);
            login.CloseView();
        }
    }
}
