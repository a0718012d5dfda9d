/*
 * Each test builds a server message by hand and pushes it through the Receive helper into Main's
 * dispatch, then checks the mode singleton, the open view or the requests the socket recorded.
 * Controllers are created first, directly through Singleton or by name through Start, so their
 * commands are registered before any message arrives. Modes, views and loaded tables are
 * singletons that outlive a test, so a test that changes shared data puts it back or overwrites
 * it. Tests that open a view first load the language and table data, make sure the view tree root
 * exists, and pump frames until the view's bundle has loaded.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.GuildSlay;
using com.game.module.siege;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using PCustomDataType;
using Proto;
using Xunit;

namespace Tests.Social
{
    /// <summary>The guild, guild slay, siege, resource domain, king war, faction and star war tests: each server message goes through Main's dispatch to its mode.</summary>
    public partial class GuildTests
    {
        /// <summary>
        /// Writes one 31_7 member page: result code 0, guild id, page count, page number, then the
        /// members, each a normal member named "m" plus its id; the page count is written before
        /// the page number even though the parameters come the other way round.
        /// </summary>
        static void MemberPage(uint guildId, byte page, byte sum, params ulong[] ids)
        {
            Receive(31, 7, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, guildId);
                proto_util.writeUByte(ms, sum);
                proto_util.writeUByte(ms, page);
                List<PGuildMember> list = new List<PGuildMember>();
                // Every member starts as NormalMember, so a later promotion to EliteMember shows
                // up as a change.
                foreach (ulong id in ids) list.Add(new PGuildMember { id = id, name = "m" + id, position = (byte)GuildPosition.NormalMember });
                PGuildMember.writeLoop(ms, list);
            });
        }

        [Fact]
        public void GuildMemberPagesJoinAndADealMovesOrPutsOutAMember()
        {
            Assert.NotNull(Singleton<GuildControl>.Instance);
            GuildMode mode = Singleton<GuildMode>.Instance;
            MeVo.instance.guildId = 5;
            // A new test instance gets a new socket with an empty list, so the exact match shows
            // this call sends exactly one 31_7 request.
            mode.GetGuildMembersInfo(5, true);
            Assert.Equal(new[] { "31_7" }, socket.sent);

            // Page 1 of 2 carries members 11 and 12; page 2 adds 13, and the assertions expect one
            // list of all three with page set to 2.
            MemberPage(5, 1, 2, 11, 12);
            MemberPage(5, 2, 2, 13);
            // This reference is kept; the assertions after the 31_3 messages read the same object,
            // so they pass only if the mode changes its stored member list in place.
            GuildMemberListMsg_31_7 members = mode.GetGuildMembersList(5);
            Assert.Equal(new ulong[] { 11, 12, 13 }, members.list.ConvertAll(m => m.id));
            Assert.Equal(2, members.page);

            List<int> codes = new List<int>();
            // The handler keeps every update code it hears and is removed before the assertions,
            // so later tests are not recorded.
            DataUpateHandler heard = (sender, code) => codes.Add(code);
            mode.dataUpdated += heard;
            // A 31_3 with code 0 moves member 12 to EliteMember; the next one, with position 0,
            // removes member 13, leaving 11 and 12.
            Receive(31, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 12); proto_util.writeUByte(ms, (byte)GuildPosition.EliteMember); });
            Receive(31, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 13); proto_util.writeUByte(ms, 0); });
            mode.dataUpdated -= heard;
            Assert.Equal(new[] { mode.UPDATE_MEMBER_MANAGER, mode.UPDATE_MEMBER_MANAGER }, codes);
            Assert.Equal(new ulong[] { 11, 12 }, members.list.ConvertAll(m => m.id));
            Assert.Equal((byte)GuildPosition.EliteMember, members.list[1].position);
        }

        // A depot list that comes again while the depot is open rebuilds its cells, one set.
        [Fact]
        public void ADepotListWhileTheDepotIsOpenRebuildsItsCells()
        {
            // Reading Instance creates the controller, which registers the commands the depot list
            // needs.
            Assert.NotNull(Singleton<GuildControl>.Instance);
            string design = UnityEngine.Application.streamingAssetsPath + "/Design/";
            // The view reads text and table rows, so both are loaded before it opens.
            LanguageManager.SetUp(System.IO.File.ReadAllText(design + "zh.assetbundle"));
            com.game.manager.BaseDataMgr.instance.LoadData(System.IO.File.ReadAllBytes(design + "SysData.bytes"));
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new UnityEngine.GameObject("viewtree");
            }
            GuildDepotView view = Singleton<GuildDepotView>.Instance;
            view.OpenView();
            // Up to 200 frames with 5 ms sleeps, about a second, for the view's game object to
            // appear.
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                UnityEngine.EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            // The same one-item list comes twice; 16 children, 15 cells plus the hidden template,
            // shows the second list rebuilt the cells instead of adding a second set.
            for (int n = 0; n < 2; n++)
            {
                Receive(31, 51, ms => PGuildItem.writeLoop(ms, new List<PGuildItem> { new PGuildItem { id = 1, goodsId = 100004 } }));
            }
            // 15 cells and the hidden template.
            Assert.Equal(16, view.gameObject.transform.Find("left/content/grid").childCount);
            view.CloseView();
        }

        // Three score goals (50, 100, 200) give each bar one; the last bar ends 300 past 200.
        [Fact]
        public void TheLastScoreBarEndsPastItsLastGoal()
        {
            Assert.NotNull(Singleton<com.game.module.GuildBattle.GuildBattleControl>.Instance);
            string design = UnityEngine.Application.streamingAssetsPath + "/Design/";
            LanguageManager.SetUp(System.IO.File.ReadAllText(design + "zh.assetbundle"));
            com.game.manager.BaseDataMgr.instance.LoadData(System.IO.File.ReadAllBytes(design + "SysData.bytes"));
            // The goal table is taken as loaded and three goals are removed from it, leaving the
            // 50, 100 and 200 the heading names.
            Dictionary<uint, object> goals = com.game.manager.BaseDataMgr.instance.GetDicByType<com.game.data.SysGuildGoalReward>();
            goals.Remove(300);
            goals.Remove(500);
            goals.Remove(800);
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new UnityEngine.GameObject("viewtree");
            }
            com.game.module.GuildBattle.GuildPreBattleView view = Singleton<com.game.module.GuildBattle.GuildPreBattleView>.Instance;
            view.OpenView();
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                UnityEngine.EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            // A 55_7 with score 250 and an empty list; 250 passes the last goal of 200, so the
            // second bar is full.
            Receive(55, 7, ms => { proto_util.writeUInt(ms, 250); proto_util.writeShort(ms, 0); });
            UnityEngine.Transform bars = view.gameObject.transform;
            // With the last bar running 200 to 500, (250 − 200) / 300 = 1/6 of the way from 0.068
            // to 0.361, about 0.117, checked to three decimals.
            Assert.Equal(1f, bars.Find("bar_count2").GetComponent<UIProgressBar>().value);
            // 200 to 500 runs from the first step (0.068) to the second (0.361): 250 is a sixth of it.
            Assert.Equal(0.068f + (0.361f - 0.068f) / 6, bars.Find("bar_count3").GetComponent<UIProgressBar>().value, 3);
            view.CloseView();
            // Reloading the tables puts back the goals removed above for the tests that follow.
            com.game.manager.BaseDataMgr.instance.LoadData(System.IO.File.ReadAllBytes(design + "SysData.bytes"));
        }

        [Fact]
        public void GuildInfoWithAnErrorCodeLeavesTheGuildUnknown()
        {
            Assert.NotNull(Singleton<GuildControl>.Instance);
            // Result code 3 comes before an otherwise valid guild 77, and the mode is expected not
            // to store it.
            Receive(31, 6, ms =>
            {
                proto_util.writeUShort(ms, 3);
                new PGuildBase { id = 77, name = "x" }.write(ms);
                new PGuildOtherInfo().write(ms);
            });
            Assert.Null(Singleton<GuildMode>.Instance.GetGuildItem(77));
        }

        [Fact]
        public void GuildSlayStateStartsTheCountdownAndRankPagesAddUp()
        {
            Start("com.game.module.GuildSlay.GuildSlayControl");
            GuildSlayMode mode = Singleton<GuildSlayMode>.Instance;
            // A 98_1 with state 1 and 600 seconds; the countdown is expected as an absolute time,
            // the server timestamp plus 600.
            Receive(98, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 600); });
            Assert.True(mode.IsStart);
            Assert.Equal(600 + com.game.module.SystemData.ServerTime.Instance.Timestamp, mode.CountdownTime);

            // Each page message says page p of 2 and carries one rank entry at position pos.
            System.Action<byte, ushort> page = (p, pos) => Receive(98, 9, ms =>
            {
                proto_util.writeUByte(ms, p);
                proto_util.writeUByte(ms, 2);
                PGuildSlayRank.writeLoop(ms, new List<PGuildSlayRank> { new PGuildSlayRank { pos = pos, name = "g" + pos } });
            });
            page(1, 1);
            page(2, 2);
            // The two pages join in order, and after page 2 of 2 the current page equals the page
            // count.
            Assert.Equal(new ushort[] { 1, 2 }, mode.RankList.ConvertAll(r => r.pos));
            Assert.Equal(mode.PageSum, mode.Page);
        }

        [Fact]
        public void SiegeBadgesReachTheRewardViewUnderTheMedalCode()
        {
            Assert.NotNull(Singleton<SiegeControl>.Instance);
            int heard = 0;
            // Only the last code heard is kept, so the assertion checks the code of the final
            // update.
            DataUpateHandler handler = (sender, code) => heard = code;
            SiegeMode.Instance.dataUpdated += handler;
            // A 116_5 with 4 badges sets badgeNum and raises GuildBattleMedalUpdate.
            Receive(116, 5, ms => proto_util.writeUInt(ms, 4));
            SiegeMode.Instance.dataUpdated -= handler;
            Assert.Equal(4u, SiegeMode.Instance.badgeNum);
            Assert.Equal((int)Notify.GuildBattleMedalUpdate, heard);
        }

        // An attack on a flag at full health offers every badge held; only a repair is capped by the missing health.
        [Fact]
        public void AnAttackOnAFullFlagOffersEveryBadge()
        {
            Assert.NotNull(Singleton<SiegeControl>.Instance);
            Assert.NotNull(Singleton<GuildControl>.Instance);
            string design = UnityEngine.Application.streamingAssetsPath + "/Design/";
            LanguageManager.SetUp(System.IO.File.ReadAllText(design + "zh.assetbundle"));
            com.game.manager.BaseDataMgr.instance.LoadData(System.IO.File.ReadAllBytes(design + "SysData.bytes"));
            // Guild 7, Dawn, is made the player's own guild through a successful 31_6 before the
            // siege view opens.
            MeVo.instance.guildId = 7;
            Receive(31, 6, ms =>
            {
                proto_util.writeUShort(ms, 0);
                new PGuildBase { id = 7, name = "Dawn" }.write(ms);
                new PGuildOtherInfo().write(ms);
            });
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new UnityEngine.GameObject("viewtree");
            }
            SiegeView view = Singleton<SiegeView>.Instance;
            view.OpenView();
            for (int i = 0; i < 200 && view.gameObject == null; i++)
            {
                UnityEngine.EngineLoop.Frame();
                System.Threading.Thread.Sleep(5); // the bundle is read in the background
            }
            // A 116_4 flag named Iron; the two 10000 values give the full health the heading
            // describes.
            Receive(116, 4, ms => { proto_util.writeString(ms, "Iron"); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 10000); proto_util.writeUInt(ms, 10000); });
            Receive(116, 5, ms => proto_util.writeUInt(ms, 5));
            // Opening the confirm view from the attack button takes the attack path; one frame
            // lets it fill its labels.
            Singleton<SiegeConfirmView>.Instance.ShowView(view.gameObject.transform.Find("attackView/btn_attack").gameObject);
            UnityEngine.EngineLoop.Frame();
            // "0/5" offers all 5 badges held; a repair would be capped by the missing health,
            // which is none here.
            Assert.Equal("0/5", view.gameObject.transform.Find("repairView/subNum").GetComponent<UILabel>().text);
            Singleton<SiegeConfirmView>.Instance.CloseView();
            view.CloseView();
        }

        [Fact]
        public void TheSiegeStateAndSidesReachTheModeAndAResentSideReplacesItsEntry()
        {
            Assert.NotNull(Singleton<SiegeControl>.Instance);
            // A 116_1 with state 1 and 45 is expected to land unchanged in state and time.
            Receive(116, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 45); });
            Assert.Equal(1, SiegeMode.Instance.state);
            Assert.Equal(45, SiegeMode.Instance.time);
            // Each send writes the same 2500, 10000, flag map 60008 and two bytes, then camp 1
            // (Dawn, guild 7) and camp 2, whose guild changes per call.
            System.Action<uint, string> sides = (attacker, name) => Receive(116, 7, ms =>
            {
                proto_util.writeUInt(ms, 2500);
                proto_util.writeUInt(ms, 10000);
                proto_util.writeUInt(ms, 60008);
                proto_util.writeUByte(ms, 10);
                proto_util.writeUByte(ms, 12);
                PGuildSiegeSiegeInfo.writeLoop(ms, new List<PGuildSiegeSiegeInfo>
                {
                    new PGuildSiegeSiegeInfo { camp = 1, guildId = 7, guildName = "Dawn", outerNum = 20, innerNum = 5 },
                    new PGuildSiegeSiegeInfo { camp = 2, guildId = attacker, guildName = name, outerNum = 18, innerNum = 4 },
                });
            });
            sides(9, "Iron");
            sides(11, "Oak");
            Assert.Equal(2, SiegeMode.Instance.siegeList.Count);
            // siegeList is read at key 2, the attackers' camp; with the count still 2, the second
            // send replaced that entry instead of adding one.
            Assert.Equal("Oak", SiegeMode.Instance.siegeList[2].guildName);
            Assert.Equal(60008u, SiegeMode.Instance.flagMap);
        }

        [Fact]
        public void ResourceDomainWorkersReachTheModeAndAFreeWorkerShowsTheTip()
        {
            // The resource domain types are reached by name and reflection, so the controller is
            // created through Start and the fields are read with GetField.
            Start("com.game.module.ResourceDomain.ResourceDomainControl");
            // A 90_2 with 1 worker of 3; the free worker is expected to turn RewardTips on.
            Receive(90, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 3); });
            System.Type type = typeof(Main).Assembly.GetType("com.game.module.ResourceDomain.ResourceDomainMode");
            object mode = typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
            Assert.Equal((byte)1, type.GetField("workerNum").GetValue(mode));
            Assert.Equal((byte)3, type.GetField("totalWorkerNum").GetValue(mode));
            Assert.True((bool)type.GetField("RewardTips").GetValue(mode));
        }

        [Fact]
        public void KingWarRecordPushesOverwriteTheTotalsTheyName()
        {
            Start("Assets.Scripts.com.game.module.KingWar.KingWarControl");
            // A 65_14 record with role count 5 and 100, then four short counts, which sets the
            // starting totals.
            Receive(65, 14, ms =>
            {
                proto_util.writeUByte(ms, 5);
                proto_util.writeUInt(ms, 100);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
            });
            // A 65_15 push of kill 4 and dead 2; the assertions expect exactly these values, so
            // the push replaces the named totals rather than adding to them, and roleNum stays 5.
            Receive(65, 15, ms => PKwUpdate.writeLoop(ms, new List<PKwUpdate>
            {
                new PKwUpdate { type = (byte)Assets.Scripts.com.game.module.KingWar.KW_REMOTE_INFO.REMOTE_INFO_KILL, val = 4 },
                new PKwUpdate { type = (byte)Assets.Scripts.com.game.module.KingWar.KW_REMOTE_INFO.REMOTE_INFO_DEAD, val = 2 }
            }));
            System.Type type = typeof(Main).Assembly.GetType("Assets.Scripts.com.game.module.KingWar.KingWarMode");
            object mode = typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
            KingWarRealRecordMsg_65_14 info = (KingWarRealRecordMsg_65_14)type.GetField("FightInfo").GetValue(mode);
            Assert.Equal((ushort)4, info.kill);
            Assert.Equal((ushort)2, info.dead);
            Assert.Equal((byte)5, info.roleNum);
        }

        [Fact]
        public void CampChangesOnlyThePlayersOwnFactionAndTheInfoReachesTheMode()
        {
            Start("Com.Game.Module.Camp.CampControl");
            MeVo.instance.Id = 1001;
            MeVo.instance.campGroup = 0;
            // A 115_3 for role 2002, not the player's 1001, must leave campGroup at 0; the next
            // one, for 1001, sets it to 1.
            Receive(115, 3, ms => { proto_util.writeULong(ms, 2002); proto_util.writeUByte(ms, 2); });
            Assert.Equal((byte)0, MeVo.instance.campGroup);
            Receive(115, 3, ms => { proto_util.writeULong(ms, 1001); proto_util.writeUByte(ms, 1); });
            Assert.Equal((byte)1, MeVo.instance.campGroup);

            // A 115_1 with credit 320, rank 4, two bytes, four 1s, note "note" and an empty leader
            // list, expected to be kept whole in m_CampInfo.
            Receive(115, 1, ms =>
            {
                proto_util.writeUInt(ms, 320);
                proto_util.writeUShort(ms, 4);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                for (int i = 0; i < 4; i++) proto_util.writeUInt(ms, 1);
                proto_util.writeString(ms, "note");
                proto_util.writeShort(ms, 0);
            });
            System.Type type = typeof(Main).Assembly.GetType("Com.Game.Module.Camp.CampMode");
            object mode = typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
            CampInfoMsg_115_1 info = (CampInfoMsg_115_1)type.GetField("m_CampInfo").GetValue(mode);
            Assert.Equal(320u, info.credit);
            Assert.Equal("note", info.note);
        }

        [Fact]
        public void StarWarStateEndsAtTimeZeroAndTasksKeepTheTableOrder()
        {
            Start("com.game.module.StarWar.StarWarControl");
            System.Type type = typeof(Main).Assembly.GetType("com.game.module.StarWar.StarWarMode");
            object mode = typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
            // A 112_1 time of 600 starts the war and a time of 0 ends it.
            Receive(112, 1, ms => proto_util.writeUShort(ms, 600));
            Assert.True((bool)type.GetProperty("IsStart").GetValue(mode));
            Receive(112, 1, ms => proto_util.writeUShort(ms, 0));
            Assert.False((bool)type.GetProperty("IsStart").GetValue(mode));

            // Tasks arrive as 2 then 1 and are expected back as 1 then 2, so the mode orders them
            // by the table and not by arrival.
            Receive(112, 2, ms => PStarWarTask.writeLoop(ms, new List<PStarWarTask>
            {
                new PStarWarTask { taskId = 2, num = 1 },
                new PStarWarTask { taskId = 1, num = 3 }
            }));
            List<PStarWarTask> tasks = (List<PStarWarTask>)type.GetProperty("Tasks").GetValue(mode);
            Assert.Equal(new byte[] { 1, 2 }, tasks.ConvertAll(t => t.taskId));
        }
    }
}
