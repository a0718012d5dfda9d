/*
 * Routes friend-module replies into FriendMode and sends friend requests. Each handler decodes its
 * message from the stream; replies that carry a code show the error and return before touching the
 * mode, while pushes apply their change directly. The send methods build module 7 requests whose
 * answers come back through these same handlers.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// Friends, module 7 (7_n is command 1792 + n): puts the server's relation messages into
    /// FriendMode and sends the friend requests. A reply with an error code is shown and leaves the
    /// mode as it was.
    /// </summary>
    public class FriendControl : BaseControl<FriendControl>
    {
        protected override void NetListener()
        {
            // Command numbers are 1792 + n, so 1800 is 7_8 and 1816 is 7_24.
            AppNet.main.addCMD(1793, Fun_7_1);
            AppNet.main.addCMD(1794, Fun_7_2);
            AppNet.main.addCMD(1795, Fun_7_3);
            AppNet.main.addCMD(1796, Fun_7_4);
            AppNet.main.addCMD(1797, Fun_7_5);
            AppNet.main.addCMD(1798, Fun_7_6);
            AppNet.main.addCMD(1800, Fun_7_8);
            AppNet.main.addCMD(1801, Fun_7_9);
            AppNet.main.addCMD(1804, Fun_7_12);
            AppNet.main.addCMD(1806, Fun_7_14);
            AppNet.main.addCMD(1810, Fun_7_18);
            AppNet.main.addCMD(1811, Fun_7_19);
            AppNet.main.addCMD(1812, Fun_7_20);
            AppNet.main.addCMD(1813, Fun_7_21);
            AppNet.main.addCMD(1814, Fun_7_22);
            AppNet.main.addCMD(1815, Fun_7_23);
            AppNet.main.addCMD(1816, Fun_7_24);
        }

        private void Fun_7_1(INetData data)
        {
            RelationInfoMsg_7_1 msg = new RelationInfoMsg_7_1();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.UpdateRelationInfo(msg.friends, msg.blacks);
        }

        private void Fun_7_2(INetData data)
        {
            RelationAcceptMsg_7_2 msg = new RelationAcceptMsg_7_2();
            msg.read(data.GetMemoryStream());
            // A request's reply only reports failure; success changes nothing locally.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_7_3(INetData data)
        {
            RelationPushAcceptMsg_7_3 msg = new RelationPushAcceptMsg_7_3();
            msg.read(data.GetMemoryStream());
            // A pushed request replaces any earlier one from the same role.
            Singleton<FriendMode>.Instance.AddAsk(msg.applyInfo);
        }

        private void Fun_7_4(INetData data)
        {
            RelationAnswerAcceptMsg_7_4 msg = new RelationAnswerAcceptMsg_7_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // After a successful answer, the request leaves the list whether it was agreed or
            // refused.
            Singleton<FriendMode>.Instance.RemoveAsk(msg.roleId);
        }

        /// <summary>An answer to a request: 1 agreed (the role becomes a friend), 2 refused.</summary>
        private void Fun_7_5(INetData data)
        {
            RelationPushAnswerMsg_7_5 msg = new RelationPushAnswerMsg_7_5();
            msg.read(data.GetMemoryStream());
            // Any answer other than 1 changes nothing locally.
            if (msg.answer == 1)
            {
                // added is true, so the mode raises code 1 (list rebuilt) rather than 10.
                Singleton<FriendMode>.Instance.AddOrUpdateFriend(msg.role, true);
            }
        }

        private void Fun_7_6(INetData data)
        {
            RelationDeleteMsg_7_6 msg = new RelationDeleteMsg_7_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FriendMode>.Instance.RemoveFriend(msg.roleId);
        }

        private void Fun_7_8(INetData data)
        {
            RelationPushDelMsg_7_8 msg = new RelationPushDelMsg_7_8();
            msg.read(data.GetMemoryStream());
            // A pushed deletion carries no code and is applied at once.
            Singleton<FriendMode>.Instance.RemoveFriend(msg.roleId);
        }

        private void Fun_7_9(INetData data)
        {
            RelationPushOnlineMsg_7_9 msg = new RelationPushOnlineMsg_7_9();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetFriendOnline(msg.roleId, msg.isOnline);
        }

        private void Fun_7_12(INetData data)
        {
            RelationFriendsLvlMsg_7_12 msg = new RelationFriendsLvlMsg_7_12();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetFriendLvl(msg.roleId, msg.lvl);
        }

        private void Fun_7_14(INetData data)
        {
            RelationUpdateIntimateMsg_7_14 msg = new RelationUpdateIntimateMsg_7_14();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetIntimate(msg.roleId, msg.intimate);
        }

        private void Fun_7_18(INetData data)
        {
            RelationNearMsg_7_18 msg = new RelationNearMsg_7_18();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.UpdateNearBy(msg.near);
        }

        /// <summary>Code 1: found; 0: no such role (an empty result).</summary>
        private void Fun_7_19(INetData data)
        {
            RelationSearchFriendMsg_7_19 msg = new RelationSearchFriendMsg_7_19();
            msg.read(data.GetMemoryStream());
            // Any code but 1 stores an empty list, so old results are cleared from the view.
            Singleton<FriendMode>.Instance.UpdateSearchResult(msg.code == 1 ? msg.list : new System.Collections.Generic.List<PCustomDataType.PRelationNear>());
        }

        private void Fun_7_20(INetData data)
        {
            RelationApplyListMsg_7_20 msg = new RelationApplyListMsg_7_20();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.UpdateAskList(msg.list);
        }

        private void Fun_7_21(INetData data)
        {
            RelationUpdateFriendMsg_7_21 msg = new RelationUpdateFriendMsg_7_21();
            msg.read(data.GetMemoryStream());
            // added is false, so the mode raises code 10; a role not yet listed is still appended.
            Singleton<FriendMode>.Instance.AddOrUpdateFriend(msg.friend, false);
        }

        private void Fun_7_22(INetData data)
        {
            RelationEnemyInfoMsg_7_22 msg = new RelationEnemyInfoMsg_7_22();
            msg.read(data.GetMemoryStream());
            // isUpdate picks between merging into the revenge list (code 8) and replacing it (code
            // 7).
            Singleton<FriendMode>.Instance.UpdateRevenge(msg.isUpdate, msg.list);
        }

        private void Fun_7_23(INetData data)
        {
            RelationDeleteEnemyMsg_7_23 msg = new RelationDeleteEnemyMsg_7_23();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FriendMode>.Instance.RemoveRevenge(msg.roleId);
        }

        private void Fun_7_24(INetData data)
        {
            RelationUpdateHateMsg_7_24 msg = new RelationUpdateHateMsg_7_24();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetHate(msg.roleId, msg.hate);
        }

        public void SendFriendAskInfo(ulong roleId)
        {
            AppNet.gameNet.send(Module_7.write_7_2(roleId));
        }

        public void ReplyFriendAskInfo(ulong roleId, bool agree)
        {
            // agree maps to 1 and refuse to 2, the same values Fun_7_5 reads as answers.
            AppNet.gameNet.send(Module_7.write_7_4(roleId, (byte)(agree ? 1 : 2)));
        }

        public void SendDeleteFriendInfo(ulong roleId)
        {
            AppNet.gameNet.send(Module_7.write_7_6(roleId));
        }

        public void SendRequestForNearByInfo()
        {
            AppNet.gameNet.send(Module_7.write_7_18());
        }

        public void SendRequestForSearchRole(string name)
        {
            AppNet.gameNet.send(Module_7.write_7_19(name));
        }

        public void RequestRevengeInfo()
        {
            AppNet.gameNet.send(Module_7.write_7_22());
        }

        public void RequestDeleteRevenge(ulong roleId)
        {
            AppNet.gameNet.send(Module_7.write_7_23(roleId));
        }
    }
}
