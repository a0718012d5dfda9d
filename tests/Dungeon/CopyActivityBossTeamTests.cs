/*
 * Drives the client's copy, activity, boss and team modules by building server packets by hand,
 * passing them to Main's dispatch through Net's Receive, and then reading the resulting state from
 * each module's mode singleton. Each test calls Setup first, and calls Tables as well when the
 * module needs the design tables or language strings. A control singleton is touched before its
 * packets arrive, so it exists by then. Requests the client sends are checked as "module_sub"
 * strings in Socket.sent. Modes outlive a single test within the Engine collection, so tests that
 * change shared state restore it or clear it first.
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
    /// <summary>The jobs of the copy list, the activity hall and its windows, the boss tabs and the team's lists, through Main's dispatch.</summary>
    [Collection("Engine")]
    public class CopyActivityBossTeamTests
    {
        /// <summary>
        /// CallerFilePath gives the path of this source file, so the data folder is found two
        /// levels above the test folder whatever the working directory is.
        /// </summary>
        static void Tables([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(Path.GetDirectoryName(here), "../../data/StreamingAssets/Design/SysData.bytes"));
            LanguageManager.SetUp(File.ReadAllText(Path.Combine(Path.GetDirectoryName(here), "../../data/StreamingAssets/Design/zh.assetbundle")));
        }

        [Fact]
        public void TheExpCopysAttemptsAreTheOnesOfItsMapSubtype()
        {
            Setup();
            Tables();
            // Asking for daily copy 3 must send the 8_51 request; the replies below answer it.
            Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonControl>.Instance.GetInfo(3);
            Assert.Contains("8_51", Socket.sent);
            // Builds an 8_51 reply carrying a map subtype, the attempts left on it and a trailing
            // short of zero.
            System.Action<uint, ushort> attempts = (subtype, remain) => Receive(8, 51, ms =>
            {
                proto_util.writeUInt(ms, subtype);
                proto_util.writeUShort(ms, remain);
                proto_util.writeShort(ms, 0);
            });
            // Subtype 3 lands in remainExp and subtype 4 in remainGold, so each reply fills only
            // its own field; the second reply does not overwrite the first.
            attempts(3, 2);
            attempts(4, 5);
            var daily = Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance;
            Assert.Equal(2u, daily.remainExp);
            Assert.Equal(5u, daily.remainGold);
        }

        [Fact]
        public void TheExpCopysPanelShowsTheGlobalExpBuffItOpensWith()
        {
            Setup();
            Tables();
            var me = com.game.vo.MeVo.instance;
            uint mapId = me.mapId;
            // Map 20101 is set so the panel opens as it would on that copy; the old map id is
            // saved first and put back at the end.
            me.mapId = 20101;
            // The global exp buff at level 2 on the hero, the inspiration not bought yet.
            me.AddBuff(new Com.Game.Module.Buff.BuffData(new PBuff { id = 400100, type = 5, lvl = 2 }) { buffVo = new com.game.data.SysBuffVo { id = 400100, lvl = 2 } });
            GameObject hud = (GameObject)Object.Instantiate(new WWW(Path.Combine(Application.streamingAssetsPath, "UI/Battle/BattleView.assetbundle")).assetBundle.mainAsset);
            var panel = Singleton<Com.Game.Module.Copy.ExpCopyBattleView>.Instance;
            panel.gameObject = hud.transform.Find("expCopy").gameObject;
            panel.OpenView();
            // With the level-2 buff on the hero, the exp bonus label reads 100% and the
            // inspiration label reads 0%. Opening the panel also sends 4_30.
            Assert.Equal("100%", panel.FindInChild<UILabel>("container/container/expadd/label").text);
            Assert.Equal("0%", panel.FindInChild<UILabel>("container/container/guwu/label").text);
            Assert.Contains("4_30", Socket.sent);
            // The panel is closed before the buff is removed and the map restored, so no other
            // test sees the buff or the changed map.
            panel.CloseView();
            me.removeBuff(400100);
            me.mapId = mapId;
            Object.Destroy(hud);
        }

        [Fact]
        public void WildBossStatesReplaceTheLastOnes()
        {
            Setup();
            Singleton<com.game.module.WildBoss.WildBossControl>.Instance.RequestBossStates();
            Assert.Contains("58_4", Socket.sent);
            System.Action<uint, uint> states = (boss, state) => Receive(58, 4, ms =>
                PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = boss, val = state } }));
            // Boss 1's state arrives first and boss 2's second; the dictionary then holds only {2:
            // 2}, so each 58_4 reply replaces the whole dictionary rather than merging into it.
            states(1, 1);
            states(2, 2);
            Assert.Equal(new Dictionary<uint, uint> { { 2, 2 } }, Singleton<com.game.module.WildBoss.WildBossMode>.Instance.bossStateDic);
        }

        [Fact]
        public void TheDaysLivenessFillsTheActivitiesAndAsksForTheGodStone()
        {
            Setup();
            Tables();
            // ToString is only a harmless use of Instance that makes sure the control exists
            // before 53_1 is dispatched.
            Singleton<com.game.module.Experience.ExperienceControl>.Instance.ToString();
            Receive(53, 1, ms =>
            {
                // Fields in order: the day's liveness of 30, the reward list with entry 20, and
                // one activity with id 19 and value 5.
                proto_util.writeUShort(ms, 30);
                proto_util.writeLoopUShort(ms, new List<ushort> { 20 });
                PLiveness.writeLoop(ms, new List<PLiveness> { new PLiveness { id = 19, value = 5, count = 1 } });
            });
            var hall = Singleton<com.game.module.Experience.ExperienceMode>.Instance;
            Assert.Equal(30, hall.CurLivenessValue);
            Assert.Equal(5, hall.Infos[19].value);
            Assert.True(hall.RewardInfo.ContainsKey(20));
            // Taking in 53_1 leads the client to send 53_4 on its own.
            Assert.Contains("53_4", Socket.sent);
        }

        /// <summary>
        /// Builds a 40_1 reply in which only the result code and the tries left vary; the 3600 read
        /// back as RemainTime is fixed.
        /// </summary>
        static void AdventureInfo(ushort code, byte restTimes)
        {
            Receive(40, 1, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, restTimes);
                proto_util.writeUShort(ms, 20);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 3600);
                proto_util.writeUInt(ms, 10000);
                proto_util.writeUShort(ms, 12);
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 0);
            });
        }

        [Fact]
        public void AnAdventuresStateIsTakenOnlyWithoutAnErrorCode()
        {
            Setup();
            Singleton<Com.Game.Module.Adventure.AdventureControl>.Instance.ToString();
            AdventureInfo(0, 2);
            var adventure = Singleton<Com.Game.Module.Adventure.AdventureMode>.Instance;
            Assert.Equal(2, adventure.RestTimes);
            Assert.Equal(3600u, adventure.RemainTime);
            // A reply with code 5 leaves RestTimes at 2 from the earlier reply, because a nonzero
            // code stops the state from being taken.
            AdventureInfo(5, 1);
            Assert.Equal(2, adventure.RestTimes);
        }

        [Fact]
        public void TheTimeLimitedChallengeKeepsItsStageAndEndTime()
        {
            Setup();
            Singleton<Com.Game.Module.LimitTimeChallenge.LimitTimeChallengeControl>.Instance.ToString();
            Receive(8, 64, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 5400);
                proto_util.writeUShort(ms, 102);
                proto_util.writeUByte(ms, 0);
            });
            var challenge = Singleton<Com.Game.Module.LimitTimeChallenge.LimitTimeChallengeMode>.Instance;
            Assert.Equal((ushort)102, challenge.DungeonUnlimitChallengeMsg.id);
            // The 5400 seconds sent become an end time by adding the server timestamp. For
            // example, at timestamp 1000 the stored time would be 6400.
            Assert.Equal(5400 + com.game.module.SystemData.ServerTime.Instance.Timestamp, challenge.time);
        }

        [Fact]
        public void TheBossBookCountsItsCardsLevelsAgainstTheTable()
        {
            Setup();
            Tables();
            Singleton<Assets.Scripts.com.game.module.BossBook.BossBookControl>.Instance.ToString();
            Receive(87, 1, ms => PBossHandbook.writeLoop(ms, new List<PBossHandbook>
            {
                new PBossHandbook { id = 1, lvl = 1, num = 1 }, new PBossHandbook { id = 3, lvl = 1 }
            }));
            var book = Singleton<Assets.Scripts.com.game.module.BossBook.BossBookMode>.Instance;
            // The two cards are each at level 1, which gives the 2. The 5 is the total the loaded
            // tables give.
            Assert.Equal(new uint[] { 2, 5 }, book.GetTotalProgress());
        }

        [Fact]
        public void TheRedTowersStateAndCountdownAreKept()
        {
            Setup();
            Singleton<Assets.Scripts.com.game.module.RedTower.RedTowerControl>.Instance.ToString();
            Receive(88, 1, ms =>
            {
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 3700);
            });
            var tower = Singleton<Assets.Scripts.com.game.module.RedTower.RedTowerMode>.Instance;
            Assert.Equal(0, tower.TowerState);
            // Unlike the challenge's end time, the tower's 3700 is stored exactly as it was sent.
            Assert.Equal(3700u, tower.time);
        }

        [Fact]
        public void OnlyAnInvitationToThePlayerWaitsInTheInviteList()
        {
            Setup();
            Tables();
            Singleton<com.game.module.Team.TeamControl>.Instance.ToString();
            var team = Singleton<com.game.module.Team.TeamMode>.Instance;
            // TeamMode outlives the test, so any invitations left by earlier tests are cleared
            // before the checks.
            team.InviteList.Clear();
            // Builds a 50_4 invitation in which only the channel and the inviter's role id vary;
            // the name "Ranger" is what the list keeps.
            System.Action<byte, ulong> invite = (channel, roleId) => Receive(50, 4, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, channel);
                proto_util.writeUInt(ms, 10001);
                proto_util.writeUInt(ms, 9);
                proto_util.writeULong(ms, roleId);
                proto_util.writeString(ms, "Ranger");
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 3);
                proto_util.writeUShort(ms, 25);
                proto_util.writeUByte(ms, 0);
                proto_util.writeULong(ms, 1000);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
            });
            invite(1, 3004);
            // An invitation on channel 1 does not go into the list.
            Assert.Empty(team.InviteList);
            invite(4, 3004);
            invite(4, 3004);
            // Two channel-4 invitations from the same role 3004 leave a single entry, so repeats
            // are not added again.
            Assert.Single(team.InviteList);
            Assert.Equal("Ranger", team.InviteList[0].name);
        }
    }
}
