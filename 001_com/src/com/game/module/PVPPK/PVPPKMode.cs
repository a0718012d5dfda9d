namespace com.game.module.PVPPK
{
    using com.game.module.test;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The duel rooms of module 82: the room list, the room this player is in (the first player
    /// listed owns it) and the start countdown. PVPPKRoom listens for the UPDATE_* codes.
    /// </summary>
    public class PVPPKMode : BaseMode<PVPPKMode>
    {
        public const int UPDATE_ROOM_LIST = 1000;
        public const int UPDATE_ROOM = 2000;
        public const int START_COUNT_DOWN = 3000;
        public const int CANCEL_COUNT_DOWN = 4000;

        public List<PPkRoom> roomList = new List<PPkRoom>();
        public List<PPkPlayer> myRoomInfo = new List<PPkPlayer>();
        public uint roomID;
        public ulong RoomOwnerID;
        public float PKStartTime;

        /// <summary>The main view's room button shows while this player is in a room.</summary>
        public override bool ShowTips
        {
            get { return roomID != 0; }
        }

        public void UpdateRoomList(List<PPkRoom> list)
        {
            roomList = list;
            DataUpdateWithParam(UPDATE_ROOM_LIST);
        }

        public void UpdateRoomInfo(uint id, List<PPkPlayer> players)
        {
            roomID = id;
            myRoomInfo = players;
            RoomOwnerID = players.Count > 0 ? players[0].id : 0;
            DataUpdateWithParam(UPDATE_ROOM);
        }

        public void LeaveRoom()
        {
            roomID = 0;
            RoomOwnerID = 0;
            myRoomInfo = new List<PPkPlayer>();
            PKStartTime = 0f;
            DataUpdateWithParam(CANCEL_COUNT_DOWN);
            DataUpdateWithParam(UPDATE_ROOM);
        }

        public void StartCountDown(byte seconds)
        {
            PKStartTime = Time.time + seconds;
            DataUpdateWithParam(START_COUNT_DOWN);
        }

        /// <summary>The guide's way in (UIGuideConst.UI_PVPPK): the duel room view, as the main view's room button opens it.</summary>
        public void OpenView()
        {
            Singleton<PVPPKRoom>.Instance.OpenView();
        }
    }
}
