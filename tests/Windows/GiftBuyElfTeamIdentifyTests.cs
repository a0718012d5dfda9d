using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.consts;
using com.game.module.ElfAdventure;
using com.game.module.SkillViewNew;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;
using com.net;
using Com.Game.Module.Elf;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Windows
{
    /// <summary>
    /// The rules of two windows reached through other windows, with the views built from the data folder's
    /// placeholders: the gift buy window's count and buy, the elf adventure team's choice against the task's need.
    /// </summary>
    [Collection("gift-elf-identify")]
    public class GiftBuyElfTeamIdentifyTests
    {
        private static Main main;

        public GiftBuyElfTeamIdentifyTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = new World.SentPackets();
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
        }

        private static void Frames(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
        }

        private static void Click(GameObject root, string path)
        {
            UICamera.Notify(root.transform.Find(path).gameObject, "OnClick", null);
        }

        // The count steps by its unit, drops by one once at or below a unit, stops at the most; the buy hands the
        // count and its total on and closes; a count of none closes and hands nothing on.
        [Fact]
        public void TheGiftBuyStepsItsCountAndHandsTheBoughtCountOn()
        {
            MeVo.instance.gold = 100000;
            QuickBuyWindow window = Singleton<QuickBuyWindow>.Instance;
            List<QuickBuyVo> bought = new List<QuickBuyVo>();
            window.OpenView(new QuickBuyVo("Gifts", 20, 10, 10, 100, StoreShopConst.MoneyType.Diam_Bind_First, "desc"), bought.Add);
            Frames(() => window.gameObject != null);
            GameObject go = window.gameObject;
            Assert.Equal("10", go.transform.Find("num/lab_num").GetComponent<UILabel>().text);
            Click(go, "num/btn_d");
            Assert.Equal("9", go.transform.Find("num/lab_num").GetComponent<UILabel>().text);
            for (int i = 0; i < 10; i++)
            {
                Click(go, "num/btn_a");
            }
            Assert.Equal("100", go.transform.Find("num/lab_num").GetComponent<UILabel>().text);
            Assert.Equal("2000", go.transform.Find("need/value").GetComponent<UILabel>().text);
            Click(go, "btn_buy");
            Assert.Single(bought);
            Assert.Equal(100, bought[0].num);
            Assert.Equal(2000ul, bought[0].priceTotal);
            Assert.False(window.IsOpened);

            window.OpenView(new QuickBuyVo("Gifts", 20, 0, 10, 100, StoreShopConst.MoneyType.Diam_Bind_First, "desc"), bought.Add);
            Frames(() => window.gameObject != null);
            Click(window.gameObject, "btn_buy");
            Assert.Single(bought);
            Assert.False(window.IsOpened);
        }

        // The go button opens only once the chosen elves' fight reaches the need, a fourth elf is not taken, and the
        // choice goes to the caller (a rob's choice is kept as the elves used).
        [Fact]
        public void TheElfTeamGoesOnlyWhenItsFightReachesTheNeed()
        {
            ReceiveElfStore(4);
            List<PCustomDataType.PElf> elves = Singleton<ElfMode>.Instance.m_ElfStoreList;
            Assert.Equal(4, elves.Count);
            // The list sorts by level, highest first: items 0 and 1 are elves 4 and 3.
            int need = int.Parse(ElfMode.Instance.FightValueCC(ElfMode.ClaceElfBaseProperty(elves[3]), elves[3]))
                + int.Parse(ElfMode.Instance.FightValueCC(ElfMode.ClaceElfBaseProperty(elves[2]), elves[2]));

            Singleton<ElfAdventureMode>.Instance.usedElfId.Clear();
            List<uint> chosen = null;
            ElfAGoView view = Singleton<ElfAGoView>.Instance;
            view.OpenView(need, list => chosen = new List<uint>(list), null);
            Frames(() => view.gameObject != null);
            GameObject go = view.gameObject;
            Button btnGo = go.transform.Find("btn_go").GetComponent<Button>();
            Click(go, "storelist/PageView/0/0");
            Assert.False(btnGo.isEnabled);
            Click(go, "storelist/PageView/0/1");
            Assert.True(btnGo.isEnabled);
            Click(go, "storelist/PageView/0/2");
            Click(go, "storelist/PageView/0/3");
            Click(go, "btn_go");
            Assert.Equal(new List<uint> { 4, 3, 2 }, chosen);
            Assert.Equal(new List<uint> { 4, 3, 2 }, Singleton<ElfAdventureMode>.Instance.usedElfId);
            Assert.False(view.IsOpened);
        }

        // A second rob's picker starts with nothing chosen: the first rob's elf is hidden as used, and the second
        // choice goes to the caller alone.
        [Fact]
        public void TheElfPickerOpenedAgainStartsWithNothingChosen()
        {
            ReceiveElfStore(2);

            Singleton<ElfAdventureMode>.Instance.usedElfId.Clear();
            List<uint> chosen = null;
            ElfAGoView view = Singleton<ElfAGoView>.Instance;
            // The list sorts by level, highest first: elf 2, then (elf 2 used) elf 1.
            foreach (uint id in new uint[] { 2, 1 })
            {
                view.OpenView(0, list => chosen = new List<uint>(list), null);
                Frames(() => view.gameObject != null);
                Click(view.gameObject, "storelist/PageView/0/0");
                Click(view.gameObject, "btn_go");
                Assert.Equal(new List<uint> { id }, chosen);
                Assert.False(view.IsOpened);
            }
            Assert.Equal(new List<uint> { 2, 1 }, Singleton<ElfAdventureMode>.Instance.usedElfId);
        }

        // The elf store (110_2) through Main's dispatch: elves 1..count of kind 1001, elf N at level 10 + N.
        private static void ReceiveElfStore(short count)
        {
            ElfControl.Instance.ToString();
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 2);
            proto_util.writeShort(ms, count);
            for (uint id = 1; id <= count; id++)
            {
                proto_util.writeUInt(ms, id);
                proto_util.writeUInt(ms, 1001);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 10 + id);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeUByte(ms, 0);
            }
            proto_util.writeUByte(ms, 0);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        // PEquipAppraise a roll: hp and min attack (types 1 and 3) of the colours given.
        private static void Roll(MemoryStream ms, byte hpColor, byte attColor)
        {
            proto_util.writeShort(ms, 2);
            foreach (byte[] a in new[] { new byte[] { 1, hpColor }, new byte[] { 3, attColor } })
            {
                proto_util.writeUByte(ms, a[0]);
                proto_util.writeBool(ms, false);
                proto_util.writeUInt(ms, 10u * a[1]);
                proto_util.writeUByte(ms, a[1]);
            }
        }

        // Five identifies at once (SmeltAppraiseMsg_14_20 through Main's dispatch) show the rolls best first; the kept
        // roll goes to the server by the slot it came in, and the current roll (first row) sends nothing.
        [Fact]
        public void TheMultiIdentifyKeepsTheChosenRollByItsServerSlot()
        {
            Assets.Scripts.com.game.module.Identify.IdentifyControl.Instance.ToString();
            World.SentPackets net = (World.SentPackets)AppNet.gameNet;
            PCustomDataType.PGoods blade = new PCustomDataType.PGoods { id = 921, goodsId = 20011, count = 1 };
            blade.equip.Add(new PCustomDataType.PEquip { pos = 1, wingAttr = new List<PCustomDataType.PKeyValue>(),
                appraiseAttr = new List<PCustomDataType.PEquipAppraise> { new PCustomDataType.PEquipAppraise { type = 1, val = 30, color = 3 } },
                ringStrenAttr = new List<uint>() });
            Singleton<RoleMode>.Instance.equipList.Add(blade);
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyView>.Instance.identifyViewType =
                Assets.Scripts.com.game.module.Identify.IdentifyView.IdentifyViewType.again;
            com.game.module.Identify.MultiIdentifyView view = Singleton<com.game.module.Identify.MultiIdentifyView>.Instance;
            view.OpenView(blade);
            Frames(() => view.gameObject != null);
            GameObject go = view.gameObject;
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 14);
            proto_util.writeUByte(ms, 20);
            proto_util.writeUShort(ms, 0);
            proto_util.writeUInt(ms, 921);
            proto_util.writeUByte(ms, 2);
            proto_util.writeShort(ms, 5);
            Roll(ms, 2, 2);
            Roll(ms, 1, 1);
            Roll(ms, 5, 4);
            Roll(ms, 4, 4);
            Roll(ms, 3, 1);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
            Assert.Equal("[FF6600]生命：50[-]\n[dc36ff]最小物攻：40[-]\n", go.transform.Find("grid/1/attr").GetComponent<UILabel>().text);
            net.sent.Clear();
            Click(go, "btnSubmit");
            Assert.Empty(net.sent);
            Click(go, "grid/2");
            Click(go, "btnSubmit");
            Assert.Equal(new byte[] { 14, 34, 2, 0, 0, 3, 0x99, 4 }, net.Last);
            view.CloseView();
            Singleton<RoleMode>.Instance.equipList.Remove(blade);
        }
    }
}
