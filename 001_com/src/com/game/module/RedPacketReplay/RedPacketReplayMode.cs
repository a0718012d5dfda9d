/*
 * Holds client-side state for a red-packet room game and turns server messages into numbered
 * update codes sent through the BaseMode base class. The room list, current room players, ingot
 * balance and remaining exchange amount are stored and exposed through properties with private
 * setters. Other events are not stored; their data is packed into tuples and passed to
 * DataUpdateWithParam. Room membership follows the leader id, which UpdateRoomPlayers sets and
 * QuitSuccess resets to zero. Finished rounds pile up in ListRecord until a round-1 waiting update
 * clears it.
 */
namespace com.game.module.RedPacketReplay
{
    using com.game.module.test;
    using com.game.Public.core;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using System.Diagnostics;

    internal class RedPacketReplayMode : BaseMode<RedPacketReplayMode>
    {
        /// <summary>
        /// Zero means not in a room; IsInRoom and both IsRoomLeader overloads read this value.
        /// </summary>
        private ulong roomLeaderId;
        /// <summary>
        /// Update codes passed to DataUpdate or DataUpdateWithParam; each setter below uses its own
        /// code.
        /// </summary>
        public const byte UPDATE_ROOMS = 1;
        public const byte UPDATE_ROOM_PLAYERS = 2;
        public const byte UPDATE_PLAYER_STATE = 3;
        public const byte UPDATE_GIVING_RED_PACKET = 4;
        public const byte UPDATE_WAITING_INFO = 5;
        public const byte UPDATE_RED_PACKET_INFO = 6;
        public const byte UPDATE_ROUND_RESULT_INFO = 7;
        public const byte UPDATE_RECORD = 8;
        public const byte UPDATE_INGOT = 9;
        public const byte UPDATE_EXCHANGE_SUCCESS = 10;
        public const byte UPDATE_ROB_SUCCESS = 11;
        public const byte UPDATE_INGOT_LACK = 12;
        public const byte UPDATE_INGOT_EXCHANGE_LEFT = 13;
        public const byte INGOT_LIMIT_MIN = 100;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PChainRoom> listRoom;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PChainPlayer> listRoomPlayer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint ingotExchangeLeft;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort roomId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint ingot;
        /// <summary>
        /// One entry per finished round: round number, sender name, total amount, the players' list
        /// from the message and msg.bestId.
        /// </summary>
        public List<Tuple<ushort, string, uint, List<PChainPlayer>, ulong>> ListRecord;


        public RedPacketReplayMode()
        {
            this.ListRecord = new List<Tuple<ushort, string, uint, List<PChainPlayer>, ulong>>();
        }

        public bool IsRoomLeader()
        {
            return (MeVo.instance.Id == this.roomLeaderId);
        }

        public bool IsRoomLeader(ulong roleId)
        {
            return (roleId == this.roomLeaderId);
        }

        internal void UpdateRooms(List<PChainRoom> list)
        {
            this.ListRoom = list;
            base.DataUpdate(UPDATE_ROOMS);
        }

        public bool IsInRoom()
        {
            return (this.roomLeaderId != 0L);
        }

        internal void UpdateRoomPlayers(ushort roomId, List<PChainPlayer> list)
        {
            this.RoomId = roomId;
            this.ListRoomPlayer = list;
            // The first player in the list is taken as leader, so the list must be non-empty; an
            // empty list throws ArgumentOutOfRangeException here, before any update is raised.
            this.roomLeaderId = list[0].id;
            base.DataUpdate(UPDATE_ROOM_PLAYERS);
        }

        internal void UpdatePlayerState(ulong roleId, byte state)
        {
            base.DataUpdateWithParam(UPDATE_PLAYER_STATE, new Tuple<ulong, byte>(roleId, state));
        }

        internal void GivingRedPacket(ushort round, byte num, uint ingot)
        {
            base.DataUpdateWithParam(UPDATE_GIVING_RED_PACKET, new Tuple<ushort, byte, uint>(round, num, ingot));
        }

