/*
 * Drives task, copy, tower, achievement, maze, trial and chapter handlers by building server
 * messages in memory and passing them to the shared Main through Net.Receive. The tests then
 * assert on the singleton models and views those handlers update. Each test calls Setup, may load
 * the design tables with Tables, and touches a controller singleton so its handlers exist before
 * any message arrives. All tests share the Engine collection, so Main, the singletons and MeVo
 * carry over between them. That is why tests put the level, the pay flag and the cameras back when
 * they finish.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Dungeon
{
    /// <summary>The task tracker's copy and activity tasks, the task draw, the love preview, the rewards and pop-ups that come in, through Main's dispatch.</summary>
    [Collection("Engine")]
    public class CopyTasksRewardsTests
    {
        /// <summary>
        /// Loads the design tables from the data folder, found relative to this source file:
        /// CallerFilePath fills in here, so callers pass no argument.
        /// </summary>
        static void Tables([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(here), "../../data/StreamingAssets/Design/SysData.bytes"));
        }

        [Fact]
        public void ABranchTasksTraceLeadsToItsCopy()
        {
            Setup();
            Tables();
            // ToString only forces the singleton to be built, so the task controller registers its
            // handlers with Main before 6_1 is dispatched.
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            var tasks = Singleton<com.game.module.Task.TaskModel>.Instance;
            // The order list is taken from the loaded tables and set before the task info is
            // dispatched, because the order assertion below depends on it.
            tasks.taskOrderList = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysTaskOrderVo>();
            // Task info 6_1: a zero ushort, the next main task id 10002, a doing list with branch
            // task 30001 alone, and a trailing short of 0.
            Receive(6, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 10002);
                PTaskDoing.writeLoop(ms, new List<PTaskDoing> { new PTaskDoing { taskId = 30001 } });
                proto_util.writeShort(ms, 0);
            });
            var task = tasks.GetTaskVoById(30001);
            Assert.Equal(9u, task.order);
            Assert.Equal("fb.20001", com.game.module.Task.TaskUtil.GetTraceInfo(task));
        }

        [Fact]
        public void ALoopTasksDrawOpensTheDrawView()
        {
            Setup();
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            // Draw result 6_20: a byte of 1, then three drawn goods; after it the draw view must
            // be open.
            Receive(6, 20, ms =>
            {
                proto_util.writeUByte(ms, 1);
                PGoodsSimple.writeLoop(ms, new List<PGoodsSimple> { new PGoodsSimple { id = 100001, count = 2 }, new PGoodsSimple { id = 900003, count = 500 }, new PGoodsSimple { id = 100004, count = 1 } });
            });
            Assert.True(Singleton<com.game.module.Task.TaskDrawView>.Instance.IsOpened);
            // Closed so the shared view is not left open for later tests in the collection.
            Singleton<com.game.module.Task.TaskDrawView>.Instance.CloseView();
        }

        [Fact]
        public void ATrailersRewardWaitsAndARefusedTakingAddsNothing()
        {
            Setup();
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            var tasks = Singleton<com.game.module.Task.TaskModel>.Instance;
            // A fresh list, so the assertions see only what these two messages do.
            tasks.rewardsId = new List<byte>();
            Receive(6, 30, ms => proto_util.writeLoopUByte(ms, new List<byte> { 6 }));
            Assert.Equal(new byte[] { 6 }, tasks.rewardsId);
            // 6_31 carries error code 1 for id 6, so the refused taking leaves the list as 6_30
            // set it.
            Receive(6, 31, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 6); });
            Assert.Equal(new byte[] { 6 }, tasks.rewardsId);
        }

        [Fact]
        public void ACopyRewardUnderThreeStarsPutsUpThePayOffer()
        {
            Setup();
            Tables();
            Singleton<Com.Game.Module.Copy.AwardControl>.Instance.ToString();
            // The player is put on copy 20001, which has a row in the loaded tables.
            com.game.vo.MeVo.instance.mapId = 20001;
            var map = Singleton<com.game.module.map.MapControl>.Instance;
            // Copy reward 8_5 in which only the second byte, the star count, varies; the ushort 95
            // and the zero fields stay fixed.
            System.Action<byte> reward = stars => Receive(8, 5, ms =>
            {
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, stars);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 95);
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            // Cleared first, so the three-star case proves the flag was left untouched rather than
            // left over.
            map.showingPay = false;
            reward(3);
            Assert.False(map.showingPay);
            // Two stars is under three, so this time the pay offer is put up.
            reward(2);
            Assert.True(map.showingPay);
            map.showingPay = false;
        }

        [Fact]
        public void TheRedTowersEndRewardOpensTheRewardPanel()
        {
            Setup();
            Singleton<Assets.Scripts.com.game.module.RedTower.RedTowerControl>.Instance.ToString();
            // 88_4, a single uint, is dispatched first; then 88_5 with two reward goods must leave
            // the refine reward panel open.
            Receive(88, 4, ms => proto_util.writeUInt(ms, 1200));
            Receive(88, 5, ms => PGoodsSimple.writeLoop(ms, new List<PGoodsSimple> { new PGoodsSimple { id = 900000, count = 1500 }, new PGoodsSimple { id = 900003, count = 250 } }));
            var panel = Singleton<Com.Game.Module.FiveRefine.FiveRefineRewardView>.Instance;
            Assert.True(panel.IsOpened);
            panel.CloseView();
        }

        [Fact]
        public void OnlyAchievementsNotDoneBeforePopUp()
        {
            Setup();
            Tables();
            Singleton<com.game.module.Achievement.AchievementControl>.Instance.ToString();
            var achievements = Singleton<com.game.module.Achievement.AchievementMode>.Instance;
            // Emptied so the single-message check counts only this test's pop-ups.
            achievements.messageList.Clear();
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 12; // the pop-ups start at SysGuideLimitVo 226's level
            // Achievement info 37_1 with one entry whose id list holds 1001, followed by a zero
            // short.
            Receive(37, 1, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 12);
                proto_util.writeLoopUInt(ms, new List<uint> { 1001 });
                proto_util.writeShort(ms, 0);
            });
            // 37_3 reports 1001 and 1003; 1001 already came in the info, so exactly one message is
            // expected.
            Receive(37, 3, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 30);
                proto_util.writeLoopUInt(ms, new List<uint> { 1001, 1003 });
            });
            Assert.Single(achievements.messageList);
            achievements.messageList.Clear();
            com.game.vo.MeVo.instance.Level = level;
        }

        [Fact]
        public void TheStarExchangesGoodsStayWhenARefreshIsRefused()
        {
            Setup();
            Singleton<com.game.module.StarMaze.StarMazeControl>.Instance.ToString();
            var maze = Singleton<com.game.module.StarMaze.StarMazeMode>.Instance;
            Receive(74, 4, ms => PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = 100001, val = 5 } }));
            // Refresh 74_5 with error code 1 and no rows keeps the list from 74_4.
            Receive(74, 5, ms => { proto_util.writeUShort(ms, 1); proto_util.writeShort(ms, 0); });
            Assert.Equal(5u, maze.exchangeGoodsList[0].val);
            // With code 0 the new row replaces the list, so index 0 now holds key 100140.
            Receive(74, 5, ms => { proto_util.writeUShort(ms, 0); PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = 100140, val = 2 } }); });
            Assert.Equal(100140u, maze.exchangeGoodsList[0].key);
        }

        [Fact]
        public void TheSurvivalTrialsFreeEntriesAreItsMapsOnes()
        {
            Setup();
            Tables();
            Singleton<com.game.module.SurviveDungeon.SurviveDungeonControl>.Instance.ToString();
            var trial = Singleton<com.game.module.SurviveDungeon.SurviveDungeonMode>.Instance;
            // Trial info 8_56: the times already entered, then map 125, whose row gives two free
            // entries; one entered leaves one, two leave none.
            System.Action<uint> info = entered => Receive(8, 56, ms => { proto_util.writeUInt(ms, entered); proto_util.writeUShort(ms, 125); });
            info(1);
            Assert.Equal(2u, trial.TimesFree);
            Assert.True(trial.HasFreeCount());
            info(2);
            Assert.False(trial.HasFreeCount());
        }

        [Fact]
        public void AChapterRewardIsTakenOnlyWithoutAnErrorCode()
        {
            Setup();
            Singleton<com.game.module.Chapter.ChapterControl>.Instance.ToString();
            // Chapter rewards 29_90: id 9 at its max of 3 with state 1, and id 10 at 1 of 5 with
            // the default state.
            Receive(29, 90, ms => PChapterReward.writeLoop(ms, new List<PChapterReward>
            {
                new PChapterReward { id = 9, cur = 3, max = 3, state = 1 }, new PChapterReward { id = 10, cur = 1, max = 5 }
            }));
            // Taking reward 9 through 29_91: code 1 leaves state 1, and code 0 moves it to 2.
            System.Action<ushort> take = code => Receive(29, 91, ms => { proto_util.writeUShort(ms, code); proto_util.writeUShort(ms, 9); });
            var chapters = Singleton<com.game.module.Chapter.ChapterMode>.Instance;
            take(1);
            Assert.Equal(1, chapters.GiftChapterRewardInfo[0].state);
            take(0);
            Assert.Equal(2, chapters.GiftChapterRewardInfo[0].state);
        }

        [Fact]
        public void AChapterRewardListReachesItsModeWhenNoMainTaskIsCurrent()
        {
            Setup();
            Tables();
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            Singleton<com.game.module.Chapter.ChapterControl>.Instance.ToString();
            // Next main task id 0 and only a branch task are sent, so no main task is current when
            // the chapter rewards arrive.
            Receive(6, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 0);
                PTaskDoing.writeLoop(ms, new List<PTaskDoing> { new PTaskDoing { taskId = 30001 } });   // a branch task alone
                proto_util.writeShort(ms, 0);
            });
            Assert.Null(Singleton<com.game.module.Task.TaskModel>.Instance.CurrentMainTaskVo);
            Receive(29, 90, ms => PChapterReward.writeLoop(ms, new List<PChapterReward>
            {
                new PChapterReward { id = 9, cur = 1, max = 3 }, new PChapterReward { id = 10, cur = 1, max = 5 }
            }));
            var chapters = Singleton<com.game.module.Chapter.ChapterMode>.Instance;
            Assert.Equal(2, chapters.GiftChapterRewardInfo.Count);
            Assert.False(chapters.ShowTips);

            // The chapters' window (the HUD's chapter button), from its placeholder: it opens on chapter 1, whose tab
            // shows its stages and its companion without a claim.
            var window = Singleton<com.game.module.Chapter.ChapterView>.Instance;
            // The view's object is built directly from its asset bundle under streamingAssetsPath
            // before OpenView.
            window.gameObject = (GameObject)Object.Instantiate(new WWW(Path.Combine(Application.streamingAssetsPath, "UI/Chapter/ChapterView.assetbundle")).assetBundle.mainAsset);
            window.OpenView();
            Assert.True(window.FindInChild<UIToggle>("ckbs/1").value);
            // The title, the hidden claim button and the condition text come from chapter 1's
            // table row and the language text loaded in Setup.
            window.SetItem(com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysChapterVo>(1));
            Assert.Equal("The Village", window.FindInChild<UILabel>("panal/view/title").text);
            Assert.False(window.FindChild("panal/btn_call").activeSelf);
            Assert.Equal("Finish the main task of chapter 1", window.FindInChild<UILabel>("panal/condition").text);
            // Its close reads the scene's cameras, which this test makes and takes away again.
            com.game.module.map.MyCamera cameras = com.game.module.map.MyCamera.Instance;
            // Both camera values are saved so they can be put back after the close.
            Camera main = com.game.start.AppStart.MainCamera;
            // A temporary MyCamera object gives CloseView a camera to read.
            new GameObject("MyCamera").AddComponent<com.game.module.map.MyCamera>();
            window.CloseView();
            // Destroying it and restoring the saved values leaves the scene as other tests found
            // it.
            Object.Destroy(com.game.module.map.MyCamera.Instance.gameObject);
            com.game.module.map.MyCamera.Instance = cameras;
            com.game.start.AppStart.MainCamera = main;
        }
    }
}
