/*
 * Checks task, climbing tower, world boss and team handlers by dispatching hand-built server
 * messages through Net.Receive and reading the singleton models. It also checks that the matching
 * views and models send their requests through Net's socket. Helpers build the messages several
 * tests repeat: tower info, boss info, and a team that holds the player. TeamMode is reached by
 * reflection from its full name. Two team tests pump engine frames by hand until a view's bundle
 * has loaded.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.Task;
using com.game.module.test;
using Com.Game.Module.Boss;
using Com.Game.Module.ClimbTower;
using PCustomDataType;
using Proto;
using Xunit;
using static Tests.Dungeon.Net;

namespace Tests.Dungeon
{
    /// <summary>
    /// Tasks, the tower, the world boss and teams through Main's dispatch.
    /// </summary>
    [Collection("Engine")]
    public class TaskTowerBossTeamTests
    {
        /// <summary>
        /// Returns this source file's path through CallerFilePath, for finding the data folder.
        /// </summary>
        static string Here([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            return here;
        }

        [Fact]
        public void TaskInfoFillsTheTaskListAndTheNavigatorAsksForIt()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            // Built here so its handlers are registered before the task info is dispatched.
            Singleton<TaskControl>.Instance.ToString();
            // Task info 6_1: next main task 10002, main task 10001 in progress with state 1, then
            // a trailing short of 0.
            Receive(6, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 10002);
                PTaskDoing.writeLoop(ms, new List<PTaskDoing> { new PTaskDoing { taskId = 10001, state = 1 } });
                proto_util.writeShort(ms, 0);          // visible
            });
            TaskVo main = Singleton<TaskModel>.Instance.GetTaskVoById(10001);
            Assert.NotNull(main);
            Assert.Equal(TaskType.Main, main.type);
            Assert.True(main.CanCommit);
            // Task 800000 was not in the message, so it is expected to be unaccepted.
            Assert.Equal(10101, main.TargetNpcId);
            Assert.Equal(10002u, Singleton<TaskModel>.Instance.NextMainTaskId);
            Assert.Equal(TaskStatu.StatuUnAccept, Singleton<TaskModel>.Instance.GetTaskVoById(800000).Statu);

            // GetTaskInfo sends the 6_1 request.
            Singleton<TaskModel>.Instance.GetTaskInfo();
            Assert.Contains("6_1", Socket.sent);
        }

        /// <summary>
        /// Tower info 8_20: map id, stage 2, the highest floor, 30 spirit points, reset count,
        /// price, hp 900 and a box flag of 1; the first test reads each back from ClimbTowerMode.
        /// </summary>
        static void TowerInfo(uint mapId, uint maxId, byte resetTime, ushort price)
        {
            Receive(8, 20, ms =>
            {
                proto_util.writeUInt(ms, mapId);
                proto_util.writeUShort(ms, 2);
                proto_util.writeUInt(ms, maxId);
                proto_util.writeUInt(ms, 30);
                proto_util.writeUByte(ms, resetTime);
                proto_util.writeUShort(ms, price);
                proto_util.writeULong(ms, 900);
                proto_util.writeUByte(ms, 1);
            });
        }

        [Fact]
        public void TowerInfoFillsTheTowerAndItsViewAsksForIt()
        {
            Setup();
            Singleton<ClimbTowerControl>.Instance.ToString();
            // Floors of the table's tower (the view reads the floor's row and its stage's last one).
            TowerInfo(10037, 10039, 2, 50);
            ClimbTowerMode tower = Singleton<ClimbTowerMode>.Instance;
            Assert.Equal(10037u, tower.MapId);
            Assert.Equal(10039u, tower.MaxId);
            Assert.Equal(2, tower.CurStage);
            Assert.Equal(30u, tower.SpiritPointCanUse);
            Assert.Equal((byte)2, tower.ResetTimes);
            Assert.Equal((ushort)50, tower.Price);
            Assert.Equal(900ul, tower.Hp);
            Assert.True(tower.IsBoxOpen);

            // Opening the view asks for the tower info again with 8_20.
            Singleton<ClimbTowerView>.Instance.OpenView(true);
            Assert.Contains("8_20", Socket.sent);
        }

        [Fact]
        public void ATowerResetIsTakenOnlyWithoutAnErrorCode()
        {
            Setup();
            Singleton<ClimbTowerControl>.Instance.ToString();
            TowerInfo(10003, 10005, 2, 50);
            // Reset reply 8_22: an error code, the last map 10001, the remaining resets and a new
            // price of 80.
            System.Action<ushort, byte> reset = (code, times) => Receive(8, 22, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUInt(ms, 10001);
                proto_util.writeUByte(ms, times);
                proto_util.writeUShort(ms, 80);
            });
            // Code 4 keeps the 2 resets and the price of 50 from the info; code 0 then takes 1, 80
            // and last map 10001.
            reset(4, 0);
            Assert.Equal((byte)2, Singleton<ClimbTowerMode>.Instance.ResetTimes);
            Assert.Equal((ushort)50, Singleton<ClimbTowerMode>.Instance.Price);
            reset(0, 1);
            Assert.Equal((byte)1, Singleton<ClimbTowerMode>.Instance.ResetTimes);
            Assert.Equal((ushort)80, Singleton<ClimbTowerMode>.Instance.Price);
            Assert.Equal(10001u, Singleton<ClimbTowerMode>.Instance.LastMapId);
        }

        /// <summary>
        /// World boss info 22_1: a time left of 120, the boss state, boost count 3, the remaining
        /// tries, two uints (the second is the boost cost 20), and the activity time string.
        /// </summary>
        static void BossInfo(byte bossState, ushort restTimes)
        {
            Receive(22, 1, ms =>
            {
                proto_util.writeUInt(ms, 120);
                proto_util.writeUByte(ms, bossState);
                proto_util.writeUShort(ms, 3);
                proto_util.writeUShort(ms, restTimes);
                proto_util.writeUInt(ms, 100000);
                proto_util.writeUInt(ms, 20);
                proto_util.writeString(ms, "20:00-20:30");
            });
        }

        [Fact]
        public void BossInfoFillsTheWorldBossAndItsViewAsksForIt()
        {
            Setup();
            Singleton<BossControl>.Instance.ToString();
            BossInfo(2, 5);
            BossMode boss = Singleton<BossMode>.Instance;
            Assert.Equal((ushort)5, boss.RestTimes);
            Assert.Equal((ushort)3, boss.GuwuCount);
            Assert.Equal(20u, boss.GuwuCost);
            Assert.Equal("20:00-20:30", boss.ActivityTime);
            // State 2 is neither dead nor waiting, so no time left is kept.
            Assert.False(boss.isDie);
            Assert.Equal(0u, boss.RestTimeLeft);

            boss.GetInfo();
            Assert.Contains("22_1", Socket.sent);
        }

        [Fact]
        public void BossStateSaysDeadOrWaitingAndABoostCountsOnlyWithoutAnErrorCode()
        {
            Setup();
            Singleton<BossControl>.Instance.ToString();
            BossInfo(1, 5);
            // State 1 reads as dead; state 0 reads as waiting, with the 120 from the message as
            // time left.
            Assert.True(Singleton<BossMode>.Instance.isDie);
            BossInfo(0, 5);
            Assert.False(Singleton<BossMode>.Instance.isDie);
            Assert.Equal(120u, Singleton<BossMode>.Instance.RestTimeLeft);

            // Boost reply 22_4, an error code then the new count: code 2 keeps 3, and code 0 takes
            // 4.
            System.Action<ushort, ushort> boost = (code, count) => Receive(22, 4, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUShort(ms, count);
            });
            boost(2, 9);
            Assert.Equal((ushort)3, Singleton<BossMode>.Instance.GuwuCount);
            boost(0, 4);
            Assert.Equal((ushort)4, Singleton<BossMode>.Instance.GuwuCount);
        }

        /// <summary>
        /// TeamMode is found by full name in TeamControl's assembly, and its singleton instance is
        /// read through reflection.
        /// </summary>
        static object TeamMode()
        {
            System.Type mode = typeof(com.game.module.Team.TeamControl).Assembly.GetType("com.game.module.Team.TeamMode");
            return typeof(Singleton<>).MakeGenericType(mode).GetProperty("Instance").GetValue(null);
        }

        /// <summary>
        /// Team info 50_2 for a team on map 10001 whose only member is the player, at position
        /// myPos.
        /// </summary>
        static void MyTeam(uint teamId, byte myPos)
        {
            PTeam team = new PTeam { teamId = teamId, mapId = 10001 };
            team.list.Add(new PTeamMember { pos = myPos, id = com.game.vo.MeVo.instance.Id, name = "Me" });
            Receive(50, 2, ms => team.write(ms));
        }

        [Fact]
        public void TeamInfoFillsMyTeamWhoseLeaderHoldsPlaceOneAndTheTeamViewAsksForTeams()
        {
            Setup();
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            object mode = TeamMode();
            // Position 1 makes the player leader; the same team with the player at position 2 does
            // not.
            MyTeam(7, 1);
            PTeam mine = (PTeam)mode.GetType().GetProperty("MyTeamInfo").GetValue(mode);
            Assert.Equal(7u, mine.teamId);
            Assert.True((bool)mode.GetType().GetMethod("IsLeader").Invoke(mode, null));
            MyTeam(7, 2);
            Assert.False((bool)mode.GetType().GetMethod("IsLeader").Invoke(mode, null));

            // Asking for map 10001's teams sends 50_15.
            Singleton<com.game.module.Team.TeamControl>.Instance.GetTeamList(10001);
            Assert.Contains("50_15", Socket.sent);
        }

        [Fact]
        public void AnotherTeamsInfoFillsItsRowsForAPlayerWithoutATeam()
        {
            Setup();
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(Here()), "../../data/StreamingAssets/Design/SysData.bytes"));
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            // Created only if no earlier test made it.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new UnityEngine.GameObject("viewtree");
            }
            Receive(50, 3, ms => proto_util.writeUByte(ms, 0));   // the player has no team
            PTeam other = new PTeam { teamId = 9, mapId = 10001 };
            other.list.Add(new PTeamMember { pos = 1, id = 77, name = "Partner", lvl = 30, job = 1, mapId = 10001 });
            // 50_16: error code 0, a uint 0, then another team with one member on map 10001.
            Receive(50, 16, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 0);
                other.write(ms);
            });
            var view = Singleton<com.game.module.Team.TeamInfoView>.Instance;
            com.game.AppNet.main.enabled = false;   // the frames run only the view, not the game's start
            // At most 200 frames with 5 ms sleeps each, waiting for the view's bundle to load.
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                UnityEngine.EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            // Row 0 shows the partner's name and, inside colour markup, the language text
            // TeamInfoView_1000.
            UnityEngine.Transform row = view.gameObject.transform.Find("teamlist/grid/0");
            Assert.Equal("Partner", row.Find("name").GetComponent<UILabel>().text);
            Assert.Equal("[09C600]" + LanguageManager.GetWord("TeamInfoView_1000"), row.Find("state").GetComponent<UILabel>().text);
            view.CloseView();
        }

        [Fact]
        public void TheTeamSettingsOkWithoutAnEditSendsNoChange()
        {
            Setup();
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            // The team arrives with map 10001 and levels 1 to 100, so pressing OK without an edit
            // changes none of them.
            PTeam team = new PTeam { teamId = 7, mapId = 10001, minLvl = 1, maxLvl = 100 };
            team.list.Add(new PTeamMember { pos = 1, id = com.game.vo.MeVo.instance.Id, name = "Me" });
            Receive(50, 2, ms => team.write(ms));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new UnityEngine.GameObject("viewtree");
            }
            com.game.AppNet.main.enabled = false;
            com.game.module.Team.TeamSetView window = Singleton<com.game.module.Team.TeamSetView>.Instance;
            window.OpenView();
            for (int i = 0; i < 200 && window.gameObject == null; i++)
            {
                UnityEngine.EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            UnityEngine.EngineLoop.Frame();
            // Cleared so the check below sees only what the click sends.
            Socket.sent.Clear();
            UICamera.Notify(window.gameObject.transform.Find("btn_ok").gameObject, "OnClick", null);
            UnityEngine.EngineLoop.Frame();
            // Main is enabled again, so later tests run with it as before.
            com.game.AppNet.main.enabled = true;
            // The team's own map and levels are kept: nothing is asked of the server.
            Assert.DoesNotContain("50_11", Socket.sent);
        }
    }
}
