using System.IO;
using System.Linq;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.module.test;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Gear
{
    /// <summary>The mount window as the strong view's mount row opens it (guide 125), built from the data
    /// folder's placeholder and its shipped tables: the single list holds every SysMount row, the wedding car's too.</summary>
    [Collection("Engine")]
    public class MountViewTests
    {
        static void Frames(System.Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
        }

        static string Text(Transform go, string path)
        {
            return go.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheMountWindowListsTheMountsAndShowsTheAdvancePage()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<MountControl>.Instance.ToString();
            Singleton<MountAdvanceControl>.Instance.ToString();
            Singleton<LoveControl>.Instance.ToString();
            // MountAdvanceInfoMsg_68_1: level 2, star 1, blessing 25 (as the scene's load brings it).
            System.Action<MemoryStream> advance = ms =>
            {
                ms.Write(new byte[] { 2, 1 }, 0, 2);
                ms.Write(new byte[8], 0, 8);
                proto_util.writeUInt(ms, 25);
                ms.Write(new byte[8 + 2], 0, 10);
            };
            Receive(68, 1, advance);
            Socket.sent.Clear();
            // The frames below run only the views: Main's own start (the game's start) is not this test's.
            AppNet.main.enabled = false;
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_MOUNT);
            Frames(() => Socket.sent.Contains("77_18"));
            Assert.Contains("66_1", Socket.sent);
            Receive(66, 1, ms => proto_util.writeShort(ms, 0)); // no mount owned
            Receive(77, 18, ms => proto_util.writeShort(ms, 0)); // no double mount
            Frames(() => Socket.sent.Contains("68_1")); // the advance page asks again
            Receive(68, 1, advance);
            Transform go = MountView.Instance.gameObject.transform;
            Frames(() => Text(go, "Advance/left/name/jieshu") != "");

            Assert.Equal("[09C600]Pony 2[-]", Text(go, "Advance/left/name/jieshu"));
            Assert.Equal("25", Text(go, "Advance/advanced/new/advance/zhi/txt"));
            Assert.Equal(new[] { "302", "301", "20008" }, go.Find("single/trumplist/grid").Cast<Transform>().Select(t => t.name));
            MountView.Instance.CloseView();
            Frames(() => false);
            AppNet.main.enabled = true;
        }
    }
}
