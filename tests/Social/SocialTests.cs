/*
 * Holds the SocialTests harness and the mail, proposal, flower, muse-invite, love-request, baby,
 * zone and duel tests. For each test the constructor points streaming assets at the repository's
 * data folder, creates Main once, and installs this test's SentSocket as AppNet.gameNet. Receive
 * puts the two header bytes in front of a body and dispatches it through Main as if it had arrived
 * from the server. Tests then check the singleton mode or socket.sent. The Main collection keeps
 * these tests from running in parallel with others that use the same singletons.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.module.Mail;
using com.game.module.Baby;
using com.game.module.Community;
using com.game.module.marry;
using com.game.module.muse;
using com.game.module.PVPPK;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// Chat, mail, friends, guild and PvP: each server message goes through Main's dispatch to the
    /// job's own controller and mode; requests go to a socket that keeps what was sent.
    /// </summary>
    [Collection("Main")]
    public partial class SocialTests
    {
        /// <summary>The game socket of the tests: keeps each request's module and command.</summary>
        class SentSocket : ISocket
        {
            /// <summary>
            /// One entry per send, made from the outbound stream's first two bytes; a mail notice
            /// request, for example, gives "12_9".
            /// </summary>
            public readonly List<string> sent = new List<string>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
            public void send(MemoryStream msdata) { byte[] b = msdata.ToArray(); sent.Add(b[0] + "_" + b[1]); }
            public void setTryableNum(int num) { }
            public int getTryableNum() { return 0; }
            public void statusListener(NetStatusCallback listener) { }
            public void msgListenner(NetMsgCallback callback) { }
            /// <summary>
            /// Always reports a live connection; the members around it do nothing and return zeros.
            /// </summary>
            public bool connected() { return true; }
            public void close() { }
            public void Update() { }
            public float GetLastReceiveDataTime() { return 0f; }
            public void ResetLastReceiveDataTime() { }
        }

        /// <summary>
        /// Created anew for each test, since xUnit constructs the class once per test; the
        /// constructor then hands it to AppNet.
        /// </summary>
        readonly SentSocket socket = new SentSocket();

        public SocialTests()
        {
            // The views of the data folder (an earlier test may have pointed the engine elsewhere).
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            // Main is created only once and reused; later constructors only swap in their own
            // socket.
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = socket;
        }

        /// <summary>A server message M_S as the socket hands it on: [M][S] then the body.</summary>
        static void Receive(byte module, byte command, System.Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            // The buffer is sized to the whole message, header included, and the dispatch reads it
            // from byte 0.
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        [Fact]
        public void MailNoticesReachTheModeAndTheFirstEntryAsksForThem()
        {
            Assert.NotNull(Singleton<MailControl>.Instance);
            MailMode mode = Singleton<MailMode>.Instance;
            mode.GetGongGaoInfo();
            Assert.Equal(new[] { "12_9" }, socket.sent);

            Receive(12, 9, ms =>
            {
                // Two notices, each with an id, a title and an empty string.
                proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 7);
                proto_util.writeString(ms, "maintenance");
                proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 8);
                proto_util.writeString(ms, "new server");
                proto_util.writeString(ms, "");
            });
            Assert.Equal(new[] { "maintenance", "new server" }, mode.NoticeList.ConvertAll(n => n.title));
            // The first arrival of notices sets IsOpenFirstGongGao.
            Assert.True(mode.IsOpenFirstGongGao);
        }

        [Fact]
        public void TheMailBoxSortsMailsFromFlowersBySort()
        {
            Assert.NotNull(Singleton<MailControl>.Instance);
            Receive(12, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 3);
                proto_util.writeShort(ms, 3);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 3);
                // Expected: a total of 3, two entries in ListMail and one in ListGuild.
                proto_util.writeUByte(ms, 1);
            });
            MailBoxListVo box = Singleton<MailMode>.Instance.MailBox;
            Assert.Equal(3u, box.TotalCount);
            Assert.Equal(2, box.ListMail.Count);
            Assert.Single(box.ListGuild);
            // Clear(1) empties ListMail but leaves one mail in MailList, so the two lists are kept
            // apart.
            box.Clear(1);
            Assert.Empty(box.ListMail);
            Assert.Single(box.MailList);
        }
    

        [Fact]
        public void AProposalShowsItsTipUntilItsReplyViewOpensAndTheAnswerGoesToTheServer()
        {
            Assert.NotNull(Singleton<MarryControl>.Instance);
            MarryMode mode = Singleton<MarryMode>.Instance;
            // A proposal from 4001, "Carol", turns on the request tip.
            Receive(61, 4, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeULong(ms, 4001);
                proto_util.writeString(ms, "Carol");
            });
            Assert.True(mode.IsShowRequestTips);
            // Opening the reply view turns the tip off.
            mode.ShowReplyRequestView();
            Assert.False(mode.IsShowRequestTips);

            // Answering sends one request, 61_3.
            Singleton<MarryControl>.Instance.AnwserRequest(1, 4001, true);
            Assert.Equal(new[] { "61_3" }, socket.sent);
        }

        [Fact]
        public void AFriendsFlowersReachTheModeButNoneGoToOneselfAndAnErrorKeepsTheLastTarget()
        {
            Assert.NotNull(Singleton<FlowerControl>.Instance);
            // Opening the flower view for one's own id returns false and sends nothing.
            Assert.False(Singleton<FlowerView>.Instance.OpenView(MeVo.instance.Id));
            Assert.Empty(socket.sent);
            // Any other id opens the view and asks the server with 52_4.
            Assert.True(Singleton<FlowerView>.Instance.OpenView(3001));
            Assert.Equal(new[] { "52_4" }, socket.sent);

            // Writes the result code, then target 3001's record, whose name and charm (340) the
            // asserts read.
            System.Action<ushort, string> flowers = (code, name) => Receive(52, 4, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeULong(ms, 3001);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 35);
                proto_util.writeString(ms, name);
                proto_util.writeUInt(ms, 12);
                proto_util.writeUInt(ms, 340);
            });
            flowers(0, "Alice");
            FlowerMode mode = Singleton<FlowerMode>.Instance;
            Assert.Equal("Alice", mode.TargetFlowerInfo.name);
            Assert.Equal(340u, mode.TargetFlowerInfo.charm);
            // A non-zero code keeps the last good target, Alice.
            flowers(5, "Other");
            Assert.Equal("Alice", mode.TargetFlowerInfo.name);
        }

        [Fact]
        public void AMusesInvitationShowsItsTipAndTheReplyNamesHer()
        {
            Assert.NotNull(Singleton<MuseControl>.Instance);
            MuseMode mode = Singleton<MuseMode>.Instance;
            // Reset because the singleton mode may still carry a tip from an earlier test.
            mode.havTips = false;
            Receive(117, 10, ms => { proto_util.writeULong(ms, 5001); proto_util.writeString(ms, "Diana"); });
            Assert.True(mode.havTips);
            Assert.Equal("Diana", mode.inviteMuseName);
            // Replies with the inviteMuseID stored from the invitation (5001), which sends 117_11.
            mode.InviteKnightReply(mode.inviteMuseID);
            Assert.Equal(new[] { "117_11" }, socket.sent);
        }

        [Fact]
        public void EachLoveRequestWaitsInTurnForItsAnswer()
        {
            Assert.NotNull(Singleton<LoveControl>.Instance);
            LoveMode mode = Singleton<LoveMode>.Instance;
            // Pushes a love request of the given type from 6001, "Erin".
            System.Action<byte> push = type => Receive(77, 4, ms =>
            {
                proto_util.writeUByte(ms, type);
                proto_util.writeULong(ms, 6001);
                proto_util.writeString(ms, "Erin");
            });
            // Two requests queue up. The first ShowLoveReq handles one and the icon stays, because
            // the second is still waiting; the second call clears the icon.
            push(1);
            push(1);
            mode.ShowLoveReq();
            Assert.True(mode.IsShowIcon);
            mode.ShowLoveReq();
            Assert.False(mode.IsShowIcon);

            // Answering sends one request, 77_3.
            Singleton<LoveControl>.Instance.AnwserRequestLove(6001, true);
            Assert.Equal(new[] { "77_3" }, socket.sent);
        }

        [Fact]
        public void ABabysLevelRewardCountsOnceAndARefusedOneNotAtAll()
        {
            Assert.NotNull(Singleton<BabyControl>.Instance);
            Receive(77, 6, ms =>
            {
                proto_util.writeUByte(ms, 3);
                proto_util.writeUInt(ms, 40);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 5);
                // A zero count ends the body with an empty list of rewarded levels.
                proto_util.writeShort(ms, 0);
            });
            BabyMode mode = Singleton<BabyMode>.Instance;
            Assert.Equal(3, mode.BabyInfo.level);
            System.Action<ushort, byte> reward = (code, level) => Receive(77, 9, ms => { proto_util.writeUShort(ms, code); proto_util.writeUByte(ms, level); });
            // Level 2 rewarded twice is recorded once, and level 3 with the error code 7 is not
            // recorded at all.
            reward(0, 2);
            reward(0, 2);
            reward(7, 3);
            Assert.Equal(new byte[] { 2 }, mode.BabyInfo.awardLevels);
        }

        [Fact]
        public void TheOwnZoneIsAskedOnceThenKeptWhileAnothersIsAskedEachTime()
        {
            Assert.NotNull(Singleton<CommunityControl>.Instance);
            CommunityMode mode = Singleton<CommunityMode>.Instance;
            // Cleared so that the first request for the own zone goes out.
            mode.MyInfo = null;
            ulong me = MeVo.instance.Id;
            Singleton<CommunityControl>.Instance.GetInfo(me);
            Assert.Equal(new[] { "76_1" }, socket.sent);
            // The 76_1 answer for the player's own id fills MyInfo.
            Receive(76, 1, ms =>
            {
                proto_util.writeULong(ms, me);
                proto_util.writeString(ms, "Tester");
                proto_util.writeUShort(ms, 12);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "Moonlight");
                proto_util.writeUInt(ms, 8);
                proto_util.writeUInt(ms, 3);
                proto_util.writeString(ms, "Looking for a party");
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeULong(ms, 0);
                proto_util.writeString(ms, "");
            });
            Assert.Equal("Looking for a party", mode.MyInfo.note);
            // The second own request is served from MyInfo and sends nothing. Another player's id
            // sends again, so sent ends with two entries.
            Singleton<CommunityControl>.Instance.GetInfo(me);
            Singleton<CommunityControl>.Instance.GetInfo(me + 1);
            Assert.Equal(new[] { "76_1", "76_1" }, socket.sent);
        }

        /// <summary>
        /// One room member row; only id and name vary.
        /// </summary>
        static void Player(MemoryStream ms, ulong id, string name)
        {
            proto_util.writeULong(ms, id);
            proto_util.writeString(ms, name);
            proto_util.writeUShort(ms, 60);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeULong(ms, 12000);
            proto_util.writeUInt(ms, 3);
        }

        [Fact]
        public void ADuelRoomFillsFromItsInfoAndEmptiesWhenKickedOut()
        {
            // Joining room 5 sends 82_4.
            Singleton<PVPPKControl>.Instance.ReqJoinRoom(5);
            Assert.Equal(new[] { "82_4" }, socket.sent);

            Receive(82, 2, ms =>
            {
                proto_util.writeUInt(ms, 5);
                // Two members; the asserts expect the first, 101, as the owner.
                proto_util.writeShort(ms, 2);
                Player(ms, 101, "owner");
                Player(ms, 202, "guest");
            });
            PVPPKMode mode = Singleton<PVPPKMode>.Instance;
            Assert.Equal(5u, mode.roomID);
            Assert.Equal(101ul, mode.RoomOwnerID);
            Assert.Equal(2, mode.myRoomInfo.Count);
            Assert.True(mode.ShowTips);

            // Message 82_6 with 1 leaves the room as it was.
            Receive(82, 6, ms => proto_util.writeUShort(ms, 1));
            Assert.Equal(5u, mode.roomID);

            // An empty 82_8 body clears the room id, the member list and the tip.
            Receive(82, 8, ms => { });
            Assert.Equal(0u, mode.roomID);
            Assert.Empty(mode.myRoomInfo);
            Assert.False(mode.ShowTips);
        }
    }
}
