using System;
using System.IO;
using com.game;
using com.game.module.FightAwake;
using com.game.module.test;
using Com.Game.Module.Role;
using Proto;
using com.net;
using UnityEngine;
using Xunit;

namespace Tests.Gear
{
    /// <summary>
    /// The imprint window's resolve page picks the imprint bag's goods by colour (a colour's tick adds
    /// its goods, its second click takes them away) and sums the essence they give; the resolve sends the picked ids.
    /// The window is built from the data folder's placeholder and tables, the bag comes through Main's dispatch.
    /// </summary>
    [Collection("gear-pages")]
    public class ImprintPagesTests
    {
        private static Main main;
        private static World.SentPackets net;

        public ImprintPagesTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net = new World.SentPackets();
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
            EngineLoop.Frame();
        }

        private static void Click(GameObject root, string path)
        {
            UICamera.Notify(root.transform.Find(path).gameObject, "OnClick", null);
        }

        // GoodsInfoMsg_5_1 of the imprint bag (repos 19): one good a (id, goods id, count).
        private static void ImprintBag(params uint[] goods)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 5);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUByte(ms, 19);
            proto_util.writeShort(ms, (short)(goods.Length / 3));
            for (int i = 0; i < goods.Length; i += 3)
            {
                proto_util.writeUInt(ms, goods[i]);
                proto_util.writeUInt(ms, goods[i + 1]);
                proto_util.writeUShort(ms, (ushort)(i / 3 + 1));
                proto_util.writeUInt(ms, goods[i + 2]);
                ms.Write(new byte[3 + 12], 0, 15);
                proto_util.writeString(ms, "");
                ms.Write(new byte[1 + 8 + 2 + 2], 0, 13);
            }
            Dispatch(ms);
        }

        private static void Dispatch(MemoryStream ms)
        {
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        // The imprint bag is asked on entering the world, the battle spirit's imprints only after 108_1: a bag that
        // comes first is kept and its update raised.
        [Fact]
        public void TheImprintBagBeforeTheSpiritsImprintsIsKept()
        {
            GoodsControl.Instance.ToString();
            ImpressControl.Instance.ToString();
            ImpressMode.Instance.BagList.Clear();
            ImpressMode.Instance.FightIdList.Clear();
            int raised = 0;
            DataUpateHandler count = (sender, code) => { if (code == ImpressMode.UPDATE_BAG_IMPRESS) raised++; };
            ImpressMode.Instance.dataUpdated += count;
            try
            {
                ImprintBag(981, 620002, 1);
            }
            finally
            {
                ImpressMode.Instance.dataUpdated -= count;
            }
            Assert.Single(ImpressMode.Instance.BagList);
            Assert.True(raised > 0);
        }

        [Fact]
        public void TheResolvePagePicksTheBagsImprintsByColourAndSendsTheirIds()
        {
            GoodsControl.Instance.ToString();
            ImpressControl.Instance.ToString();
            ImpressMode.Instance.BagList.Clear();
            // ImprintOnListMsg_130_10, as the battle spirit's open asks it before the bag: level 1 wears nothing.
            MemoryStream worn = new MemoryStream();
            proto_util.writeUByte(worn, 130);
            proto_util.writeUByte(worn, 10);
            proto_util.writeShort(worn, 1);
            proto_util.writeUByte(worn, 1);
            proto_util.writeShort(worn, 0);
            Dispatch(worn);
            // Two blue Imprints of Life (value 10 each) in one good, one purple Imprint of Guard (value 30).
            ImprintBag(982, 620001, 2, 981, 620002, 1);
            ViewManager.CloseAllView();
            // The frames below run only the views: Main's own start (the game's start) is not this test's.
            main.enabled = false;
            FightAwakeNewView.Instance.OpenView();
            Frames(() => FightAwakeNewView.Instance.gameObject != null);
            GameObject window = FightAwakeNewView.Instance.gameObject;
            Click(window, "function/chb_Impress");
            Frames(() => false);
            Click(window, "MainImpressView/function/chb_resolve");
            Frames(() => false);
            Transform page = window.transform.Find("MainImpressView/ImpressResolveView");
            Func<string> essence = () => page.Find("Fragment/nextFragmentNum").GetComponent<UILabel>().text;
            Assert.Equal("+0", essence());

            Click(page.gameObject, "Blue");
            Assert.Equal("+20", essence());
            Click(page.gameObject, "Purple");
            Assert.Equal("+50", essence());
            Click(page.gameObject, "Blue");
            Assert.Equal("+30", essence());

            // A Main that an earlier test started may have made its own socket during the frames: this test's again.
            AppNet.gameNet = net;
            net.sent.Clear();
            Click(page.gameObject, "btn_AllResolve");
            // 130_3: the picked ids, the Imprint of Guard alone.
            Assert.Equal(new byte[] { 130, 3, 0, 1, 0, 0, 3, 0xD5 }, net.Last);
            FightAwakeNewView.Instance.CloseView();
            Frames(() => false);
            main.enabled = true;
        }
    }
}
