/*
 * Drives the guild's activities and the duels by building server replies field by field with
 * proto_util, passing them to Receive, then reading the modes that the windows use. Each test
 * first reads the activity's control singleton, so that the control exists before its first reply
 * arrives. Modes and static flags keep their state from one reply to the next, so the order of
 * replies inside a test matters: a reply that opens a flag followed by one that closes it shows
 * both edges. Two tests also load the design data, and then drive a real view or display through
 * engine frames.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.GuildRift;
using com.game.module.BraveDuel;
using com.game.module.GuildBattle;
using com.game.module.JobDuel;
using com.game.module.Party;
using com.game.module.ResourceFight;
using com.game.module.test;
using Com.Game.Module.Camp;
using Com.Game.Module.Guild;
using Com.Game.Module.PvpDuel;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using Xunit;

namespace Tests.Social
{
    /// <summary>The guild's activities and the duels from the start: each server message through Main's dispatch to its mode, as their windows read it.</summary>
    public partial class GuildTests
    {
        /// <summary>
        /// Only the state byte changes between calls and the other three fields stay fixed, so each
        /// assert shows what that byte alone does: 1 opens the battle without the promotion, 3
        /// turns the promotion on, and 5 clears both flags.
        /// </summary>
        [Fact]
        public void TheGuildBattleStateChoosesThePreBattleTheFinalOrTheRank()
        {
            Assert.NotNull(Singleton<GuildBattleControl>.Instance);
            // The flags are static members of GuildBattleMode, so they keep their values from one
            // call to the next. They are checked straight after each reply.
            System.Action<byte> state = s => Receive(55, 1, ms =>
            {
                proto_util.writeUByte(ms, s);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 600);
                proto_util.writeBool(ms, true);
            });
            state(1);
            Assert.True(GuildBattleMode.IsOnGuildBattle);
            Assert.False(GuildBattleMode.IsPromotionStart);
            state(3);
            Assert.True(GuildBattleMode.IsPromotionStart);
            state(5);
            Assert.False(GuildBattleMode.IsPromotionStart);
            Assert.False(GuildBattleMode.IsOnGuildBattle);
        }

        /// <summary>
        /// Sends four unrelated replies, and each is checked by one field of the mode that its
        /// window reads.
        /// </summary>
        [Fact]
        public void TheGuildsActivityRepliesReachTheModesTheirWindowsRead()
        {
            Assert.NotNull(Singleton<GuildRiftControl>.Instance);
            Assert.NotNull(Singleton<PartyControl>.Instance);
            Assert.NotNull(Singleton<GuildTreasureControl>.Instance);
            Assert.NotNull(Singleton<CampControl>.Instance);
            // Of the five fields, the final uint (600) is the one that ends up in
            // RiftInfo.guildScore. The 340 before it is not checked.
            Receive(103, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 340); proto_util.writeUInt(ms, 600); });
            Assert.Equal(600u, Singleton<GuildRiftMode>.Instance.RiftInfo.guildScore);

            // A first byte of 2 sets PartyMode.IsStart. The next reply, with 0 and a zero uint,
            // clears it again.
            Receive(94, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 300); });
            Assert.True(Singleton<PartyMode>.Instance.IsStart);
            Receive(94, 1, ms => { proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<PartyMode>.Instance.IsStart);

            // Writes two guilds with two bosses each (one at hp 0, one at 40 of 100). The second
            // guild written, "Iron", is the one youBox names, and myBox's list holds both bosses.
            Receive(126, 1, ms =>
            {
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 1800);
                proto_util.writeUByte(ms, 3);
                foreach (string guild in new[] { "Dawn", "Iron" })
                {
                    proto_util.writeUByte(ms, 0);
                    proto_util.writeString(ms, guild);
                    PGuildVaultBoss.writeLoop(ms, new List<PGuildVaultBoss> { new PGuildVaultBoss { no = 1, lvl = 11, hp = 0, hpFull = 100 }, new PGuildVaultBoss { no = 2, lvl = 12, hp = 40, hpFull = 100 } });
                }
            });
            Assert.Equal("Iron", Singleton<GuildTreasureMode>.Instance.youBox.name);
            Assert.Equal(2, Singleton<GuildTreasureMode>.Instance.myBox.list.Count);

            // An empty key-value loop, a loop with one pair, then the uint that becomes
            // m_info.time.
            Receive(115, 21, ms => { PKeyValue.writeLoop(ms, new List<PKeyValue>()); PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = 1, val = 8 } }); proto_util.writeUInt(ms, 1200); });
            Assert.Equal(1200u, Singleton<CampMode>.Instance.m_info.time);
        }

        /// <summary>
        /// For each duel, a reply that opens it is followed by one that closes it, each checked
        /// against the flag its window reads.
        /// </summary>
        [Fact]
        public void TheDuelsStatesOpenTheirActivitiesAndCloseThem()
        {
            Assert.NotNull(Singleton<PVPDuelControl>.Instance);
            Assert.NotNull(Singleton<JobDuelControl>.Instance);
            Assert.NotNull(Singleton<BraveDuelControl>.Instance);
            // State 1 with a countdown turns the PVP tips on. State 2 with a zero countdown turns
            // them off.
            Receive(36, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 1800); });
            Assert.True(Singleton<PVPDuelMode>.Instance.ShowTips);
            Receive(36, 2, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<PVPDuelMode>.Instance.ShowTips);

            // The JobDuelState values are cast to byte because the state field is written as a
            // single byte. ranking sets IsStartJD and finalsEnd clears it.
            Receive(102, 1, ms => { proto_util.writeUByte(ms, (byte)JobDuelState.ranking); proto_util.writeUInt(ms, 3600); });
            Assert.True(Singleton<JobDuelMode>.Instance.IsStartJD);
            Receive(102, 1, ms => { proto_util.writeUByte(ms, (byte)JobDuelState.finalsEnd); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<JobDuelMode>.Instance.IsStartJD);

            // Of these eleven fields, the uint 4 that follows the first uint (100) is the value
            // read back as braveDuelInfo.win.
            Receive(111, 2, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 3);
                proto_util.writeUShort(ms, 5);
                proto_util.writeULong(ms, 1000);
                proto_util.writeUInt(ms, 100);
                proto_util.writeUInt(ms, 4);
                proto_util.writeUInt(ms, 120);
                proto_util.writeUInt(ms, 6);
                proto_util.writeUInt(ms, 300);
                proto_util.writeUByte(ms, 2);
                PKeyValue.writeLoop(ms, new List<PKeyValue>());
            });
            Assert.Equal(4u, Singleton<BraveDuelMode>.Instance.braveDuelInfo.win);
        }

        /// <summary>
        /// Follows the finals in order: the bet phase opens, a bracket arrives, two bet replies
        /// follow, then the player's own match.
        /// </summary>
        [Fact]
        public void TheJobDuelsFinalsTakeTheBracketTheBetsAndThePlayersOwnMatch()
        {
            Assert.NotNull(Singleton<JobDuelControl>.Instance);
            JobDuelMode mode = Singleton<JobDuelMode>.Instance;
            Receive(102, 1, ms => { proto_util.writeUByte(ms, (byte)JobDuelState.finalsBet); proto_util.writeUInt(ms, 600); });
            Assert.True(mode.IsShowBet);
            // A bracket for job 3, section 2, with one matchup whose first name is Alice.
            // GetVsTableIndex(3, 2) is the key used to read both VsTable and VsBet.
            Receive(102, 12, ms =>
            {
                proto_util.writeUByte(ms, 3);
                proto_util.writeUByte(ms, 2);
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "Alice"); proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 1);
            });
            Assert.Equal("Alice", mode.VsTable[mode.GetVsTableIndex(3, 2)][0].name);
            // A bet reply with a result code and a bet count. Every other field stays fixed, so
            // the code alone decides whether the bet is recorded.
            System.Action<ushort, ushort> bet = (code, times) => Receive(102, 13, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, 3);
                proto_util.writeUByte(ms, 2);
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, times);
            });
            // Code 1 leaves VsBet without the key. Because this runs first, the entry that code 0
            // then creates shows that only the accepted bet was stored.
            bet(1, 5);
            Assert.False(mode.VsBet.ContainsKey(mode.GetVsTableIndex(3, 2)));
            bet(0, 2);
            Assert.Equal(2, mode.VsBet[mode.GetVsTableIndex(3, 2)][0].betTimes);

            // Message 102/15 carries the player's own match. After it, isOpenMyVs is set and
            // MyVsData holds the opponent's name, Hera.
            Receive(102, 15, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 120);
                proto_util.writeULong(ms, 2002);
                proto_util.writeString(ms, "Hera");
                proto_util.writeUShort(ms, 50);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeULong(ms, 1500);
                proto_util.writeUInt(ms, 2);
            });
            Assert.True(mode.isOpenMyVs);
            Assert.Equal("Hera", mode.MyVsData.name);
        }

        // JobDuelBetView: a matchup chosen, then another class whose bracket leaves its slot empty; the bet goes off
        // rather than out for the new class with the old slot.
        [Fact]
        public void AMatchupLeftOutOfTheNextClasssBracketIsNoLongerBetOn()
        {
            // The design data comes from the data folder relative to the test binary, and the
            // language text from streamingAssetsPath. Both are loaded before the view is built.
            com.game.manager.BaseDataMgr.instance.LoadData(System.IO.Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets/Design/SysData.bytes"));
            LanguageManager.SetUp(System.IO.File.ReadAllText(System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, "Design/zh.assetbundle")));
            // The view tree root is created only once and then reused by later tests.
            if (com.game.module.ViewTree.go == null)
            {
                com.game.module.ViewTree.go = new UnityEngine.GameObject("viewtree");
            }
            com.game.vo.MeVo.instance.job = 1;
            Assert.NotNull(Singleton<JobDuelControl>.Instance);
            // The state is set to the bet phase before the view opens.
            Receive(102, 1, ms => { proto_util.writeUByte(ms, (byte)JobDuelState.finalsBet); proto_util.writeUInt(ms, 600); });
            Receive(102, 18, ms => proto_util.writeUByte(ms, 1));
            // Job j's bracket in section 1: one semi final open to bets, in slot 2j (type 2, index j).
            System.Action<byte> bracket = j => Receive(102, 12, ms =>
            {
                proto_util.writeUByte(ms, j);
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, j); proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "Alice"); proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 1);
            });
            JobDuelBetView view = Singleton<JobDuelBetView>.Instance;
            view.OpenView();
            // The bundle is read in the background; the class and section tabs' Start then ask for the bracket.
            for (int i = 0; i < 200 && !socket.sent.Contains("102_12"); i++)
            {
                // Each frame lets the view's Start methods run, and the sleep gives the background
                // read time to finish. The 200-iteration cap bounds the wait.
                UnityEngine.EngineLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
            UnityEngine.Transform root = view.gameObject.transform;
            // The bracket for job 1 is sent only after the view has asked for it, so slot list/21
            // is filled and can be clicked.
            bracket(1);
            UICamera.Notify(root.Find("list/21").gameObject, "OnClick", null);
            Assert.True(root.Find("btn_bet").GetComponent<Button>().isEnabled);
            // The second class's head; its bracket fills slot 22 only.
            UICamera.Notify(root.Find("job/1").gameObject, "OnClick", null);
            // With job 2's bracket, only slot 22 is filled and slot 21 is left empty, so the bet
            // button turns off.
            bracket(2);
            Assert.False(root.Find("btn_bet").GetComponent<Button>().isEnabled);
            // Closing the view keeps its singleton from staying open in the tests that follow.
            view.CloseView();
        }

        /// <summary>
        /// Checks a resource draw: one reply sets the resource counts, then a draw reply takes one
        /// of each.
        /// </summary>
        [Fact]
        public void TheResourceFightsDrawTakesOneOfEachResourceLeft()
        {
            Assert.NotNull(Singleton<ResourceFightControl>.Instance);
            ResourceFightMode mode = Singleton<ResourceFightMode>.Instance;
            // Writes two resources. The short before each trailing list is its length: 1 followed
            // by one uint for 7101, and 0 with nothing after it for 7102.
            Receive(80, 1, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 7101); proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 10002);
                proto_util.writeUInt(ms, 7102); proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            Assert.True(mode.HasCount());
            Assert.True(mode.HasAllItem());
            // drawType is set the way a resource draw would set it, before the draw reply arrives.
            mode.drawType = ResourceFightMode.DrawType.Resource;
            Receive(80, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                PGoodsSimple.writeLoop(ms, new List<PGoodsSimple> { new PGoodsSimple { id = 100004, count = 1, bind = 1 } });
            });
            // The per-resource bytes written as 1 and 2 come back as 0 and 1. With the first
            // resource now at 0, neither HasCount nor HasAllItem holds.
            Assert.Equal(new byte[] { 0, 1 }, mode.InfoVo.needResource.ConvertAll(r => r.num).ToArray());
            Assert.False(mode.HasCount());
            Assert.False(mode.HasAllItem());
        }

        /// <summary>
        /// The display's root is placed in the slot "model0" before SetVo. The test checks that
        /// SetVo, using trap 7101 from the loaded design data, leaves the root's parent unchanged.
        /// </summary>
        [Fact]
        public void ADisplaysRootHungInItsSlotBeforeItsVoStaysThere()
        {
            com.game.manager.BaseDataMgr.instance.LoadData(System.IO.Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets/Design/SysData.bytes"));
            UnityEngine.GameObject slot = new UnityEngine.GameObject("model0");
            TrapDisplay trap = new TrapDisplay();
            trap.GoBase.transform.parent = slot.transform;
            trap.SetVo(new com.game.vo.TrapVo { TrapId = 7101, Type = 501 });
            Assert.Same(slot.transform, trap.GoBase.transform.parent);
        }
    }
}
