/*
 * Checks the friend, chat, arena and cross-team duel modules. Each test feeds raw server frames
 * through Main's dispatch and asserts on the module's mode, and it checks the requests that
 * control calls send. Here the socket is an instance field that the constructor installs. xUnit
 * builds a new class instance for each test, so every test starts with an empty send list and can
 * compare it whole. The singleton modes outlive each test, so tests pick entries by sender id or
 * reset fields rather than assume the modes start empty.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.CrossTeamDuel;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Arena;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Tests.Social
{
    /// <summary>
    /// Friends, chat, arena and the team duel: each server message goes through Main's dispatch to
    /// the job's own controller and mode; requests go to a socket that keeps what was sent.
    /// </summary>
    [Collection("Main")]
    public class ChatFriendArenaTests
    {
        /// <summary>
        /// An ISocket that connects nowhere and always reports itself connected; send is the only
        /// member that keeps anything.
        /// </summary>
        class SentSocket : ISocket
        {
            public readonly List<string> sent = new List<string>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
            /// <summary>
            /// Keeps only the module and command bytes. A frame starting 7, 6 is recorded as "7_6".
            /// </summary>
            public void send(MemoryStream msdata) { byte[] b = msdata.ToArray(); sent.Add(b[0] + "_" + b[1]); }
            public void setTryableNum(int num) { }
            public int getTryableNum() { return 0; }
            public void statusListener(NetStatusCallback listener) { }
            public void msgListenner(NetMsgCallback callback) { }
            public bool connected() { return true; }
            public void close() { }
            public void Update() { }
            public float GetLastReceiveDataTime() { return 0f; }
            public void ResetLastReceiveDataTime() { }
        }

        /// <summary>
        /// One socket per test instance, so the sends never mix between tests.
        /// </summary>
        readonly SentSocket socket = new SentSocket();

        /// <summary>
        /// Runs before every test: it points the engine at the data folder, makes Main if no
        /// earlier test did, and installs this test's socket.
        /// </summary>
        public ChatFriendArenaTests()
        {
            // The views of the data folder (an earlier test may have pointed the engine elsewhere).
            Application.streamingAssetsPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../data/StreamingAssets"));
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = socket;
        }

        /// <summary>
        /// Frames the body as the socket hands it on (module byte, command byte, then the body) and
        /// copies it into a NetData of exactly that length for Main's dispatch.
        /// </summary>
        static void Receive(byte module, byte command, System.Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(module);
            ms.WriteByte(command);
            body(ms);
            NetData data = new NetData((int)ms.Length);
            ms.ToArray().CopyTo(data.GetBuffer(), 0);
            AppNet.main.Dispatch(data);
        }

        /// <summary>
        /// Builds one relation entry whose name comes from its id, so id 11 gives "f11".
        /// </summary>
        static PRelationInfo Friend(ulong id, byte online, uint intimate)
        {
            return new PRelationInfo { roleId = id, name = "f" + id, isOnline = online, intimate = intimate };
        }

        [Fact]
        public void TheFriendListArrivesOnceAndARefusedDeleteKeepsTheFriend()
        {
            Assert.NotNull(Singleton<FriendControl>.Instance);
            FriendMode mode = Singleton<FriendMode>.Instance;
            List<int> codes = new List<int>();
            // Collects every update code the mode raises while this test runs.
            mode.dataUpdated += (sender, code) => codes.Add(code);

            // 7_1 carries two lists: two friends (11 online with intimacy 5, 12 offline with 9),
            // then an empty second list.
            Receive(7, 1, ms =>
            {
                PRelationInfo.writeLoop(ms, new List<PRelationInfo> { Friend(11, 1, 5), Friend(12, 0, 9) });
                PRelationInfo.writeLoop(ms, new List<PRelationInfo>());
            });
            Assert.Equal(2, mode.friendsList.Count);
            Assert.True(mode.IsFriendListInit);
            Assert.Contains(11, codes);

            // Asking to delete only sends "7_6"; the friend list is left to the reply.
            Singleton<FriendControl>.Instance.SendDeleteFriendInfo(12);
            Assert.Equal(new[] { "7_6" }, socket.sent);
            // Code 3 refuses the delete, so friend 12 must still be found. The reply with code 0
            // then removes it.
            Receive(7, 6, ms => { proto_util.writeUShort(ms, 3); proto_util.writeULong(ms, 12); });
            Assert.NotNull(mode.findFriend(12));
            Receive(7, 6, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 12); });
            Assert.Null(mode.findFriend(12));
        }

        [Fact]
        public void APrivateMessageIsUnreadUntilItsConversationIsOpen()
        {
            Assert.NotNull(Singleton<ChatControl>.Instance);
            PrivateChatMode mode = Singleton<PrivateChatMode>.Instance;
            // No conversation is open, so the incoming message is expected to count as unread.
            mode.PrivChatOpenViewRoleId = 0;
            // Code 0, sender 77 named "sender", the text "hello", and then empty or zero values
            // for every remaining field.
            Receive(10, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 77);
                proto_util.writeString(ms, "sender");
                proto_util.writeString(ms, "hello");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 0);
            });
            Assert.Equal(77ul, mode.PrivChatEventRoleId);
            Assert.True(mode.checkMsgUnRead(77));
            // Marking the conversation found for 77 as read clears its unread state.
            mode.markMsgRead(mode.findPrivChat(77));
            Assert.False(mode.checkMsgUnRead(77));
        }

        [Fact]
        public void ADiceRollJoinsItsChannelAndShowingEquipmentAsksTheServer()
        {
            Assert.NotNull(Singleton<ChatControl>.Instance);
            // 10_21 with code 0 in the world channel from roller 5. The byte 6 written after the
            // zero flags is the roll the test expects to see.
            Receive(10, 21, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, (byte)ChatType.World);
                proto_util.writeULong(ms, 5);
                proto_util.writeString(ms, "roller");
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 30);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 6);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 0);
            });
            // FindLast by sender picks this roll even if the shared world list still holds lines
            // from earlier tests.
            ChatVo last = Singleton<ChatMode>.Instance.recMsgDic[ChatType.World].FindLast(v => v.senderId == 5);
            Assert.Equal(6, last.roll);

            // Showing equipment 9 in the guild channel only sends a request. As the test's only
            // send, the list must equal "10_50" exactly.
            Singleton<ChatControl>.Instance.ReqShowEquip(9, ChatType.Guild);
            Assert.Equal(new[] { "10_50" }, socket.sent);
        }

        /// <summary>
        /// Writes one 10_3 public line from the speaker "speaker" at level 30; only the code,
        /// channel, sender and text vary.
        /// </summary>
        static void PublicLine(ushort code, ChatType channel, ulong roleId, string text)
        {
            Receive(10, 3, ms =>
            {
                proto_util.writeUShort(ms, code);
                proto_util.writeUByte(ms, (byte)channel);
                proto_util.writeULong(ms, roleId);
                proto_util.writeString(ms, "speaker");
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 30);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeString(ms, text);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
            });
        }

        [Fact]
        public void APublicLineJoinsItsChannelUnlessItCarriesAnErrorCode()
        {
            Assert.NotNull(Singleton<ChatControl>.Instance);
            ChatMode mode = Singleton<ChatMode>.Instance;
            // The line with code 1 must stay out of the guild channel, so sender 7 has only the
            // first text there.
            PublicLine(0, ChatType.Guild, 7, "guild meets at nine");
            PublicLine(1, ChatType.Guild, 7, "refused");
            List<ChatVo> guild = mode.recMsgDic[ChatType.Guild].FindAll(v => v.senderId == 7);
            Assert.Equal(new[] { "guild meets at nine" }, guild.ConvertAll(v => v.content));
            Assert.Equal("speaker", guild[0].senderName);
            Assert.Equal(30, guild[0].senderLvl);
        }

        [Fact]
        public void AMastersBroadcastGoesToTheHornUnlessItIsEmpty()
        {
            Assert.NotNull(Singleton<ChatControl>.Instance);
            ChatMode mode = Singleton<ChatMode>.Instance;
            List<object> horn = new List<object>();
            // Only updates with the horn code are kept; other codes raised through the same event
            // are ignored.
            DataUpateHandlerWithParam heard = (sender, code, param) => { if (code == mode.UPDATE_MAIN_CHAT_LABA) horn.Add(param); };
            mode.dataUpdatedWithParam += heard;
            // A broadcast with an empty first string must not reach the horn. The second frame's
            // text must, as the update's param.
            Receive(10, 6, ms => { proto_util.writeString(ms, ""); proto_util.writeString(ms, ""); });
            Receive(10, 6, ms => { proto_util.writeString(ms, "Double experience tonight"); proto_util.writeString(ms, ""); });
            // Removed so that later tests' broadcasts on the shared mode don't run this handler.
            mode.dataUpdatedWithParam -= heard;
            Assert.Equal(new object[] { "Double experience tonight" }, horn);
        }

        [Fact]
        public void AWonChallengeAboveTheBestRankIsANewRank()
        {
            Assert.NotNull(Singleton<ArenaControl>.Instance);
            ArenaMode mode = Singleton<ArenaMode>.Instance;
            // Asking for arena info sends two requests in this order: 19_9, whose reply sets the
            // best rank, then 19_2 for the nearby list.
            mode.ApplyArenaInfo();
            Assert.Equal(new[] { "19_9", "19_2" }, socket.sent);
            Receive(19, 9, ms => proto_util.writeUShort(ms, 50));
            Assert.Equal(50u, mode.myArenaVo.bestRank);
            // The rivals are expected in the order they arrive, 49 then 48, with their names kept.
            Receive(19, 2, ms => PHeroes.writeLoop(ms, new List<PHeroes> { new PHeroes { pos = 49, name = "Rival", fightpoint = 900 }, new PHeroes { pos = 48, roleId = 7 } }));
            Assert.Equal(new ushort[] { 49, 48 }, mode.nearList.ConvertAll(r => r.pos));
            Assert.Equal("Rival", mode.nearList[0].name);
            // Challenging the rival at place 48 adds "19_10" as the third send.
            Singleton<ArenaControl>.Instance.ReqChallenge(mode.nearList[1].pos);
            Assert.Equal("19_10", socket.sent[2]);

            // A successful challenge that reaches rank 40, above the best rank of 50, must flag a
            // new rank.
            Receive(19, 5, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 40);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, (byte)ChallengeResult.Success);
                proto_util.writeUInt(ms, 10);
                proto_util.writeUInt(ms, 20);
            });
            Assert.True(mode.IsGetNewRank);
            Assert.Equal(40u, mode.myArenaVo.rank);
            // Storing 40 as the best rank is expected to clear the new-rank flag.
            mode.UpdateMyBestRank(mode.myArenaVo.rank);
            Assert.Equal(40u, mode.myArenaVo.bestRank);
            Assert.False(mode.IsGetNewRank);
        }

        [Fact]
        public void TheTeamDuelAsksForItsInfoAndFollowsTheEventState()
        {
            Assert.NotNull(Singleton<CrossTeamDuelControl>.Instance);
            CrossTeamDuelMode mode = Singleton<CrossTeamDuelMode>.Instance;
            // 93_3 with state 1 and 600 seconds starts the event; the later one with state 0 ends
            // it.
            Receive(93, 3, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 600); });
            Assert.True(mode.IsStart);
            // 93_1 carries 3 and then 10; the 10 is expected as maxTenTimes.
            Receive(93, 1, ms => { proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 10); });
            Assert.Equal(10, mode.duelInfo.maxTenTimes);
            Receive(93, 3, ms => { proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); });
            Assert.False(mode.IsStart);
        }
    }
}
