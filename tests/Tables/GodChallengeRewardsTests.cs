/*
 * Drives ShenMoDianView with hand-built 64_1 messages and reads back what it shows. OpenView loads
 * the tables, creates the controller and the view, and waits for the view's object to exist.
 * Floor, or an inline Receive, then feeds in a floor. The asserts read the labels in the view's
 * reward grids, or the container under a pet slot. Each test closes the view and turns AppNet.main
 * back on.
 */
using System.IO;
using System.Linq;
using com.game;
using com.game.module.ShenMoDian;
using com.game.module.test;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Tables
{
    /// <summary>The god challenge's rewards: 64_1 through Main's dispatch to the open ShenMoDianView, which shows
    /// the SysChallengeGodVo row of the floor and the next one's, and no next reward after the last row; the defender's
    /// trumps in the pet slots.</summary>
    [Collection("Engine")]
    public class GodChallengeRewardsTests
    {
        /// <summary>
        /// Steps the engine at most 200 frames and stops as soon as done returns true; if it never
        /// does, the loop just ends and the asserts that follow are what fail.
        /// </summary>
        static void Frames(System.Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundles are read in the background
            }
        }

        static void Floor(byte layer)
        {
            // ChallengeGodInfoMsg_64_1: code 0, the floor (also the current one), 0 of 5 tries, no defender, no first killer.
            Receive(64, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, layer);
                proto_util.writeUByte(ms, layer);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 5);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                // Each short is a list count; the other test writes a one-element writeLoop in
                // place of the first one, so that first count is the defender list's.
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
        }

        static string[] Counts(ItemAsynCreater rewards)
        {
            // Only active items count, so hidden reward slots are left out and a floor with no
            // next row gives an empty array; each entry is the num child's label text as shown,
            // not parsed.
            return rewards.itemList.Where(go => go.activeSelf).Select(go => go.transform.Find("num").GetComponent<UILabel>().text).ToArray();
        }

        static ShenMoDianView OpenView()
        {
            Setup();
            // The tables hold the SysChallengeGodVo rows whose rewards the asserts expect, so they
            // are loaded before the view opens.
            com.game.manager.BaseDataMgr.instance.LoadData(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Design/SysData.bytes")));
            // ViewTree.go is static and outlives a test, so it is created only when nothing has
            // set it yet.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new GameObject("viewtree");
            }
            // Only reads Instance so the controller exists before any 64_1 is received; the
            // ToString result is dropped.
            Singleton<ShenMoDianControl>.Instance.ToString();
            // Turned off here; each test sets it back to true after closing the view.
            AppNet.main.enabled = false;
            ShenMoDianView view = Singleton<ShenMoDianView>.Instance;
            view.OpenView();
            Frames(() => view.gameObject != null);
            // One more frame after the object appears, before the test feeds its first floor.
            EngineLoop.Frame();
            return view;
        }

        [Fact]
        public void AFloorShowsItsRowsRewardsAndTheNextFloorsNoneAfterTheLastRow()
        {
            ShenMoDianView view = OpenView();

            Floor(12);
            // Floor 12 shows its own row's two rewards, and floor 13's three rewards as the next
            // ones.
            Assert.Equal(new[] { "2", "12000" }, Counts(view.curr_reward));
            Assert.Equal(new[] { "3", "6", "13000" }, Counts(view.next_reward));
            Floor(13);
            // Floor 13's rewards move into the current grid, and with no row after it every next
            // slot is hidden.
            Assert.Equal(new[] { "3", "6", "13000" }, Counts(view.curr_reward));
            Assert.Empty(Counts(view.next_reward));
            view.CloseView();
            AppNet.main.enabled = true;
        }

        [Fact]
        public void TheDefendersTrumpsFillThePetSlots()
        {
            ShenMoDianView view = OpenView();

            // ChallengeGodInfoMsg_64_1: floor 3, a defender (Gorn, 400 hp) with the trump Little Dragon (30001), no first killer.
            PCustomDataType.PChallengeGodRole gorn = new PCustomDataType.PChallengeGodRole { serverId = 2 };
            gorn.robot.userid = 3001;
            gorn.robot.name = "Gorn";
            gorn.robot.job = 1;
            gorn.robot.attr.hpCur = gorn.robot.attr.hpFull = 400;
            gorn.robot.trumpList.Add(new PCustomDataType.PTrumpActive { trumpId = 30001, star = 1, grade = 1 });
            Receive(64, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 3);
                proto_util.writeUByte(ms, 3);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 5);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                PCustomDataType.PChallengeGodRole.writeLoop(ms, new System.Collections.Generic.List<PCustomDataType.PChallengeGodRole> { gorn });
                proto_util.writeShort(ms, 0);
            });
            // The defender's one trump lands in pet slot 0, read back from the TrumpContainer
            // under that slot's trump child.
            Assert.Equal(30001u, view.petList[0].transform.Find("trump").GetComponent<TrumpContainer>().trumpVo.trumpId);
            view.CloseView();
            AppNet.main.enabled = true;
        }
    }
}
