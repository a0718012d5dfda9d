using System.Collections.Generic;
using Assets.Scripts.com.game.module.GuildRift;
using com.game.module.BraveDuel;
using com.game.module.GuildBattle;
using com.game.module.JobDuel;
using com.game.module.Party;
using com.game.module.test;
using Com.Game.Module.Camp;
using Com.Game.Module.Guild;
using Com.Game.Module.PvpDuel;
using PCustomDataType;
using Proto;
using Xunit;

namespace Tests.Social
{
    /// <summary>The guild's activities and the duels from the start: each server message through Main's dispatch to its mode, as their windows read it.</summary>
    public partial class GuildTests
    {
        [Fact]
        public void TheGuildBattleStateChoosesThePreBattleTheFinalOrTheRank()
        {
            Assert.NotNull(Singleton<GuildBattleControl>.Instance);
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

        [Fact]
        public void TheGuildsActivityRepliesReachTheModesTheirWindowsRead()
        {
            Assert.NotNull(Singleton<GuildRiftControl>.Instance);
            Assert.NotNull(Singleton<PartyControl>.Instance);
            Assert.NotNull(Singleton<GuildTreasureControl>.Instance);
            Assert.NotNull(Singleton<CampControl>.Instance);
            Receive(103, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 340); proto_util.writeUInt(ms, 600); });
            Assert.Equal(600u, Singleton<GuildRiftMode>.Instance.RiftInfo.guildScore);

            Receive(94, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 300); });
            Assert.True(Singleton<PartyMode>.Instance.IsStart);
            Receive(94, 1, ms => { proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<PartyMode>.Instance.IsStart);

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

            Receive(115, 21, ms => { PKeyValue.writeLoop(ms, new List<PKeyValue>()); PKeyValue.writeLoop(ms, new List<PKeyValue> { new PKeyValue { key = 1, val = 8 } }); proto_util.writeUInt(ms, 1200); });
            Assert.Equal(1200u, Singleton<CampMode>.Instance.m_info.time);
        }

        [Fact]
        public void TheDuelsStatesOpenTheirActivitiesAndCloseThem()
        {
            Assert.NotNull(Singleton<PVPDuelControl>.Instance);
            Assert.NotNull(Singleton<JobDuelControl>.Instance);
            Assert.NotNull(Singleton<BraveDuelControl>.Instance);
            Receive(36, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 1800); });
            Assert.True(Singleton<PVPDuelMode>.Instance.ShowTips);
            Receive(36, 2, ms => { proto_util.writeUByte(ms, 2); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<PVPDuelMode>.Instance.ShowTips);

            Receive(102, 1, ms => { proto_util.writeUByte(ms, (byte)JobDuelState.ranking); proto_util.writeUInt(ms, 3600); });
            Assert.True(Singleton<JobDuelMode>.Instance.IsStartJD);
            Receive(102, 1, ms => { proto_util.writeUByte(ms, (byte)JobDuelState.finalsEnd); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<JobDuelMode>.Instance.IsStartJD);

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
    }
}
