using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.game;
using com.game.module.test;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using com.net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Gear
{
    /// <summary>
    /// The closet's four tabs (one group in the placeholder) each show their page alone, the role window
    /// opening the closet as the "I want to be strong" list does (OpenCloset); built from the data folder's placeholders.
    /// </summary>
    [Collection("gear-pages")]
    public class ClosetPagesTests
    {
        private static readonly string[] Pages = { "huanhua", "qianghua", "fumo", "infuse" };

        public ClosetPagesTests()
        {
            AppNet.main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.gameNet = new World.SentPackets();
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
        }

        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
        }

        private static void Shows(GameObject panel, string page)
        {
            foreach (string name in Pages)
            {
                Assert.True(name == page == panel.transform.Find(name).gameObject.activeSelf, name);
            }
        }

        [Fact]
        public void TheClosetsTabsEachShowTheirPageAlone()
        {
            Singleton<ClosetControl>.Instance.ToString();
            // WardrobeInfoMsg_72_1: the Red Robe, worn, for ever, strengthened once.
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 72);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUByte(ms, 0);
            proto_util.writeShort(ms, 1);
            proto_util.writeUInt(ms, 50001); proto_util.writeUByte(ms, 2); proto_util.writeBool(ms, true);
            proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 5);
            proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            AppNet.main.Dispatch(data);

            ViewManager.CloseAllView();
            RoleView.Instance.OpenCloset(ClosetSubViewType.huanhua);
            for (int i = 0; i < 200 && RoleView.Instance.gameObject == null; i++) Frames(1);
            Frames(2);
            GameObject panel = RoleView.Instance.transform.Find("Closet/1/panel").gameObject;
            Shows(panel, "huanhua");
            foreach (string tab in new[] { "qianghua", "fumo", "guanzhu", "qianghua", "guanzhu", "fumo", "huanhua" })
            {
                UICamera.Notify(panel.transform.Find("function/" + tab).gameObject, "OnClick", null);
                Frames(2);
                Shows(panel, tab == "guanzhu" ? "infuse" : tab);
            }
            RoleView.Instance.CloseView();
            Frames(1);
        }

        private static void Dispatch(byte module, byte sub, Action<MemoryStream> body)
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

        // The robe with four enchant attributes and 3 Enchant Shards in the bag, its enchant page opened and the
        // paths clicked in turn.
        private static Transform EnchantPage(params string[] paths)
        {
            Singleton<ClosetControl>.Instance.ToString();
            GoodsControl.Instance.ToString();
            Dispatch(72, 1, ms =>
            {
                proto_util.writeUByte(ms, 0);
                PWardrobe robe = new PWardrobe { id = 50001, type = 2, isEquip = true, strenLvl = 1, strenExp = 5 };
                for (byte i = 1; i <= 4; i++)
                {
                    robe.enchantAttr.Add(new PWardrobeEnchant { type = i, val = 100, color = 2 });
                }
                PWardrobe.writeLoop(ms, new List<PWardrobe> { robe });
            });
            Dispatch(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                PGoods.writeLoop(ms, new List<PGoods> { new PGoods { id = 915, goodsId = 100086, pos = 1, count = 3 } });
            });

            ViewManager.CloseAllView();
            RoleView.Instance.OpenCloset(ClosetSubViewType.huanhua);
            for (int i = 0; i < 200 && RoleView.Instance.gameObject == null; i++) Frames(1);
            Frames(2);
            System.Threading.Thread.Sleep(600); // the closet takes a robe's click half a second after the last one
            Frames(1);
            Transform panel = RoleView.Instance.transform.Find("Closet/1/panel");
            foreach (string path in new[] { "left/body/ScrollView/Grid/50001", "function/fumo" }.Concat(paths))
            {
                UICamera.Notify(panel.Find(path).gameObject, "OnClick", null);
                Frames(2);
            }
            return panel;
        }

        // The enchant page with one lock (2 shards needed) and 3 Enchant Shards: the shard picks 2,
        // its remove button gives one back, and the shard clicked again fills the need, 2 of 3.
        [Fact]
        public void TheEnchantShardPickedAgainAfterARemoveFillsTheNeed()
        {
            Transform panel = EnchantPage("fumo/fumo/1/lock", "fumo/ScrollView/Grid/100086",
                "fumo/ScrollView/Grid/100086/btn_d", "fumo/ScrollView/Grid/100086");
            Assert.Equal("2/3", panel.Find("fumo/ScrollView/Grid/100086/item/num").GetComponent<UILabel>().text);
            Assert.Equal("2/2", panel.Find("fumo/bottom/slider/label").GetComponent<UILabel>().text);
            RoleView.Instance.CloseView();
            Frames(1);
        }

        // Two of 3 shards picked (one lock), then a fourth shard comes into the bag (5_1): the row still shows
        // the pick the enchant request sends, 2 of 4, with its remove button.
        [Fact]
        public void AShardComingIntoTheBagKeepsThePickOnItsRow()
        {
            Transform panel = EnchantPage("fumo/fumo/1/lock", "fumo/ScrollView/Grid/100086");
            Dispatch(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                PGoods.writeLoop(ms, new List<PGoods> { new PGoods { id = 915, goodsId = 100086, pos = 1, count = 4 } });
            });
            Frames(2);
            Assert.Equal("2/4", panel.Find("fumo/ScrollView/Grid/100086/item/num").GetComponent<UILabel>().text);
            Assert.True(panel.Find("fumo/ScrollView/Grid/100086/btn_d").gameObject.activeSelf);
            RoleView.Instance.CloseView();
            Frames(1);
        }
    }
}
