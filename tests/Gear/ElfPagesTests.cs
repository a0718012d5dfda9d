using System;
using System.IO;
using System.Linq;
using com.game;
using com.game.module.test;
using com.net;
using Com.Game.Module.Elf;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Gear
{
    /// <summary>
    /// The elf window opened with no elf, as the strong view's elf row opens it (OpenElfStore), lands on its
    /// map page; the page's elf list and skill list are built from the data folder's placeholder and tables.
    /// </summary>
    [Collection("elf-pages")]
    public class ElfPagesTests
    {
        private static Main main;
        private readonly World.SentPackets net = new World.SentPackets();

        public ElfPagesTests()
        {
            main = AppNet.main ?? new GameObject("main").AddComponent<Main>();
            AppNet.main = main;
            AppNet.gameNet = net;
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Design/zh.assetbundle")));
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
        }

        // A server message M_S ([M][S] then the body) through Main's dispatch.
        private static void Receive(byte module, byte command, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            main.Dispatch(data);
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

        private static string Text(GameObject root, string path)
        {
            return root.transform.Find(path).GetComponent<UILabel>().text;
        }

        private bool Sent(byte module, byte command)
        {
            return net.sent.Any(b => b[0] == module && b[1] == command);
        }

        [Fact]
        public void TheElfWindowWithNoElfOpensOnItsMapPageWithTheElfAndSkillLists()
        {
            Singleton<ElfControl>.Instance.ToString();
            // ElfStoreInfoMsg_110_2: no elf in the store, all qualities.
            Receive(110, 2, ms => { proto_util.writeShort(ms, 0); proto_util.writeUByte(ms, 0); });
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 12; // the store's entry opens from SysGuideLimitVo 308's level
            ElfView window = ElfView.Instance;
            window.OpenElfStore();
            Frames(() => window.gameObject != null && Text(window.gameObject, "map/list/lab_name") == "Little Elf");
            GameObject go = window.gameObject;

            // The map page's elf list: both elf rows, the first one's details; the list asks the earned elves.
            Assert.Equal("Little Elf", Text(go, "map/list/lab_name"));
            Assert.Equal(2, go.transform.Find("map/list/storelist/grid").Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Assert.False(Singleton<ElfGroupView>.Instance.IsOpened);
            Assert.True(Sent(110, 14));
            // ElfEarnListMsg_110_14: none earned, so both are masked.
            Receive(110, 14, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0); });
            Assert.True(go.transform.Find("map/list/storelist/grid/item/zhezhao").gameObject.activeSelf);

            // The skill tab: the team skills, the first one's detail, none owned.
            UICamera.Notify(go.transform.Find("map/function/tog_Skill").gameObject, "OnClick", null);
            Assert.Equal("Twin Spark", Text(go, "map/skill/right/skillinfo/lab_name"));
            Assert.Equal("未拥有", Text(go, "map/skill/btn_use/label"));
            Assert.Equal(2, go.transform.Find("map/skill/storelist/grid").Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Assert.True(Sent(110, 18));
            window.CloseView();
            com.game.vo.MeVo.instance.Level = level;
        }
    }
}
