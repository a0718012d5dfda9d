using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.consts;
using com.game.module.ElfAdventure;
using com.game.module.SkillViewNew;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Elf;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Windows
{
    /// <summary>
    /// WINDOWS-3's own rules of two windows reached through other windows, with the views built from the data folder's
    /// placeholders: the gift buy window's count and buy, the elf adventure team's choice against the task's need.
    /// </summary>
    [Collection("windows-b")]
    public class WbWindowTests
    {
        private static Main main;

        public WbWindowTests()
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
            ElfControl.Instance.ToString();
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 110);
            proto_util.writeUByte(ms, 2);
            proto_util.writeShort(ms, 4);
            for (uint id = 1; id <= 4; id++)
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
    }
}
