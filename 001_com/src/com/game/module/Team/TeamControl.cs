/*
 * Links the team feature to the game server in both directions. NetListener registers one handler
 * per incoming team command. Each handler decodes the payload into its typed message, then shows
 * an error code, shows a localized notice, or passes the data to the TeamMode singleton, which
 * holds the team state the handlers share. The public request methods build a stream with a
 * Module_50 writer (Module_49 for entering a map) and send it on AppNet.gameNet. Several requests
 * open WaitingView before sending, and the matching reply handler closes it, so those request and
 * reply pairs have to stay matched.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;

using com.game.module.battle;
using com.game.module.main;
using com.game.autoroad;
using com.u3d.bases.display.controler;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.Team
{
    class
    TeamControl
    :
    BaseControl<TeamControl>//每个Control必须继承这个基类
    {
        //这个方法相当于Control的构造方法，初始化网络事件
        protected override void NetListener()
        {
            // Handlers are registered one to one, 12801 through 12831 in order, each with the
            // Fun_50_N whose N matches the last two digits; a handler with no entry here is never
            // called.
            AppNet.main.addCMD(12801u, Fun_50_1);
            AppNet.main.addCMD(12802u, Fun_50_2);
            AppNet.main.addCMD(12803u, Fun_50_3);
            AppNet.main.addCMD(12804u, Fun_50_4);
            AppNet.main.addCMD(12805u, Fun_50_5);
            AppNet.main.addCMD(12806u, Fun_50_6);
            AppNet.main.addCMD(12807u, Fun_50_7);
            AppNet.main.addCMD(12808u, Fun_50_8);
            AppNet.main.addCMD(12809u, Fun_50_9);
            AppNet.main.addCMD(12810u, Fun_50_10);
            AppNet.main.addCMD(12811u, Fun_50_11);
            AppNet.main.addCMD(12812u, Fun_50_12);
            AppNet.main.addCMD(12813u, Fun_50_13);
            AppNet.main.addCMD(12814u, Fun_50_14);
            AppNet.main.addCMD(12815u, Fun_50_15);
            AppNet.main.addCMD(12816u, Fun_50_16);
            AppNet.main.addCMD(12817u, Fun_50_17);
            AppNet.main.addCMD(12818u, Fun_50_18);
            AppNet.main.addCMD(12819u, Fun_50_19);
            AppNet.main.addCMD(12820u, Fun_50_20);
            AppNet.main.addCMD(12821u, Fun_50_21);
            AppNet.main.addCMD(12822u, Fun_50_22);
            AppNet.main.addCMD(12823u, Fun_50_23);
            AppNet.main.addCMD(12824u, Fun_50_24);
            AppNet.main.addCMD(12825u, Fun_50_25);
            AppNet.main.addCMD(12826u, Fun_50_26);
            AppNet.main.addCMD(12827u, Fun_50_27);
            AppNet.main.addCMD(12828u, Fun_50_28);
            AppNet.main.addCMD(12829u, Fun_50_29);
            AppNet.main.addCMD(12830u, Fun_50_30);
            AppNet.main.addCMD(12831u, Fun_50_31);

        }

        #region Net
        /// <summary>
        /// 系统广播给用户的当前队伍更新
        /// </summary>
        /// <param name="data">队员序号更新 信息体. 返回 50_31协议.</param>
        private void Fun_50_31(INetData data)
        {
            // No code field is checked; the whole decoded message goes to TeamMode.UpdateMemberSn.
            TeamUpdateMemberSnMsg_50_31 msg = new TeamUpdateMemberSnMsg_50_31();
            // Every handler reads the payload from data.GetMemoryStream() into a fresh message
            // object before using any of its fields.
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateMemberSn(msg);
        }

        /// <summary>
        /// 系统广播给用户的当前队伍更新
        /// </summary>
        /// <param name="data">临时离队 信息体. 返回 50_30协议.</param>
        private void Fun_50_30(INetData data)
        {
            TeamTempOutMsg_50_30 msg = new TeamTempOutMsg_50_30();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// 系统广播给用户的当前队伍更新
        /// </summary>
        /// <param name="data">队伍成员状态 信息体. 返回 50_29协议.</param>
        private void Fun_50_29(INetData data)
        {
            // Only the decoded state field is passed on below, not the whole message.
            TeamUpdateStateMsg_50_29 msg = new TeamUpdateStateMsg_50_29();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.TeamUpdateState(msg.state);
        }

        /// <summary>
        /// 系统下发的队伍跟随位置
        /// </summary>
        /// <param name="data">队伍跟随时下发下发队长的位置 信息体. 返回 50_28协议.</param>
        private void Fun_50_28(INetData data)
        {
            // Carries the map id and x and y coordinates that the follow movement below heads for.
            TeamFollowPosMsg_50_28 msg = new TeamFollowPosMsg_50_28();
            msg.read(data.GetMemoryStream());

            // If BattleMode reports the half-auto system on, the player's half AI is turned off
            // first, so it is not active while AutoRoad moves the character.
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                AppMap.Instance.me.Controller.AiController.SetHalfAi(false);
            }
            // Shows the auto-road marker for the same map and coordinates that the path request
            // below uses.
            Singleton<MainBottomView>.Instance.ShowAutoRoad(msg.mapId, msg.x, msg.y, false, null);
            // The path value gets empty strings, a 1 and false, and no callback is passed, so
            // nothing is run when the move ends.
            AutoRoad.intance.moveTo(new RunPathVo(msg.mapId, msg.x, msg.y, string.Empty, string.Empty, 1, false), (MoveEndCallback)null, false);
        }

        /// <summary>
        /// 系统广播给用户的队伍解锁跟随
        /// </summary>
        /// <param name="data">退出队长的跟随 信息体. 返回 50_27协议.</param>
        private void Fun_50_27(INetData data)
        {
            TeamExitFollowMsg_50_27 msg = new TeamExitFollowMsg_50_27();
            msg.read(data.GetMemoryStream());

            // A non-zero code is shown through ErrorCodeManager; a zero code leads to no further
            // action in this handler.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 系统广播给用户的队伍解锁跟随
        /// </summary>
        /// <param name="data">队员跟随队长 信息体. 返回 50_26协议.</param>
        private void Fun_50_26(INetData data)
        {
            TeamFollowLeaderMsg_50_26 msg = new TeamFollowLeaderMsg_50_26();
            msg.read(data.GetMemoryStream());
            
            // Same error handling as the exit reply: a non-zero code is shown and nothing else
            // happens on success.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 系统广播给用户的队伍开始解锁跟随
        /// </summary>
        /// <param name="data">取消队员的跟随状态 信息体. 返回 50_25协议.</param>
        private void Fun_50_25(INetData data)
        {
            TeamCallOffFollowMsg_50_25 msg = new TeamCallOffFollowMsg_50_25();
            msg.read(data.GetMemoryStream());

            // An error code is shown and stops the handler, so the notice below appears only on
            // success.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The localized TeamControl_100 text is shown as a normal message.
            MessageManager.Show(LanguageManager.GetWord("TeamControl_100"), MessageManager.ShowType.NORMAL);

        }
        /// <summary>
        /// 系统广播给用户的队伍开始锁定跟随
        /// </summary>
        /// <param name="data">队长呼唤跟随 信息体. 返回 50_24协议.</param>
        private void Fun_50_24(INetData data)
        {
            TeamCallFollowMsg_50_24 msg = new TeamCallFollowMsg_50_24();
            msg.read(data.GetMemoryStream());

            // On an error code neither the per-name notices nor the empty-list notice below is
            // shown.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Each name gets its own notice, the name first and the TeamControl_200 text after it;
            // two names give two notices.
            foreach (string name in msg.nameList)
            {
                MessageManager.Show(name + LanguageManager.GetWord("TeamControl_200"), MessageManager.ShowType.NORMAL);
            }
            // An empty list gives the single TeamControl_300 notice instead, so a successful reply
            // with a list shows at least one message.
            if(msg.nameList.Count== 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamControl_300"), MessageManager.ShowType.NORMAL);
            }
        }
        /// <summary>
        /// 系统广播给用户的队伍跟随状态
        /// </summary>
        /// <param name="data">队员跟随状态 信息体. 返回 50_23协议.</param>
        private void Fun_50_23(INetData data)
        {
            TeamFollowStateMsg_50_23 msg = new TeamFollowStateMsg_50_23();
            msg.read(data.GetMemoryStream());

            // The numeric state becomes a bool, any non-zero value counting as true (0 gives
            // false, 2 gives true), and is passed together with msg.actor.
            Singleton<TeamMode>.Instance.UpdateTeamFollowState(msg.state != 0, msg.actor);
        }

        /// <summary>
        /// 拒绝入队邀请
        /// </summary>
        /// <param name="data">拒绝入队邀请协议 信息体. 返回 50_22协议.</param>
        private void Fun_50_22(INetData data)
        {
            TeamRejectInviteMsg_50_22 msg = new TeamRejectInviteMsg_50_22();
            msg.read(data.GetMemoryStream());

            // No code is checked; the name in the message comes before the TeamControl_400 text.
            MessageManager.Show(msg.name + LanguageManager.GetWord("TeamControl_400"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// 队员催促组队
        /// </summary>
        /// <param name="data">催促组队 信息体. 返回 50_21协议.</param>
        private void Fun_50_21(INetData data)
        {
            TeamUrgeMsg_50_21 msg = new TeamUrgeMsg_50_21();
            msg.read(data.GetMemoryStream());

            // An error code ends the handler before any name is shown.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // On success a null or empty name shows nothing; otherwise the name is followed by the
            // TeamControl_500 text.
            if (!string.IsNullOrEmpty(msg.name))
            {
                MessageManager.Show(msg.name + LanguageManager.GetWord("TeamControl_500"), MessageManager.ShowType.NORMAL);
            }

        }

        /// <summary>
        /// 系统广播队长新的入队申请
        /// </summary>
        /// <param name="data">有新的入队申请 信息体. 返回 50_20协议.</param>
        private void Fun_50_20(INetData data)
        {
            TeamNewApplyMsg_50_20 msg = new TeamNewApplyMsg_50_20();
            msg.read(data.GetMemoryStream());

            // Only the newApply field goes to TeamMode.OnNewApply.
            Singleton<TeamMode>.Instance.OnNewApply(msg.newApply);
        }

        /// <summary>
        /// 拒绝加入队伍
        /// </summary>
        /// <param name="data">拒绝入队申请 信息体. 返回 50_19协议.</param>
        private void Fun_50_19(INetData data)
        {
            TeamRejectJoinMsg_50_19 msg = new TeamRejectJoinMsg_50_19();
            msg.read(data.GetMemoryStream());

            // Shows the leaderName field followed by the TeamControl_600 text, with no code check.
            MessageManager.Show(msg.leaderName + LanguageManager.GetWord("TeamControl_600"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// 系统广播队员信息更新
        /// </summary>
        /// <param name="data">队员信息更新 信息体. 返回 50_18协议.</param>
        private void Fun_50_18(INetData data)
        {
            TeamMemberUpdateMsg_50_18 msg = new TeamMemberUpdateMsg_50_18();
            msg.read(data.GetMemoryStream());
            // The whole message is handed to TeamMode.UpdateMember.
            Singleton<TeamMode>.Instance.UpdateMember(msg);
        }

        /// <summary>
        /// 系统广播经验加成
        /// </summary>
        /// <param name="data">队伍经验加成百分比 信息体. 返回 50_17协议.</param>
        private void Fun_50_17(INetData data)
        {
            TeamExpAddRateMsg_50_17 msg = new TeamExpAddRateMsg_50_17();
            msg.read(data.GetMemoryStream());
            // Only msg.value is passed to TeamMode.UpdateExpAddRate.
            Singleton<TeamMode>.Instance.UpdateExpAddRate(msg.value);
        }

        /// <summary>
        /// 查看队伍详情
        /// </summary>
        /// <param name="data">查看指定队伍详情 信息体. 返回 50_16协议.</param>
        private void Fun_50_16(INetData data)
        {
            // Closes the waiting view that ViewTeamInfo opened; it runs before decoding, so the
            // view closes even when the reply carries an error code.
            Singleton<WaitingView>.Instance.CloseView();
            TeamViewInfoMsg_50_16 msg = new TeamViewInfoMsg_50_16();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // TeamMode receives the whole message only when the code is zero.
            Singleton<TeamMode>.Instance.OnViewTeamInfo(msg);
        }

        /// <summary>
        /// 队伍列表
        /// </summary>
        /// <param name="data">队伍列表 信息体. 返回 50_15协议.</param>
        private void Fun_50_15(INetData data)
        {
            TeamViewListMsg_50_15 msg = new TeamViewListMsg_50_15();
            msg.read(data.GetMemoryStream());

            // No waiting view is closed here, because GetTeamList opens none; there is no code
            // check either.
            Singleton<TeamMode>.Instance.OnTeamList(msg);
        }

        /// <summary>
        /// 请求其他可邀请的角色
        /// </summary>
        /// <param name="data">其他可邀请的角色 信息体. 返回 50_14协议.</param>
        private void Fun_50_14(INetData data)
        {
            // Closes the waiting view for both GetAvailInviteGuild and GetAvailInviteNear, whose
            // requests share this reply.
            Singleton<WaitingView>.Instance.CloseView();
            TeamAvailInviteOtherMsg_50_14 msg = new TeamAvailInviteOtherMsg_50_14();
            msg.read(data.GetMemoryStream());

            // The decoded list goes to TeamMode.UpdateCanInviteOther without a code check.
            Singleton<TeamMode>.Instance.UpdateCanInviteOther(msg.list);
        }

        /// <summary>
        /// 请求可邀请的关系
        /// </summary>
        /// <param name="data">可邀请的关系 信息体. 返回 50_13协议.</param>
        private void Fun_50_13(INetData data)
        {
            // Closes the waiting view opened by GetAvailInviteFriend, before the payload is read.
            Singleton<WaitingView>.Instance.CloseView();
            TeamAvailInviteRelaMsg_50_13 msg = new TeamAvailInviteRelaMsg_50_13();
            msg.read(data.GetMemoryStream());

            // Only the id list is passed on to TeamMode.UpdateCanInviteFriend.
            Singleton<TeamMode>.Instance.UpdateCanInviteFriend(msg.idList);
        }

        /// <summary>
        /// 设置队伍是否自动审批
        /// </summary>
        /// <param name="data">设置队伍是否自动审批 信息体. 返回 50_12协议.</param>
        private void Fun_50_12(INetData data)
        {
            TeamAutoJoinMsg_50_12 msg = new TeamAutoJoinMsg_50_12();
            msg.read(data.GetMemoryStream());

            // SetAutoJoin opens no waiting view, so this reply closes none; an error code just
            // stops before OnAutoJoin.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // TeamMode gets the autoJoin value as the reply returns it.
            Singleton<TeamMode>.Instance.OnAutoJoin(msg.autoJoin);
        }
        /// <summary>
        /// 队长更换目的地地图
        /// </summary>
        /// <param name="data">队长更换目的地地图 信息体. 返回 50_11协议.</param>
        private void Fun_50_11(INetData data)
        {
            // Closes the waiting view opened by ChangeMap whatever code comes back.
            Singleton<WaitingView>.Instance.CloseView();
            TeamChangeMapMsg_50_11 msg = new TeamChangeMapMsg_50_11();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // TeamMode.OnChangeMap gets the whole message, and only on success.
            Singleton<TeamMode>.Instance.OnChangeMap(msg);
        }

        /// <summary>
        /// 踢出队伍
        /// </summary>
        /// <param name="data">踢出队伍 信息体. 返回 50_10协议.</param>
        private void Fun_50_10(INetData data)
        {
            TeamKickOtherMsg_50_10 msg = new TeamKickOtherMsg_50_10();
            msg.read(data.GetMemoryStream());

            // A kick reply only reports errors; on success nothing else happens here.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 申请列表
        /// </summary>
        /// <param name="data">申请列表 信息体. 返回 50_9协议.</param>
        private void Fun_50_9(INetData data)
        {
            // Closes the waiting view opened by GetApplyList before the code is checked.
            Singleton<WaitingView>.Instance.CloseView();
            TeamApplyListMsg_50_9 msg = new TeamApplyListMsg_50_9();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // On success the received list goes to TeamMode.OnApplyList.
            Singleton<TeamMode>.Instance.OnApplyList(msg.list);
        }

        /// <summary>
        /// 清空申请列表
        /// </summary>
        /// <param name="data">清空申请列表 信息体. 返回 50_8协议.</param>
        private void Fun_50_8(INetData data)
        {
            // Closes the waiting view opened by ClearApplyList.
            Singleton<WaitingView>.Instance.CloseView();
            TeamClearApplyMsg_50_8 msg = new TeamClearApplyMsg_50_8();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // A successful clear sends a new empty list through the same OnApplyList path a
            // fetched list takes, so TeamMode needs no separate clear method.
            Singleton<TeamMode>.Instance.OnApplyList(new List<PCustomDataType.PTeamApply>());
        }

        /// <summary>
        /// 回复申请
        /// </summary>
        /// <param name="data">回复申请 信息体. 返回 50_7协议.</param>
        private void Fun_50_7(INetData data)
        {
            TeamAnswerApplyMsg_50_7 msg = new TeamAnswerApplyMsg_50_7();
            msg.read(data.GetMemoryStream());

            // On success the role id from the reply goes to TeamMode.OnAnswerApply whether the
            // answer was agree or reject.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            //同意/拒绝申请
            Singleton<TeamMode>.Instance.OnAnswerApply(msg.roleId);
        }

        /// <summary>
        /// 申请入队
        /// </summary>
        /// <param name="data">申请入队 信息体. 返回 50_6协议.</param>
        private void Fun_50_6(INetData data)
        {
            TeamApplyMsg_50_6 msg = new TeamApplyMsg_50_6();
            msg.read(data.GetMemoryStream());

            // The apply reply only reports a non-zero code; nothing is updated on success.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 接受邀请
        /// </summary>
        /// <param name="data">接受邀请 信息体. 返回 50_5协议.</param>
        private void Fun_50_5(INetData data)
        {
            TeamAgreeInviteMsg_50_5 msg = new TeamAgreeInviteMsg_50_5();
            msg.read(data.GetMemoryStream());

            // Accepting an invite only shows errors here; nothing else happens on a zero code.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 邀请组队
        /// </summary>
        /// <param name="data">邀请组队 信息体. 返回 50_4协议.</param>
        private void Fun_50_4(INetData data)
        {
            TeamInviteMsg_50_4 msg = new TeamInviteMsg_50_4();
            msg.read(data.GetMemoryStream());

            // On an error code TeamMode.OnInvite is never called.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<TeamMode>.Instance.OnInvite(msg);
        }

        /// <summary>
        /// 离开队伍
        /// </summary>
        /// <param name="data">离开队伍 信息体. 返回 50_3协议.</param>
        private void Fun_50_3(INetData data)
        {
            TeamQuitMsg_50_3 msg = new TeamQuitMsg_50_3();
            msg.read(data.GetMemoryStream());

            // No code is checked; the reason field goes to TeamMode.OnQuit.
            Singleton<TeamMode>.Instance.OnQuit(msg.reason);
        }

        /// <summary>
        /// 队伍数据更新
        /// </summary>
        /// <param name="data">队伍数据更新 信息体. 返回 50_2协议.</param>
        private void Fun_50_2(INetData data)
        {
            TeamInfoMsg_50_2 msg = new TeamInfoMsg_50_2();
            msg.read(data.GetMemoryStream());

            // Passes only msg.info to TeamMode.UpdateMyTeam.
            Singleton<TeamMode>.Instance.UpdateMyTeam(msg.info);
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="data">创建队伍 信息体. 返回 50_1协议.</param>
        private void Fun_50_1(INetData data)
        {
            TeamCreateMsg_50_1 msg = new TeamCreateMsg_50_1();
            msg.read(data.GetMemoryStream());

            // The create reply only shows errors; CreateTeam has already set isJoin before this
            // reply arrives.
            if (msg.code != 0)
            {//错误
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }


        /// <summary>
        /// 获取队伍列表
        /// </summary>
        public void GetTeamList(uint mapId)
        {
            // Asks for the team list of one map; the reply reaches Fun_50_15.
            MemoryStream stream = Module_50.write_50_15(mapId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 申请加入队伍
        /// </summary>
        public void ApplyTeam(uint teamId)
        {
            // The reply arrives at Fun_50_6, which only reports errors.
            MemoryStream stream = Module_50.write_50_6(teamId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 创建队伍 请求
        /// </summary>
        public void CreateTeam(uint mapId)
        {
            // Sends the create request for the given map.
            MemoryStream stream = Module_50.write_50_1(mapId);
            AppNet.gameNet.send(stream);
            // isJoin is set to true as soon as the request is sent, without waiting for the reply
            // in Fun_50_1.
            Singleton<TeamMode>.Instance.isJoin = true;
        }
        /// <summary>
        /// 退出队伍 请求
        /// </summary>
        public void QuitTeam()
        {
            // The leave reply reaches Fun_50_3, which passes its reason to TeamMode.
            MemoryStream stream = Module_50.write_50_3();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 接受邀请 请求
        /// </summary>
        public void AgreeInvite(uint teamId, uint mapId)
        {
            // Sends both the team id and the map id; the reply reaches Fun_50_5.
            MemoryStream stream = Module_50.write_50_5(teamId, mapId);
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 拒绝入队邀请 请求
        /// </summary>
        public void TeamRejectInvite(uint teamId, ulong roleId)
        {
            // Sends the team id and role id with the 50_22 writer.
            MemoryStream stream = Module_50.write_50_22(teamId, roleId);
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 踢出队伍 请求
        /// </summary>
        public void KickOther(ulong roleId)
        {
            // The reply reaches Fun_50_10, which only reports errors.
            MemoryStream stream = Module_50.write_50_10(roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 回复申请 请求
        /// </summary>
        public void AnswerApply(ulong roleId, bool agree)
        {
            // The agree flag is sent as given; Fun_50_7 later passes the role id on in both cases.
            MemoryStream stream = Module_50.write_50_7(roleId, agree);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求可邀请的关系 请求
        /// </summary>
        public void GetAvailInviteFriend()
        {
            // Opens the waiting view first; Fun_50_13 closes it when the reply arrives.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_50.write_50_13();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求可邀请的关系 请求
        /// </summary>
        public void GetAvailInviteGuild()
        {
            Singleton<WaitingView>.Instance.OpenView(true, null);
            // Writes 1 here where GetAvailInviteNear writes 2; both replies come back through
            // Fun_50_14, which closes the waiting view.
            MemoryStream stream = Module_50.write_50_14(1);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求可邀请的关系 请求
        /// </summary>
        public void GetAvailInviteNear()
        {
            Singleton<WaitingView>.Instance.OpenView(true, null);
            // Same request as GetAvailInviteGuild but with 2 as the argument.
            MemoryStream stream = Module_50.write_50_14(2);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 申请列表 请求
        /// </summary>
        public void GetApplyList()
        {
            // Fun_50_9 closes this waiting view and passes the list on.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_50.write_50_9();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 清空申请列表 请求
        /// </summary>
        public void ClearApplyList()
        {
            // Fun_50_8 closes this waiting view and, on success, sends an empty list to TeamMode.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_50.write_50_8();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 邀请组队 请求
        /// </summary>
        public void Invite(byte channel, ulong roleId)
        {
            // Channel 1 shows the TeamCopyMode_1000 text and any other value TeamCopyMode_1100;
            // the notice comes before sending, so it appears even if Fun_50_4 later reports an
            // error.
            if (channel == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"), MessageManager.ShowType.NORMAL);
            }
            
            // The same channel value is sent with the role id.
            MemoryStream stream = Module_50.write_50_4(channel, roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 队长更换目的地地图 请求
        /// </summary>
        public void ChangeMap(uint mapId, ushort minLvl, ushort maxLvl)
        {
            // The waiting view stays open until Fun_50_11 arrives, which closes it even on an
            // error code.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_50.write_50_11(mapId, minLvl, maxLvl);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 查看队伍详情 请求
        /// </summary>
        public void ViewTeamInfo(uint teamId)
        {
            // Fun_50_16 closes this waiting view.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_50.write_50_16(teamId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 催促组队 请求
        /// </summary>
        public void TeamUrge()
        {
            // The reply reaches Fun_50_21, which shows a notice when the reply has a name.
            MemoryStream stream = Module_50.write_50_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 设置队伍是否自动审批 请求
        /// </summary>
        public void SetAutoJoin(bool autoJoin)
        {
            // Sends the flag without a waiting view; Fun_50_12 passes it to TeamMode on success.
            MemoryStream stream = Module_50.write_50_12(autoJoin);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 进入地图 请求
        /// </summary>
        public void IntoMap(uint mapId)
        {
            // Uses the Module_49 writer rather than Module_50, and none of the handlers in this
            // class listens for its reply.
            MemoryStream stream = Module_49.write_49_22(mapId);
            AppNet.gameNet.send(stream);
        }

        #region 队伍跟随
        /// <summary>
        /// 队长呼唤跟随 请求
        /// </summary>
        public void CallFollow()
        {
            // Fun_50_24 shows a notice per name in the reply, or one general notice when the list
            // is empty.
            MemoryStream stream = Module_50.write_50_24();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 队长取消成员呼唤跟随 请求
        /// </summary>
        public void CallOffFollow()
        {
            // On success Fun_50_25 shows the TeamControl_100 notice.
            MemoryStream stream = Module_50.write_50_25();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 跟随队长 请求
        /// </summary>
        public void FollowLeader()
        {
            // Fun_50_26 only reports errors for this request.
            MemoryStream stream = Module_50.write_50_26();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 解除队长呼唤跟随 请求
        /// </summary>
        public void ExitFollow()
        {
            // Fun_50_27 only reports errors for this request.
            MemoryStream stream = Module_50.write_50_27();
            AppNet.gameNet.send(stream);
        }
        #endregion // 队伍跟随

        #region 离线上线
        /// <summary>
        /// 快速归队 请求
        /// </summary>
        public void OutTeam(byte opt)
        {
            // The opt byte is sent unchanged with the 50_30 writer.
            MemoryStream stream = Module_50.write_50_30(opt);
            AppNet.gameNet.send(stream);
        }
        #endregion
        #endregion
    }
}