        internal void UpdateWaitingInfo(ushort round, ulong roleId, string name, uint ingot)
        {
            // A waiting update for round 1 starts a new game, so the previous game's round records
            // are dropped before the update is raised.
            if (round == 1)
            {
                this.ListRecord.Clear();
            }
            base.DataUpdateWithParam(UPDATE_WAITING_INFO, new Tuple<ushort, ulong, string, uint>(round, roleId, name, ingot));
        }

        internal void UpdateRedPacketInfo(ulong roleId, string name, byte job, string words)
        {
            base.DataUpdateWithParam(UPDATE_RED_PACKET_INFO, new Tuple<ulong, string, byte, string>(roleId, name, job, words));
        }

        internal void UpdateRoundResult(ChainRoundResultMsg_91_13 msg)
        {
            // The round result is raised only when the local player's id is among the listed
            // players; otherwise this client gets no result update for the round.
            if (msg.list.Find(o => (o.id == MeVo.instance.Id)) != null)
            {
                base.DataUpdateWithParam(UPDATE_ROUND_RESULT_INFO, new Tuple<uint, byte, List<PChainPlayer>>(msg.totalAmount, msg.num, msg.list));
            }
            // The round is recorded only once the list holds exactly msg.num entries, for example
            // 5 entries when num is 5; a shorter list adds nothing to ListRecord and raises no
            // record update.
            if (msg.list.Count == msg.num)
            {
                this.ListRecord.Add(new Tuple<ushort, string, uint, List<PChainPlayer>, ulong>(msg.round, msg.sendName, msg.totalAmount, msg.list, msg.bestId));
                base.DataUpdate(UPDATE_RECORD);
            }
        }

        internal void UpdateEndInfo(ChainStaticMsg_91_14 msg)
        {
            // The sixth format argument is gotSilver minus lostSilver, computed after gotSilver is
            // cast to int; the formatted text goes to the end view instead of a data update.
            string str = string.Format(LanguageManager.GetWord("RedPacketReplayMode_100"), new object[] { msg.round, msg.bestLuck, msg.sendTimes, msg.lostSilver, msg.gotSilver, (int)msg.gotSilver - msg.lostSilver });
            Singleton<RedPacketReplayEndView>.Instance.OpenView(str);
        }

        internal void UpdateIngot(uint ingot)
        {
            this.Ingot = ingot;
            base.DataUpdate(UPDATE_INGOT);
        }

        internal void UpdateExchangeSuccess()
        {
            base.DataUpdate(UPDATE_EXCHANGE_SUCCESS);
        }

        internal void RobSuccess()
        {
            base.DataUpdate(UPDATE_ROB_SUCCESS);
        }

        internal void QuitSuccess()
        {
            // Resetting the leader id makes IsInRoom return false; no update code is raised here.
            this.roomLeaderId = 0L;
            // The player list is cleared in place, so any caller holding a reference to
            // ListRoomPlayer sees it empty.
            this.ListRoomPlayer.Clear();
        }

        internal void IngotLack()
        {
            base.DataUpdate(UPDATE_INGOT_LACK);
        }

        public void UpdateIngotExchangeLeft(uint ingot)
        {
            // Stored before raising the update so handlers for code 13 can read the new value
            // through IngotExchangeLeft.
            this.IngotExchangeLeft = ingot;
            base.DataUpdate(UPDATE_INGOT_EXCHANGE_LEFT);
        }

        public List<PChainRoom> ListRoom
        {
            get
            {
                return this.listRoom;
            }
            private set
            {
                this.listRoom = value;
            }
        }

        public List<PChainPlayer> ListRoomPlayer
        {
            get
            {
                return this.listRoomPlayer;
            }
            private set
            {
                this.listRoomPlayer = value;
            }
        }

        public uint IngotExchangeLeft
        {
            get
            {
                return this.ingotExchangeLeft;
            }
            private set
            {
                this.ingotExchangeLeft = value;
            }
        }

        public ushort RoomId
        {
            get
            {
                return this.roomId;
            }
            private set
            {
                this.roomId = value;
            }
        }

        public uint Ingot
        {
            get
            {
                return this.ingot;
            }
            private set
            {
                this.ingot = value;
            }
        }
    }
}
