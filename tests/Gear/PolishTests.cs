/*
 * Drives the alchemy window to its polish page through the engine loop and checks the page's
 * labels before and after a reroll. Setup, Receive and the recording Socket come in through the
 * static import of Tests.Dungeon.Net. The order of steps matters. The tables and the singleton
 * controls must exist before the goods and equip-place replies are dispatched. Those replies must
 * arrive before the view opens so it renders their data. The button's request and its two answers
 * then rewrite the same labels.
 */
using System.IO;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Gear
{
    /// <summary>The alchemy window's polish page, opened on it as the window's own guide opens it, built from the
    /// data folder's placeholder and tables; the server's messages go through Main's dispatch.</summary>
    [Collection("Engine")]
    public class PolishTests
    {
        /// <summary>
        /// Pumps up to 200 engine frames and stops as soon as done returns true, so each wait lasts
        /// at most about a second of sleeps plus frame time; a predicate that is always false runs
        /// all 200 frames.
        /// </summary>
        static void Frames(System.Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundles are read in the background
            }
        }

        /// <summary>
        /// Writes one goods record in the layout the 5_1 handler reads: id, goods id, a ushort,
        /// count, then zero blocks and an empty string; every length here must match the reader or
        /// each later field of the message shifts.
        /// </summary>
        static void Goods(MemoryStream ms, uint id, uint goodsId, uint count)
        {
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, goodsId);
            proto_util.writeUShort(ms, 1);
            proto_util.writeUInt(ms, count);
            // The array length and the count argument must agree (15 here), or the stream gets
            // fewer bytes than the layout needs.
            ms.Write(new byte[3 + 12], 0, 15);
            proto_util.writeString(ms, "");
            ms.Write(new byte[1 + 8], 0, 9);
        }

        // SmeltGetEquipInfoMsg_14_2: place 1 with tier 1 (its attributes and its roll) and tier 2 closed.
        static void EquipPos(MemoryStream ms, uint[] polish, uint[] roll)
        {
            proto_util.writeShort(ms, 1);
            proto_util.writeUByte(ms, 1);
            ms.Write(new byte[2 + 1 + 1 + 2 + 1 + 1 + 4 + 2], 0, 14);
            proto_util.writeShort(ms, 2);
            ms.Write(new byte[] { 1, 1 }, 0, 2);
            // Polish ids and roll ids go as two length-prefixed uint lists; an empty roll array
            // writes a zero-length list, which is how the first message carries no reroll yet.
            proto_util.writeLoopUInt(ms, new System.Collections.Generic.List<uint>(polish));
            proto_util.writeLoopUInt(ms, new System.Collections.Generic.List<uint>(roll));
            ms.Write(new byte[] { 2, 0, 0, 0, 0, 0 }, 0, 6);
            ms.Write(new byte[2 + 2 + 4 + 2], 0, 10);
        }

        /// <summary>
        /// Find returns null for a wrong path, so a mistyped path fails as a NullReferenceException
        /// rather than as an assertion.
        /// </summary>
        static string Text(Transform page, string path)
        {
            return page.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void ARerollsAnswerShowsTheNewAttributesBesideTheWornOnes()
        {
            Setup();
            // The tables are loaded before any control or view reads them; the attribute texts and
            // fight numbers asserted below come from their rows.
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            // ViewTree.go is shared by the tests of the collection: it is made only when no
            // earlier test left one.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // The ToString calls only force the controls to be constructed, so they exist before
            // the replies below are dispatched.
            Singleton<RoleControl>.Instance.ToString();
            Singleton<GoodsControl>.Instance.ToString();
            Singleton<PolishControl>.Instance.ToString();
            // Level and gold are written on the shared MeVo and are not put back at the end.
            com.game.vo.MeVo.instance.Level = 12;
            com.game.vo.MeVo.instance.gold = 50000;
            // GoodsInfoMsg_5_1: the Iron Sword worn in place 1 (its PEquip), three polish stones in the bag.
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 2);
                proto_util.writeShort(ms, 1);
                Goods(ms, 801, 20001, 1);
                proto_util.writeShort(ms, 1);
                ms.Write(new byte[] { 1, 0, 0, 0, 0, 0, 120, 0, 0, 0, 0, 0, 0, 0, 0 }, 0, 15);
                proto_util.writeShort(ms, 0);
            });
            // This message's leading byte is 1 where the worn one's is 2, which sends the stones
            // to the bag; the count of 3 becomes the 3 in the 3/1 label below.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); Goods(ms, 931, 100012, 3); ms.Write(new byte[4], 0, 4); });
            // The first place message has polish ids 101 to 103 and an empty roll list, so only
            // the worn column is filled.
            Receive(14, 2, ms => EquipPos(ms, new uint[] { 101, 102, 103 }, new uint[0]));
            // Cleared so that the Contains check after the click sees only what the click sent.
            Socket.sent.Clear();
            // The frames below run only the views: Main's own start (the game's start) is not this test's.
            AppNet.main.enabled = false;
            // The navigation id is set before OpenView so that the window opens on the polish
            // page.
            AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_POLISH;
            AlchemyView.Instance.OpenView();
            Frames(() => PolishView.Instance.gameObject != null && PolishView.Instance.gameObject.activeSelf);
            Transform page = PolishView.Instance.transform;
            // An active page is not yet a filled one: this waits until the last row's label has
            // text.
            Frames(() => Text(page, "left/equipInfo/attribute/xilian/lock2/attribute1") != "");
            Assert.Equal("[09C600]生命：120（2星）[-]", Text(page, "left/equipInfo/attribute/xilian/lock0/attribute1"));
            Assert.Equal("[09C600]暴击：20（2星）[-]", Text(page, "left/equipInfo/attribute/xilian/lock2/attribute1"));
            Assert.Equal("57", Text(page, "left/equipInfo/attribute/lab_fight1"));
            Assert.Equal("3/1", Text(page, "left/showItem/xilian/item/num"));

            // A Main that an earlier test started may have made its own socket during the frames: this test's again.
            AppNet.gameNet = Socket;
            // Notify delivers OnClick to the button as a real click would, and the request is
            // expected to go out as 14_11.
            UICamera.Notify(page.Find("left/btnxl/btn_polish").gameObject, "OnClick", null);
            Assert.Contains("14_11", Socket.sent);
            // The answers come in this order: the places with roll 102, 104, 105, then the 14_11
            // result 0. The rolled attributes appear in the attribute2 column while attribute1
            // still shows the worn one.
            Receive(14, 2, ms => EquipPos(ms, new uint[] { 101, 102, 103 }, new uint[] { 102, 104, 105 }));
            Receive(14, 11, ms => proto_util.writeUShort(ms, 0));
            Assert.Equal("[9d7354]物防：15（1星）[-]", Text(page, "left/equipInfo/attribute/xilian/lock0/attribute2"));
            Assert.Equal("[009CED]命中：30（3星）[-]", Text(page, "left/equipInfo/attribute/xilian/lock1/attribute2"));
            Assert.Equal("[dc36ff]闪避：40（4星）[-]", Text(page, "left/equipInfo/attribute/xilian/lock2/attribute2"));
            Assert.Equal("[09C600]生命：120（2星）[-]", Text(page, "left/equipInfo/attribute/xilian/lock0/attribute1"));
            Assert.Equal("[09c600]85[-]", Text(page, "left/equipInfo/attribute/lab_fight2"));
            // The closing view is given all 200 frames before Main is enabled again for the next
            // test.
            AlchemyView.Instance.CloseView();
            Frames(() => false);
            AppNet.main.enabled = true;
        }
    }
}
