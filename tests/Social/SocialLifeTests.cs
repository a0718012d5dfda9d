/*
 * Covers the social modules that sit beside mail and chat: seekers' hall, wedding rooms, couples'
 * tasks, breakup, muse, flowers, zone and contracts. Each test writes a server body with
 * proto_util in the exact field order the handler reads, then passes it to Receive, which
 * dispatches it through Main. It then checks the singleton mode that the controller filled.
 * Requests the code sends land in the per-test SentSocket as "module_command" strings. The modes
 * are singletons shared across tests, so some tests seed or reset their state first.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.module.Baby;
using com.game.module.Community;
using com.game.module.Contract;
using com.game.module.marry;
using com.game.module.MarrySeek;
using com.game.module.muse;
using com.game.module.test;
using com.game.vo;
using com.net;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// Marriage life, muse, flowers received and the zone's settings: each server message goes
    /// through Main's dispatch to the job's controller and mode.
    /// </summary>
    public partial class SocialTests
    {
        /// <summary>
        /// Writes one seeker row; only id, name, heartbeat and hot vary. The reader takes the
        /// fields in this order, so a missing or extra field shifts every field after it.
        /// </summary>
        static void Seeker(MemoryStream ms, ulong id, string name, byte heartbeat, uint hot)
        {
            proto_util.writeULong(ms, id);
            proto_util.writeString(ms, name);
            proto_util.writeUByte(ms, 2);
            proto_util.writeString(ms, "");
            proto_util.writeString(ms, "hello");
            proto_util.writeUByte(ms, heartbeat);
            proto_util.writeUInt(ms, hot);
            proto_util.writeUInt(ms, 100);
        }

        [Fact]
        public void TheSeekersHallKeepsThePostedNoticeAndAHeartbeatCountsOnlyWhenAccepted()
        {
            Assert.NotNull(Singleton<MarrySeekControl>.Instance);
            // xUnit builds a new SocialTests, and so a new SentSocket, for each test, so sent
            // holds only this test's request.
            Singleton<MarrySeekControl>.Instance.GetInfo();
            Assert.Equal(new[] { "123_1" }, socket.sent);
            Receive(123, 1, ms =>
            {
                // A flag byte, then a row count of 2 followed by the two rows.
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 2);
                Seeker(ms, 3101, "Fiona", 0, 15);
                Seeker(ms, 3102, "Gina", 1, 9);
            });
            MarrySeekMode mode = Singleton<MarrySeekMode>.Instance;
            Assert.True(mode.TransMitting);
            Assert.Equal(new[] { "Fiona", "Gina" }, mode.SeekingInfo.ConvertAll(s => s.name));

            // Heartbeat answer for seeker 3101 (Fiona, the first row) with the given result code.
            System.Action<ushort> heartbeat = code => Receive(123, 4, ms => { proto_util.writeULong(ms, 3101); proto_util.writeUShort(ms, code); });
            // Code 1 leaves isHeartbeat at 0: a refused heartbeat changes nothing.
            heartbeat(1);
            Assert.Equal(0, mode.SeekingInfo[0].isHeartbeat);
            // Code 0 marks the heartbeat and raises Fiona's hot from 15 to 16.
            heartbeat(0);
            Assert.Equal(1, mode.SeekingInfo[0].isHeartbeat);
            Assert.Equal(16u, mode.SeekingInfo[0].hot);
        }

        [Fact]
        public void WeddingRoomsComeInRoomOrderAndTheBookedRoomIsThePlayers()
        {
            Assert.NotNull(Singleton<MarryControl>.Instance);
            Receive(61, 6, ms =>
            {
                // Two rooms sent out of order: room 3 first, then room 1.
                proto_util.writeShort(ms, 2);
                proto_util.writeUShort(ms, 3); proto_util.writeUShort(ms, 2100); proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 1900); proto_util.writeUByte(ms, 1);
            });
            MarryMode mode = Singleton<MarryMode>.Instance;
            // The mode sorts by roomId, so the list comes out 1, 3.
            Assert.Equal(new ushort[] { 1, 3 }, mode.MarryRoomList.ConvertAll(r => r.roomId).ToArray());
            // Message 61_8 books room 3 for the player. MyRoomId becomes 3, IsOrder becomes true
            // and IsOver stays false.
            Receive(61, 8, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 3600); proto_util.writeUByte(ms, 1); });
            Assert.Equal(3, mode.MyRoomId);
            Assert.True(mode.IsOrder);
            Assert.False(mode.IsOver);
        }

        [Fact]
        public void TheCouplesTasksAreReplacedByAListAndMendedByAnUpdate()
        {
            Assert.NotNull(Singleton<LoveMissionControl>.Instance);
            // The tasks' tips count the rows of SysLoveTaskVo in the data folder's table file.
            com.game.manager.BaseDataMgr.instance.LoadData(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets/Design/SysData.bytes"));
            // Writes an update flag, then a list of one task with the given id and one finished
            // role.
            System.Action<bool, byte, ulong> tasks = (update, id, done) => Receive(77, 11, ms =>
            {
                proto_util.writeBool(ms, update);
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, id);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, done);
            });
            LoveMissionMode mode = Singleton<LoveMissionMode>.Instance;
            // A plain list (update false) sets the tasks to [1 with 3001]. The update for task 2
            // adds it, and the update for task 1 brings 1001. The expected order [2, 1], with task
            // 1 finishing only 1001, shows that the update replaced the old task 1 rather than
            // merging into it.
            tasks(false, 1, 3001);
            tasks(true, 2, 1001);
            tasks(true, 1, 1001);
            Assert.Equal(new byte[] { 2, 1 }, mode.LoveTasks.ConvertAll(t => t.id).ToArray());
            Assert.Equal(new ulong[] { 1001 }, mode.LoveTasks[1].fininshRoles.ToArray());
        }

        [Fact]
        public void AnAgreedBreakupLeavesThePlayerSingle()
        {
            Assert.NotNull(Singleton<LoveControl>.Instance);
            // The player is made married to 3001 first, so the breakup has a partner to clear.
            MeVo.instance.loveState = LoveState.Married;
            MeVo.instance.loveId = 3001;
            PCustomDataType.PMapRole alice = new PCustomDataType.PMapRole { id = 3001, name = "Alice" };
            Receive(77, 5, ms =>
            {
                // A type byte 2 and two true flags, followed by the partner's role.
                proto_util.writeUByte(ms, 2);
                proto_util.writeBool(ms, true);
                proto_util.writeBool(ms, true);
                alice.write(ms);
            });
            Assert.True(MeVo.instance.IsSingleDog);
            Assert.Equal(0ul, MeVo.instance.loveId);
        }

        [Fact]
        public void AMusesPageFillsTheModeWithHerKnights()
        {
            Assert.NotNull(Singleton<MuseControl>.Instance);
            Receive(117, 2, ms =>
            {
                // The muse's fields come first: id 5001, name "Diana", two bytes around an empty
                // string, then three UInts. A knight count of 1 and Kay's row follow.
                proto_util.writeULong(ms, 5001);
                proto_util.writeString(ms, "Diana");
                proto_util.writeUByte(ms, 2);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 150);
                proto_util.writeUInt(ms, 900);
                proto_util.writeUInt(ms, 120);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 5101);
                proto_util.writeString(ms, "Kay");
                proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "");
                proto_util.writeUShort(ms, 40);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 30);
                proto_util.writeUInt(ms, 300);
            });
            MuseMode mode = Singleton<MuseMode>.Instance;
            Assert.Equal("Diana", mode.museName);
            Assert.Equal(2, mode.hotLvl);
            // hotSum is expected to be the middle of the three UInts, 900.
            Assert.Equal(900u, mode.hotSum);
            Assert.Equal("Kay", Assert.Single(mode.knightList).name);
        }

        [Fact]
        public void UnreadFlowersShowTheTipAndAFailedReadKeepsTheLastSender()
        {
            Assert.NotNull(Singleton<FlowerControl>.Instance);
            FlowerMode mode = Singleton<FlowerMode>.Instance;
            // Counts 1 and 0: the flower tip turns on and the egg tip stays off.
            Receive(52, 5, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 0); });
            Assert.True(mode.ShowMainViewTips);
            Assert.False(mode.ShowMainViewEggTips);
            // Writes the result code first, then the flower record, whose last field is the
            // sender's name.
            System.Action<ushort, string> read = (code, name) => Receive(52, 6, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUInt(ms, 1700000000);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 3);
                proto_util.writeULong(ms, 3002);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 28);
                proto_util.writeString(ms, name);
            });
            read(0, "Bob");
            Assert.Equal("Bob", mode.ReceiveFlowerMsg.sender.name);
            // A non-zero code leaves the last good sender, Bob, in place.
            read(5, "Other");
            Assert.Equal("Bob", mode.ReceiveFlowerMsg.sender.name);
        }

        [Fact]
        public void TheZonesSignatureChangesOnlyWhenTheServerTakesIt()
        {
            Assert.NotNull(Singleton<CommunityControl>.Instance);
            CommunityMode mode = Singleton<CommunityMode>.Instance;
            // Info is seeded directly, so no 76_1 message is needed before the note changes.
            mode.Info = new ZoneInfoMsg_76_1 { note = "Looking for a party" };
            System.Action<ushort, string> note = (code, text) => Receive(76, 4, ms => { proto_util.writeUShort(ms, code); proto_util.writeString(ms, text); });
            // Code 3 is a refusal: the note stays as seeded.
            note(3, "Refused");
            Assert.Equal("Looking for a party", mode.Info.note);
            note(0, "Out hunting dragons");
            Assert.Equal("Out hunting dragons", mode.Info.note);
            // Message 76_14 sets only the city.
            Receive(76, 14, ms => proto_util.writeUInt(ms, 111102));
            Assert.Equal(111102u, mode.Info.city);
        }

        [Fact]
        public void ThePersonalZonesAnswersReachLoveModeBesideTheCommunitys()
        {
            Assert.NotNull(Singleton<LoveControl>.Instance);
            Assert.NotNull(Singleton<CommunityControl>.Instance);
            ZoneInfoMsg_76_1 info = null;
            // Collects the ZoneInfoMsg_76_1 that LoveMode publishes with UPDATE_INFO.
            com.game.module.test.DataUpateHandlerWithParam onInfo = (sender, code, param) => { if (code == LoveMode.UPDATE_INFO) info = param as ZoneInfoMsg_76_1; };
            Singleton<LoveMode>.Instance.dataUpdatedWithParam += onInfo;
            // Same 76_1 layout as the own-zone test in SocialTests.cs, here for player 6101, with
            // the note "Hello".
            Receive(76, 1, ms =>
            {
                proto_util.writeULong(ms, 6101);
                proto_util.writeString(ms, "Hera");
                proto_util.writeUShort(ms, 40);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 2);
                proto_util.writeString(ms, "Dawn");
                proto_util.writeUInt(ms, 7);
                proto_util.writeUInt(ms, 3);
                proto_util.writeString(ms, "Hello");
                proto_util.writeUInt(ms, 5);
                proto_util.writeUByte(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeULong(ms, 0);
                proto_util.writeString(ms, "");
            });
            // Unsubscribed at once, because LoveMode is a singleton and a later test would still
            // call this handler.
            Singleton<LoveMode>.Instance.dataUpdatedWithParam -= onInfo;
            Assert.Equal("Hello", info.note);

            // A zone log of one entry: a type byte, a time, then the visitor's id and name.
            Receive(76, 12, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 1700000000);
                proto_util.writeULong(ms, 6101);
                proto_util.writeString(ms, "Hera");
            });
            Assert.Equal("Hera", Singleton<LoveMode>.Instance.listZoneLog[0].name);
        }

        [Fact]
        public void TheContractsFillTheModeAndARefusedSignLeavesThem()
        {
            Assert.NotNull(Singleton<ContractControl>.Instance);
            // Writes the result code, then one contract entry whose bytes are 2 and 1 followed by
            // its n.
            System.Action<MemoryStream, ushort, byte> doReply = (ms, code, n) =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, n);
            };
            // A list of one contract whose entry the asserts read as dic[ContractType.TYPE_ATK][1]
            // with n 2.
            Receive(86, 1, ms =>
            {
                proto_util.writeUShort(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
            });
            var attack = ContractMode.Instance.dic[ContractType.TYPE_ATK];
            Assert.Equal(2, attack[1].n);
            // Code 1 is refused: n stays 2 although the reply carries 3.
            Receive(86, 2, ms => doReply(ms, 1, 3));
            Assert.Equal(2, ContractMode.Instance.dic[ContractType.TYPE_ATK][1].n);
            // Code 0 is taken: n becomes 3.
            Receive(86, 2, ms => doReply(ms, 0, 3));
            Assert.Equal(3, ContractMode.Instance.dic[ContractType.TYPE_ATK][1].n);
        }
    }
}
