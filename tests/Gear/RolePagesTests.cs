using System;
using System.IO;
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using com.net;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Gear
{
    /// <summary>
    /// The dragon vein's next point, a rule of its own: 5_42 names the last point lit, the page shows the
    /// next row of SysDragonVeinVo under the next point; through Main's dispatch, the page opened from the dragon
    /// spirit's btn_change in the role window (the two pages share the DragonSpirit node).
    /// </summary>
    [Collection("role-pages")]
    public class RolePagesTests
    {
        private static Main main;
        private readonly World.SentPackets net = new World.SentPackets();

        public RolePagesTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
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

        // GoodsDragonEvinMsg_5_42 through Main's dispatch.
        private static void Vein(ushort id, byte isRebirth)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 5);
            proto_util.writeUByte(ms, 42);
            proto_util.writeUShort(ms, id);
            proto_util.writeUByte(ms, isRebirth);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        // GoodsInfoMsg_5_1 of one piece through Main's dispatch (a count of 0 takes it off).
        private static void Goods(byte repos, uint id, uint count, uint fightPoint)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 5);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUByte(ms, repos);
            PCustomDataType.PGoods goods = new PCustomDataType.PGoods { id = id, goodsId = 20011, pos = 1, count = count, bind = 1, durability = 100 };
            goods.equip.Add(new PCustomDataType.PEquip { pos = 1, fightPoint = fightPoint });
            PCustomDataType.PGoods.writeLoop(ms, new System.Collections.Generic.List<PCustomDataType.PGoods> { goods });
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);
        }

        // The dragon spirit piece's tip from its place, then the orange piece worn there is taken off: the tip's replace
        // says the place is locked and closes (it threw on the worn piece no longer there).
        [Fact]
        public void TheReplaceOfAPieceWhoseWornPieceWasTakenOffSaysThePlaceIsLocked()
        {
            GoodsControl.Instance.ToString();
            ViewManager.CloseAllView();
            // Earlier tests' bag and worn pieces carry no equip record, which the page reads of every candidate.
            GoodsMode.Instance.Clear();
            RoleMode.Instance.Clear();
            Goods(2, 821, 1, 300);
            Goods(16, 822, 1, 260);
            DragonSpiritMode.Instance.OpenId = 1;
            RoleView.Instance.OpenDragonSpirit();
            Frames(() => DragonSpiritView.Instance.IsOpened);
            UICamera.Notify(RoleView.Instance.transform.Find("DragonSpirit/Equipt/1").gameObject, "OnClick", null);
            DragonSpiritEquiptTipsView tips = DragonSpiritEquiptTipsView.Instance;
            Frames(() => tips.gameObject != null);
            Goods(2, 821, 0, 300);
            UICamera.Notify(tips.transform.Find("btnGrid/btn_replace").gameObject, "OnClick", null);
            Assert.False(tips.IsOpened);
            RoleView.Instance.CloseView();
            Goods(16, 822, 0, 260);
            Frames(() => false);
        }

        [Fact]
        public void TheDragonVeinShowsTheRowAfterTheLastPointLitUnderTheNextPoint()
        {
            DragonVienControl.Instance.Sen_5_42();
            Assert.Equal(new byte[] { 5, 42 }, net.Last);
            Vein(3, 0);
            ViewManager.CloseAllView();
            DragonSpiritMode.Instance.OpenId = 1;
            RoleView.Instance.OpenDragonSpirit();
            Frames(() => DragonSpiritView.Instance.IsOpened);
            Transform page = RoleView.Instance.transform.Find("DragonSpirit");
            UICamera.Notify(page.Find("btn_change").gameObject, "OnClick", null);
            Frames(() => false);

            Assert.True(DragonVienView.Instance.IsOpened);
            Assert.True(page.gameObject.activeSelf);
            Assert.Equal("0转", page.Find("num").GetComponent<UILabel>().text);
            // Points 1..3 lit with rows 1..3; row 4 (magic defence 90) is the next, under point 4.
            Assert.Equal("[fe7412]物防+[-][ffbd60]80[-]", page.Find("Equipt/3/att").GetComponent<UILabel>().text);
            Assert.Equal("[6cd000]下一级：[-][fe7412]魔防 + [-][ffbd60]90[-]", page.Find("Equipt/4/nextatt").GetComponent<UILabel>().text);
            Assert.Equal("[FF001E]0/4", page.Find("ascension/itemCount").GetComponent<UILabel>().text);

            // The second round (rebirth 1): its lit points show its rows, the others the first round's.
            RoleView.Instance.CloseView();
            Vein(15, 0);
            RoleView.Instance.OpenDragonSpirit();
            Frames(() => false);
            Assert.Equal("1转", page.Find("num").GetComponent<UILabel>().text);
            Assert.Equal("[fe7412]命中+[-][ffbd60]200[-]", page.Find("Equipt/5/att").GetComponent<UILabel>().text);
            Assert.Equal("[fe7412]生命+[-][ffbd60]110[-]", page.Find("Equipt/6/att").GetComponent<UILabel>().text);
            Assert.Equal("[6cd000]下一级：[-][fe7412]生命 + [-][ffbd60]220[-]", page.Find("Equipt/6/nextatt").GetComponent<UILabel>().text);
            RoleView.Instance.CloseView();
            Frames(() => false);
        }
    }
}
