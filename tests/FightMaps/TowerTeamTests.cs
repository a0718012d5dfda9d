/*
 * Drives the client's tower, team copy and copy award code with server messages received through
 * Main's dispatch, then checks the views, modes and requests that result. Each test starts with
 * Setup and loads the design tables from the data folder, which it finds from this source file's
 * folder through Here. Reading each needed controller's Instance creates it before its messages
 * arrive. Views open over several frames, so Frames steps the engine loop until the expected view
 * or request shows up. Outgoing requests are read as module_sub strings in Socket.sent, which
 * FloorResult clears just before each result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Copy;
using Com.Game.Module.TeamCopy;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.FightMaps
{
    /// <summary>The tower floor's result (8_5 on a tower map) and the team copy's team (49_5, 49_12), through Main's dispatch.</summary>
    [Collection("Engine")]
    public class TowerTeamTests
    {
        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so the data folder is
        /// found from the source tree rather than from the working directory.
        /// </summary>
        static string Here([System.Runtime.CompilerServices.CallerFilePath] string here = "") { return here; }

        /// <summary>
        /// Runs one engine frame and a 5 ms pause at a time until the condition holds or about five
        /// seconds pass. It returns either way, so a condition that never comes true is reported by
        /// the assertion that follows, not here.
        /// </summary>
        static void Frames(Func<bool> until)
        {
            for (DateTime end = DateTime.UtcNow.AddSeconds(5); !until() && DateTime.UtcNow < end; )
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        // The player on a tower floor: the tower's state names it (8_20), then its result (8_5 with that grade).
        static void FloorResult(uint floor, byte grade)
        {
            // The tower's state comes first so the floor is known before its result arrives.
            // Besides the floor, it carries floor - 1 (10039 gives 10038) and the other values
            // this helper always writes.
            Receive(8, 20, ms =>
            {
                proto_util.writeUInt(ms, floor);
                proto_util.writeUShort(ms, 5);
                proto_util.writeUInt(ms, floor - 1);
                proto_util.writeUInt(ms, 30);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 50);
                proto_util.writeULong(ms, 900);
                proto_util.writeUByte(ms, 0);
            });
            // mapId is set to the floor before the result is received, so the result is handled as
            // one on that floor.
            MeVo.instance.mapId = floor;
            // Cleared after the inbound state and before the result, so the callers' checks for
            // 4_1, 8_4 and 8_20 see only requests made in answer to this result.
            Socket.sent.Clear();
            Receive(8, 5, ms =>
            {
                proto_util.writeUByte(ms, 0);
                // The second byte carries the grade the callers pass: 3 for a cleared floor and 0
                // for a failed one.
                proto_util.writeUByte(ms, grade);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 30);
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
        }

        [Fact]
        public void ATowerFloorsResultGoesToTheNextFloorOrLeavesTheTower()
        {
            Setup();
            // The tower reads the next floor from these tables. The path is built from this source
            // file's folder, four steps from the data folder.
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            // Reading Instance creates each controller before the messages it handles are
            // received; ToString only forces that read.
            Singleton<ClimbTowerControl>.Instance.ToString();
            Singleton<AwardControl>.Instance.ToString();
            // The first-charge tiers at entry (29_76): a floor under 3 stars offers them (MapControl.ShowPay).
            Singleton<com.game.module.Mall.MallControl>.Instance.ToString();
            Receive(29, 76, ms => { proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 0); });
            MeVo.instance.Level = 20;
            MeVo.instance.CurHp = 500;

            // Cleared floor 10039: its success, then the next floor's question; its OK asks for floor 10040 (4_1).
            FloorResult(10039, 3);
            // The confirm view and its tip label are built over frames, so the wait covers both
            // before the text is read.
            Frames(() => ConfirmMgr.Instance.CurrentConfirmView != null && ConfirmMgr.Instance.CurrentConfirmView.labTips != null);
            Assert.Equal("是否挑战下一层？", ConfirmMgr.Instance.CurrentConfirmView.labTips.text);
            Assert.False(Singleton<CopyAwardView>.Instance.IsOpened);
            // The OK button is found under the confirm view's own object and clicked through its
            // onClick handler, as a tap would.
            Button ok = NGUITools.FindInChild<Button>(ConfirmMgr.Instance.CurrentConfirmView.gameObject, "tanchuang1/btn_queding");
            ok.onClick(ok.gameObject);
            Assert.Contains("4_1", Socket.sent);
            // After the OK, the tower mode keeps the floor just cleared, 10039, as LastMapId.
            Assert.Equal(10039u, Singleton<ClimbTowerMode>.Instance.LastMapId);
            Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene = false; // no scene follows here

            // A failed floor (no grade) leaves the tower (8_4) and opens its window (which asks 8_20).
            FloorResult(10040, 0);
            Frames(() => Socket.sent.Contains("8_4"));
            Assert.Contains("8_4", Socket.sent);
            Assert.DoesNotContain("4_1", Socket.sent);
            // The tower window opens after the leave request and sends its own 8_20. That comes on
            // a later frame, so it gets a wait separate from the one for 8_4.
            Frames(() => Socket.sent.Contains("8_20"));
            Assert.Contains("8_20", Socket.sent);
            // Closed so the next case starts with no tower window open.
            Singleton<ClimbTowerView>.Instance.CloseView();

            // The stage's last floor (no next one) cleared: the challenge ends there.
            FloorResult(10045, 3);
            Frames(() => Socket.sent.Contains("8_4"));
            Assert.Contains("8_4", Socket.sent);
            Assert.DoesNotContain("4_1", Socket.sent);
            Singleton<ClimbTowerView>.Instance.CloseView();
            // The failed floor's grade under 3 offered the first-charge window. It is closed here
            // so it does not carry into the other tests of the collection.
            Singleton<com.game.module.Mall.InitalChargeView>.Instance.CloseView();
        }

        [Fact]
        public void TheTeamCopysTeamAndWhoMayBeInvitedReachItsMode()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            Singleton<TeamCopyControl>.Instance.ToString();
            // Id 1001 is me. The 49_5 list below places me second, after 1002.
            MeVo.instance.Id = 1001;
            MeVo.instance.mapId = 73301; // in the team copy: its team view waits for the town
            // Team message: team id 21 and map 73301, then a short member count. Each member is
            // written as place, id and name, followed by the same trailing values.
            Receive(49, 5, ms =>
            {
                proto_util.writeUInt(ms, 21);
                proto_util.writeUInt(ms, 73301);
                proto_util.writeShort(ms, 2);
                // Partner at place 1 and me at place 2. The name assertion shows the mode keeps
                // the list in the order received.
                foreach (PTeamMember m in new[] { new PTeamMember { pos = 1, id = 1002, name = "Partner" }, new PTeamMember { pos = 2, id = 1001, name = "Tester" } })
                {
                    proto_util.writeUByte(ms, m.pos);
                    proto_util.writeULong(ms, m.id);
                    proto_util.writeString(ms, m.name);
                    proto_util.writeUInt(ms, 10001);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUByte(ms, 1);
                    proto_util.writeUShort(ms, 30);
                    proto_util.writeUByte(ms, 0);
                }
            });
            TeamCopyMode team = Singleton<TeamCopyMode>.Instance;
            Assert.Equal(21u, team.TeamInfo.teamId);
            Assert.Equal(73301u, team.TeamInfo.mapId);
            Assert.Equal(new[] { "Partner", "Tester" }, team.TeamInfo.list.ConvertAll(m => m.name).ToArray());
            // With me at place 2 rather than 1, the mode reports me as not the leader.
            Assert.False(team.IsLeader);

            // Two ulong loops: the first becomes friendList and the second guildMemberList. The
            // empty second loop leaves an empty list.
            Receive(49, 12, ms =>
            {
                proto_util.writeLoopULong(ms, new List<ulong> { 3001, 3002 });
                proto_util.writeLoopULong(ms, new List<ulong>());
            });
            Assert.Equal(new List<ulong> { 3001, 3002 }, team.friendList);
            Assert.Empty(team.guildMemberList);
        }

        // A copy's reward with three cards (fewer than the five places, 8_5 on copy 20001): each time the award view
        // opens, the three cards lie face down in the first three places.
        [Fact]
        public void ACopysRewardWithThreeCardsOpensTheAwardViewOnThem()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            // Created only when no earlier test has made it; the tests of the collection share it.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            Singleton<AwardControl>.Instance.ToString();
            // mapId decides how 8_5 is handled. On copy 20001 the award view opens, whereas on a
            // tower floor the first test expects it to stay closed.
            MeVo.instance.mapId = 20001;
            AppNet.main.enabled = false; // the frames run the views only
            // Four rounds check that the view, built again after each close, still lays the cards
            // out the same way.
            for (int open = 0; open < 4; open++)
            {
                // Result body: the second byte 3, the values this result always carries, then
                // three goods and an empty second goods list.
                Receive(8, 5, ms =>
                {
                    proto_util.writeUByte(ms, 0);
                    proto_util.writeUByte(ms, 3);
                    proto_util.writeUByte(ms, 0);
                    proto_util.writeUShort(ms, 95);
                    proto_util.writeUByte(ms, 0);
                    PGoodsSimple.writeLoop(ms, new List<PGoodsSimple> { new PGoodsSimple { id = 100001, count = 3 }, new PGoodsSimple { id = 100004, count = 1 }, new PGoodsSimple { id = 900003, count = 800 } });
                    PGoodsSimple.writeLoop(ms, new List<PGoodsSimple>());
                });
                // Waits for the view's object, which is built over frames.
                Frames(() => Singleton<CopyAwardView>.Instance.gameObject != null);
                Transform view = Singleton<CopyAwardView>.Instance.gameObject.transform;
                Assert.Equal("500", view.Find("win/awardItems/exp/Label").GetComponent<UILabel>().text);
                List<string> names = new List<string>();
                for (int card = 1; card <= 3; card++)
                {
                    names.Add(view.Find("cards/" + card + "/kapai/itemName").GetComponent<UILabel>().text);
                }
                // Sorted ordinally so the check holds whichever of the first three places shows
                // which card.
                names.Sort(StringComparer.Ordinal);
                Assert.Equal(new[] { "Gem", "Gold", "Health Potion" }, names.ToArray());
                // Closed each round so the next 8_5 builds the view anew.
                Singleton<CopyAwardView>.Instance.CloseView();
            }
            // Main is enabled again for the tests that follow.
            AppNet.main.enabled = true;
        }

        // The HUD's copy button opens the window with id 0: its first shown tab (materials) is chosen, not the hidden five-refine one.
        [Fact]
        public void TheCopyButtonsWindowOpensOnItsFirstShownTab()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            AppNet.main.enabled = false; // the frames run the views only
            Com.Game.Module.Role.CopyMainView window = Com.Game.Module.Role.CopyMainView.Instance;
            // Id 0 names no tab, so the choice of tab is left to the window.
            window.OpenNavView(0, CopyType.Common);
            // ckb_materials is null until the view is built, so the wait checks for it before
            // reading its value.
            Frames(() => window.ckb_materials != null && window.ckb_materials.value);
            Assert.True(window.ckb_materials.value);
            Assert.False(window.ckb_FiveRefine.value);
            window.CloseView();
            // Main is enabled again for the tests that follow.
            AppNet.main.enabled = true;
        }

        // A job 3 hero's team copy tab (49_1): the Bandit Camp row shows the third entry of its reward_show.
        [Fact]
        public void AJob3HerosTeamCopyRowShowsItsJobsReward()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            Singleton<TeamCopyControl>.Instance.ToString();
            // The camera the scene's load makes (MapControl.SceneLoaded), which the row reads.
            typeof(MapControl).GetProperty("MyCamera").SetValue(Singleton<MapControl>.Instance, new GameObject("MyCamera").AddComponent<MyCamera>());
            // The job is set before the list arrives, so the row shows the third entry of its
            // reward_show.
            MeVo.instance.job = 3;
            // Loads the copy window's bundle from the streaming assets and instantiates its main
            // asset. The team copy view then takes that asset's TeamCopyView child as its object.
            GameObject copies = (GameObject)UnityEngine.Object.Instantiate(new WWW(Path.Combine(Application.streamingAssetsPath, "UI/CopyMain/CopyMainView.assetbundle")).assetBundle.mainAsset);
            TeamCopyView view = Singleton<TeamCopyView>.Instance;
            view.gameObject = copies.transform.Find("TeamCopyView").gameObject;
            view.OpenView();
            // The short count is 1, so the list holds one copy, 73301, among this message's other
            // bytes.
            Receive(49, 1, ms =>
            {
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 3);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 73301);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 3);
                proto_util.writeUByte(ms, 1);
            });
            // The row is picked by its copy id, 73301, from all TeamCopyItem components under the
            // view.
            TeamCopyItem row = Array.Find(view.gameObject.GetComponentsInChildren<TeamCopyItem>(), r => r.TeamCopyVo != null && r.TeamCopyVo.id == 73301);
            Assert.Equal(100003u, row.transform.Find("item1").GetComponent<ItemContainer>().GoodsId);
            // Job set back to 1 so the tests that follow see that job.
            MeVo.instance.job = 1;
        }
    }
}
