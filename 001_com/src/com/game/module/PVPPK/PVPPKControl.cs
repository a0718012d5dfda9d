namespace com.game.module.PVPPK
{
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net.interfaces;
    using Proto;

    /// <summary>
    /// Maps module 82 replies (82_n is command 0x5200 + n) to PVPPKMode (82_5 a player joined, 82_10 the room is full) and sends the duel room
    /// requests; a request 82_n is answered by the reply of the same number.
    /// </summary>
    public class PVPPKControl : BaseControl<PVPPKControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5201u, Fun_82_1);
            AppNet.main.addCMD(0x5202u, Fun_82_2);
            AppNet.main.addCMD(0x5205u, Fun_82_5);
            AppNet.main.addCMD(0x5206u, Fun_82_6);
            AppNet.main.addCMD(0x5208u, Fun_82_8);
            AppNet.main.addCMD(0x520au, Fun_82_10);
            AppNet.main.addCMD(0x520bu, Fun_82_11);
        }

        private void Fun_82_1(INetData data)
        {
            PvpPkRoomListMsg_82_1 msg = new PvpPkRoomListMsg_82_1();
            msg.read(data.GetMemoryStream());
            Singleton<PVPPKMode>.Instance.UpdateRoomList(msg.list);
        }

        private void Fun_82_2(INetData data)
        {
            PvpPkRoomInfoMsg_82_2 msg = new PvpPkRoomInfoMsg_82_2();
            msg.read(data.GetMemoryStream());
            Singleton<PVPPKMode>.Instance.UpdateRoomInfo(msg.id, msg.players);
        }

        /// <summary>A player joined the room (the notice carries nothing): the room is asked for again (82_2).</summary>
        private void Fun_82_5(INetData data)
        {
            new PvpPkJoinNotifyMsg_82_5().read(data.GetMemoryStream());
            ReqRoomInfo();
        }

        /// <summary>The room asked to join is full.</summary>
        private void Fun_82_10(INetData data)
        {
            new PvpPkPlayerFullMsg_82_10().read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("PVPPKControl_100"));
        }

        /// <summary>Own quit: a reply with an error code leaves the room as it was.</summary>
        private void Fun_82_6(INetData data)
        {
            PvpPkQuitMsg_82_6 msg = new PvpPkQuitMsg_82_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<PVPPKMode>.Instance.LeaveRoom();
            }
        }

        /// <summary>The room owner kicked this player out.</summary>
        private void Fun_82_8(INetData data)
        {
            Singleton<PVPPKMode>.Instance.LeaveRoom();
        }

        private void Fun_82_11(INetData data)
        {
            PvpPkStartFightMsg_82_11 msg = new PvpPkStartFightMsg_82_11();
            msg.read(data.GetMemoryStream());
            Singleton<PVPPKMode>.Instance.StartCountDown(msg.time);
        }

        public void ReqRoomList()
        {
            AppNet.gameNet.send(Module_82.write_82_1());
        }

        public void ReqRoomInfo()
        {
            AppNet.gameNet.send(Module_82.write_82_2());
        }

        public void ReqCreateRoom()
        {
            AppNet.gameNet.send(Module_82.write_82_3());
        }

        public void ReqJoinRoom(uint roomId)
        {
            AppNet.gameNet.send(Module_82.write_82_4(roomId));
        }

        public void ReqQuitRoom()
        {
            AppNet.gameNet.send(Module_82.write_82_6());
        }

        public void ReqKickPlayer(ulong roleId)
        {
            AppNet.gameNet.send(Module_82.write_82_7(roleId));
        }

        public void ReqPKStart()
        {
            AppNet.gameNet.send(Module_82.write_82_9());
        }

        public void ReqInvite()
        {
            AppNet.gameNet.send(Module_82.write_82_20());
        }
    }
}
