using System.IO;
using System.Linq;
using com.game;
using com.game.module.test;
using Com.Game.Module.Boss;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Dungeon
{
    /// <summary>The boss window's hell group, opened as the HUD's button and the left tab open it, built from the
    /// data folder's placeholder and tables.</summary>
    [Collection("Engine")]
    public class HellBossGroupTests
    {
        static void Frames(System.Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundles are read in the background
            }
        }

        [Fact]
        public void TheHellGroupListsTheGroupFourBossesWithTheirRewardsAndAsksForItsTries()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<HellBossControl>.Instance.ToString();
            Socket.sent.Clear();
            // The frames below run only the views: Main's own start (the game's start) is not this test's.
            AppNet.main.enabled = false;
            DungeonBossView window = DungeonBossView.Instance;
            window.OpenView(0);
            Frames(() => window.gameObject != null);
            EngineLoop.Frame(); // the tabs start
            GameObject go = window.gameObject;
            UICamera.Notify(go.transform.Find("left/my").gameObject, "OnClick", null);

            Transform grid = go.transform.Find("hell/left/ScrolView/grid");
            // Each row is named after its monster's level + 10000; the one of the smallest monster id is picked.
            Assert.Equal("Hell Lord", grid.Find("10012/lab_title").GetComponent<UILabel>().text);
            Assert.Equal("Lv.30", grid.Find("10030/lab_lvl").GetComponent<UILabel>().text);
            Assert.True(grid.Find("10030/item/2").gameObject.activeSelf);
            Assert.False(grid.Find("10012/item/2").gameObject.activeSelf);
            Assert.Equal("Hell Gate", go.transform.Find("hell/right/info/lab_name").GetComponent<UILabel>().text);
            Transform rewards = go.transform.Find("hell/right/rewardlist/grid");
            Assert.Equal(4, Enumerable.Range(1, 8).Count(i => rewards.Find(i.ToString()).gameObject.activeSelf));
            Assert.Contains("8_65", Socket.sent);
            Assert.Contains("8_66", Socket.sent);

            Receive(8, 65, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 3); });
            Assert.Equal("剩余次数：2/3", go.transform.Find("hell/right/lab_num").GetComponent<UILabel>().text);
            window.CloseView();
            // The first tab's wait for 114_1 (not answered here) goes with its load.
            var waiting = Singleton<Com.Game.Module.Waiting.WaitingView>.Instance;
            Frames(() => waiting.gameObject != null);
            waiting.CloseView();
            AppNet.main.enabled = true;
        }

        // DungeonVipBossLogMsg_8_66 of the hell group (type 4): one log a map (time, role, map, goods).
        static void Log(params uint[] maps)
        {
            Receive(8, 66, ms =>
            {
                proto_util.writeUByte(ms, 4);
                proto_util.writeUInt(ms, 1700000000);
                proto_util.writeShort(ms, (short)maps.Length);
                foreach (uint map in maps)
                {
                    proto_util.writeUInt(ms, 1700000000);
                    proto_util.writeString(ms, "Ranger");
                    proto_util.writeUInt(ms, map);
                    proto_util.writeUInt(ms, 100004);
                }
            });
        }

        [Fact]
        public void TheLogShowsOnlyItsNewRowsAndLeavesOutAMapWithNoBoss()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<BossControl>.Instance.ToString();
            AppNet.main.enabled = false;
            DungeonBossView window = DungeonBossView.Instance;
            window.OpenView(0);
            Frames(() => window.gameObject != null);
            EngineLoop.Frame(); // the tabs start
            Transform grid = window.gameObject.transform.Find("log/scrollView/grid");
            Log(40201, 40202);
            window.OpenLog(4);
            Assert.True(grid.Find("1").gameObject.activeSelf);
            Log(10001);   // a map that no wild boss row names
            window.OpenLog(4);
            Assert.False(grid.Find("0").gameObject.activeSelf);
            Assert.False(grid.Find("1").gameObject.activeSelf);
            window.CloseView();
            var waiting = Singleton<Com.Game.Module.Waiting.WaitingView>.Instance;
            Frames(() => waiting.gameObject != null);
            waiting.CloseView();
            AppNet.main.enabled = true;
        }
    }
}
