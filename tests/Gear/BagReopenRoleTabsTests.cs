/*
 * Checks window behaviour that only shows across frames. The bag, destroyed on close and built
 * again, matches its first build, and each click on a role window tab leaves exactly one page
 * active. The constructor points the shared Main, the sent-packet recorder, the streaming assets
 * folder, the language text and the design tables at the data folder, so both tests run against
 * the same placeholders. Frames steps the engine while bundles load in the background. Click sends
 * OnClick through UICamera, and Text reads a label, each found by a path under the window's root.
 */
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
    /// A window destroyed on close opens again as on its first open (the bag, as the HUD's bag button opens it),
    /// and the role window's tabs each show their page alone; the views are built from the data folder's placeholders.
    /// </summary>
    [Collection("gear-pages")]
    public class BagReopenRoleTabsTests
    {
        private static Main main;

        public BagReopenRoleTabsTests()
        {
            // Reuses the Main another test left in AppNet.main, so every test class dispatches
            // through one object.
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = new World.SentPackets();
            // Four levels up from the build output folder to the data folder.
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(data, "StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
        }

        /// <summary>
        /// Steps at most 200 frames until done holds, then always runs one more, so whatever the
        /// last frame started is carried out. With () =&gt; false it runs 201 frames, which callers
        /// use to let a close finish.
        /// </summary>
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

        private static string Text(GameObject root, string path)
        {
            return root.transform.Find(path).GetComponent<UILabel>().text;
        }

        // The HUD's bag button: the other windows close, the bag opens on its items.
        private static GoodsView OpenBag()
        {
            ViewManager.CloseAllView(false);
            GoodsView.Instance.OpenView(GoodsMode.BagCategory.Item);
            // The bag counts as ready once the first slot's count label exists.
            Frames(() => GoodsView.Instance.gameObject != null && GoodsView.Instance.transform.Find("content/PageView/0/0/num") != null);
            return GoodsView.Instance;
        }

        [Fact]
        public void TheBagOpensAgainAfterItsCloseWithItsPagesGoodsAndEquipList()
        {
            GoodsControl.Instance.ToString();
            com.game.vo.MeVo.instance.job = 1;
            // GoodsInfoMsg_5_1: the bag (repos 1), 3 Health Potions in slot 1.
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 5);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUByte(ms, 1);
            proto_util.writeShort(ms, 1);
            proto_util.writeUInt(ms, 901);
            proto_util.writeUInt(ms, 100001);
            proto_util.writeUShort(ms, 1);
            proto_util.writeUInt(ms, 3);
            ms.Write(new byte[3 + 12], 0, 15);
            proto_util.writeString(ms, "");
            ms.Write(new byte[1 + 8 + 2 + 2], 0, 13);
            byte[] bytes = ms.ToArray();
            // NetData is sized to the message, and the bytes are copied into its buffer before
            // Main dispatches it.
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            main.Dispatch(data);

            GameObject first = OpenBag().gameObject;
            // The first build's page count is kept to compare with the rebuilt bag.
            int pages = first.transform.Find("content/PageView").childCount;
            Assert.Equal("3", Text(first, "content/PageView/0/0/num"));
            Click(first, "btn_close");
            Frames(() => false);
            Assert.False(GoodsView.Instance.IsOpened);

            GameObject again = OpenBag().gameObject;
            // A different object shows the bag was destroyed on close and built again, not merely
            // shown again.
            Assert.NotSame(first, again);
            Assert.True(again.activeSelf);
            Assert.Equal(pages, again.transform.Find("content/PageView").childCount);
            Assert.Equal("3", Text(again, "content/PageView/0/0/num"));
            // The equipment list cloned into the bag on its first open must also be present after
            // the rebuild.
            Assert.NotNull(again.transform.Find("EquipList(Clone)"));
            GoodsView.Instance.CloseView();
            Frames(() => false);
        }

        // The pages the tabs show; each tab shows its own alone, the shown tab clicked again stays.
        private static readonly string[] Pages = { "Property", "GuardSpriteView", "RebornMask", "Halidom", "Closet", "DragonSpirit", "Wing", "Soul", "Shenbing" };

        private static void Shows(GameObject role, string page)
        {
            foreach (string name in Pages)
            {
                // Parsed as (name == page) == activeSelf: the expected page must be active and
                // every other page inactive. For page Soul, the check fails if Wing is active. The
                // page name is the failure message.
                Assert.True(name == page == role.transform.Find(name).gameObject.activeSelf, name);
            }
        }

        [Fact]
        public void TheRoleWindowsTabsEachShowTheirPageAlone()
        {
            ViewManager.CloseAllView();
            RoleView.Instance.OpenView();
            Frames(() => RoleView.Instance.gameObject != null);
            GameObject role = RoleView.Instance.gameObject;
            Shows(role, "Property");
            Click(role, "left/ckb_soul");
            Shows(role, "Soul");
            Click(role, "left/ckb_wing");
            Shows(role, "Wing");
            Click(role, "left/ckb_RebornMask");
            Shows(role, "RebornMask");
            // Clicking the tab already shown keeps RebornMask as the only active page.
            Click(role, "left/ckb_RebornMask");
            Shows(role, "RebornMask");
            Click(role, "left/ckb_shuxing");
            Shows(role, "Property");
            RoleView.Instance.CloseView();
            Frames(() => false);
        }
    }
}
