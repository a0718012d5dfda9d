/*
 * Registers a handler for each team dungeon message of group 49, and each handler reads the
 * payload from the received stream into its message object. The handler then passes the fields on
 * to the TeamCopyMode singleton, to an error popup, or to a view. NetListener must run to hook the
 * handlers onto AppNet.main; after that, incoming messages drive the handlers. Several handlers
 * share state through TeamCopyMode: the grade list stored by the 49_14 push is later searched by
 * the 49_15 praise reply, and the praise count set by 49_16 is incremented by 49_17. Replies that
 * carry a code treat zero as success and pass any other value to ErrorCodeManager.
 */
using System;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using PCustomDataType;
namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// Singleton control through BaseControl. It keeps no fields of its own, so everything it
    /// writes lives in TeamCopyMode or in the views.
    /// </summary>
    public class TeamCopyControl: BaseControl<TeamCopyControl>
    {
        /// <summary>
        /// Maps each message type code to its handler. Most types are keyed by a TYPE constant, but
        /// 49_5 and 49_12 use getCode(), and all are cast to ushort. A handler not listed here is
        /// never called, because nothing else in this class invokes it.
        /// </summary>
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD((ushort) TeamDungeonInfoMsg_49_1.TYPE,new com.net.NetMsgCallback(Fun_49_1));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonMatchMsg_49_2.TYPE,new com.net.NetMsgCallback(Fun_49_2));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonCancelMatchMsg_49_3.TYPE,new com.net.NetMsgCallback(Fun_49_3));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonTeamInfoMsg_49_5.getCode(), new com.net.NetMsgCallback(Fun_49_5));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonCanInvitePeopleMsg_49_12.getCode(), new com.net.NetMsgCallback(Fun_49_12));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonMemberDamageMsg_49_7.TYPE, new com.net.NetMsgCallback(CMD_49_7));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonFirstKillerMsg_49_11.TYPE, new com.net.NetMsgCallback(CMD_49_11));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonActivityStateMsg_49_13.TYPE, new com.net.NetMsgCallback(CMD_49_13));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonGradeInfoMsg_49_14.TYPE, new com.net.NetMsgCallback(CMD_49_14));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonPraiseMemberMsg_49_15.TYPE, new com.net.NetMsgCallback(CMD_49_15));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonPraiseInfoMsg_49_16.TYPE, new com.net.NetMsgCallback(CMD_49_16));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonRecvPraiseMsg_49_17.TYPE, new com.net.NetMsgCallback(CMD_49_17));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonMirrorMsg_49_19.TYPE, new com.net.NetMsgCallback(Fun_49_19));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonResultMsg_49_20.TYPE, new com.net.NetMsgCallback(Fun_49_20));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonDamageRankMsg_49_21.TYPE, new com.net.NetMsgCallback(Fun_49_21));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonEnterMapMsg_49_22.TYPE, new com.net.NetMsgCallback(Fun_49_22));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonTaskCountMsg_49_27.TYPE, new com.net.NetMsgCallback(Fun_49_27));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonNotifyEnterMapMsg_49_28.TYPE, new com.net.NetMsgCallback(Fun_49_28));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonHalfwayEnterMapMsg_49_29.TYPE, new com.net.NetMsgCallback(Fun_49_29));
            com.game.AppNet.main.addCMD((ushort) TeamDungeonQuitFlagMsg_49_30.TYPE, new com.net.NetMsgCallback(Fun_49_30));
        }

        // The team copy's team (49_5): its members and map.
        private void Fun_49_5(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonTeamInfoMsg_49_5 msg = new TeamDungeonTeamInfoMsg_49_5();
            msg.read(receiveData.GetMemoryStream());
            // The stored team info is replaced by the whole new message rather than merged with
            // the old one.
            Singleton<TeamCopyMode>.Instance.TeamInfo = msg;
        }

        // The friends and guild members that may be invited (49_12).
        private void Fun_49_12(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonCanInvitePeopleMsg_49_12 msg = new TeamDungeonCanInvitePeopleMsg_49_12();
            msg.read(receiveData.GetMemoryStream());
            // The relation list and the guild member list are handed over together in one call.
            Singleton<TeamCopyMode>.Instance.UpdateCanInviteList(msg.relationList, msg.guildMemberList);
        }

        /// <summary>
        /// Forwards the quit flag unchanged to the mode.
        /// </summary>
        private void Fun_49_30(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonQuitFlagMsg_49_30 msg = new TeamDungeonQuitFlagMsg_49_30();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateTeamDungeonQuitFlag(msg.flag);
        }
        /// <summary>
        /// Only the map id from the enter notice is used, to show the prompt for entering the copy.
        /// </summary>
        private void Fun_49_28(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonNotifyEnterMapMsg_49_28 msg = new TeamDungeonNotifyEnterMapMsg_49_28();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.ShowIntoCopyTips(msg.mapId);
        }
        /// <summary>
        /// Result of a halfway entry request. Success does nothing here; only a nonzero code
        /// reaches the user, as an error.
        /// </summary>
        private void Fun_49_29(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonHalfwayEnterMapMsg_49_29 msg = new TeamDungeonHalfwayEnterMapMsg_49_29();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }        

        private void Fun_49_27(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonTaskCountMsg_49_27 msg = new TeamDungeonTaskCountMsg_49_27();
            msg.read(receiveData.GetMemoryStream());
            // The whole message is passed on rather than single fields.
            Singleton<TeamCopyMode>.Instance.UpdateTeamDungeonTaskCount(msg);
        }

        /// <summary>
        /// Result of an enter request. As with 49_29, only a nonzero code produces visible output.
        /// </summary>
        private void Fun_49_22(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonEnterMapMsg_49_22 msg = new TeamDungeonEnterMapMsg_49_22();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_49_21(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonDamageRankMsg_49_21 msg = new TeamDungeonDamageRankMsg_49_21();
            msg.read(receiveData.GetMemoryStream());
        }

        private void Fun_49_20(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonResultMsg_49_20 msg = new TeamDungeonResultMsg_49_20();
            msg.read(receiveData.GetMemoryStream());
        }

        private void Fun_49_19(com.net.interfaces.INetData receiveData)
        {
            TeamDungeonMirrorMsg_49_19 msg = new TeamDungeonMirrorMsg_49_19();
            msg.read(receiveData.GetMemoryStream());
            // The mirror list is passed straight to the mode as robots.
            Singleton<TeamCopyMode>.Instance.UpdateRobot(msg.list);
        }

        //副本信息返回
        private void Fun_49_1(com.net.interfaces.INetData data)
        {
            TeamDungeonInfoMsg_49_1 msg = new TeamDungeonInfoMsg_49_1();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the mode is updated with the dungeon list reply.
            Singleton<WaitingView>.Instance.CloseView();
            // The dungeon list, the maximum count and the used count go to the mode in one call.
            Singleton<TeamCopyMode>.Instance.UpdateTeamCopyInfo(msg.dungeonList, msg.maxTimes, msg.sumUseTimes);
        }

        //组队副本匹配返回
        private void Fun_49_2(com.net.interfaces.INetData data)
        {
            TeamDungeonMatchMsg_49_2 msg = new TeamDungeonMatchMsg_49_2();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed for both the failure and the success outcome.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<WaitingView>.Instance.CloseView();
            }
            else
            {
                // Successful matches for map 96203 go to CrossTeamDuelMode instead of
                // TeamCopyMode, with the match type passed along.
                if (msg.mapId == 96203u)
                {
                    Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelMode>.Instance.UpdateMatchOK(msg.type);
                }
                else
                {
                    // For any other map, a match of type 2 is ignored and every other type is
                    // reported to TeamCopyMode.
                    if (msg.type != 2) Singleton<TeamCopyMode>.Instance.UpdateMatchOK(msg.type);
                }
            }
        }

        //组队副本匹配取消
        private void Fun_49_3(com.net.interfaces.INetData data)
        {
            TeamDungeonCancelMatchMsg_49_3 msg = new TeamDungeonCancelMatchMsg_49_3();
            msg.read(data.GetMemoryStream());
            // The cancel reply's fields are not read; its arrival alone triggers the cancel
            // update.
            Singleton<TeamCopyMode>.Instance.UpdateMatchCancel();
        }

        //组队副本伤害统计推送
        private void CMD_49_7(com.net.interfaces.INetData data)
        {
            TeamDungeonMemberDamageMsg_49_7 msg = new TeamDungeonMemberDamageMsg_49_7();
            msg.read(data.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateMemberDamage(msg.list);
        }

        //首次通关竞速推送
        private void CMD_49_11(com.net.interfaces.INetData data)
        {
            TeamDungeonFirstKillerMsg_49_11 msg = new TeamDungeonFirstKillerMsg_49_11();
            msg.read(data.GetMemoryStream());
            // The whole message goes to the first-kill view, which sorts its killer list itself.
            Singleton<TeamCopyFirstKillView>.Instance.OpenView(msg);
        }

        //活动变化推送
        private void CMD_49_13(com.net.interfaces.INetData data)
        {
            TeamDungeonActivityStateMsg_49_13 msg = new TeamDungeonActivityStateMsg_49_13();
            msg.read(data.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateActivityState(msg.state);
        }

        //队员星级评价推送
        private void CMD_49_14(com.net.interfaces.INetData data)
        {
            TeamDungeonGradeInfoMsg_49_14 msg = new TeamDungeonGradeInfoMsg_49_14();
            msg.read(data.GetMemoryStream());
            // Members are sorted by damage, highest first, before the list is stored, so readers
            // of teamCopyRateList see that order. Example: damages 50, 120, 80 become 120, 80, 50.
            msg.list.Sort(SortList);
            Singleton<TeamCopyMode>.Instance.teamCopyRateList = msg.list;
        }

        //协助点赞
        private void CMD_49_15(com.net.interfaces.INetData data)
        {
            TeamDungeonPraiseMemberMsg_49_15 msg = new TeamDungeonPraiseMemberMsg_49_15();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Looks up the praised role's name in the grade list stored by the 49_14 push, so
                // that list must already be set. A role id that is not in the list shows no
                // message, and a duplicated id shows one message per match.
                foreach (var item in Singleton<TeamCopyMode>.Instance.teamCopyRateList)
                {
                    if (item.id == msg.roleId)
                    {
                        // The message is built as word 700, then the member's name, then word 800.
                        MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_700") + item.name + LanguageManager.GetWord("TeamCopyControl_800"), MessageManager.ShowType.NORMAL);
                    }
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //协助点赞数量
        private void CMD_49_16(com.net.interfaces.INetData data)
        {
            TeamDungeonPraiseInfoMsg_49_16 msg = new TeamDungeonPraiseInfoMsg_49_16();
            msg.read(data.GetMemoryStream());
            // The local count is overwritten with the server's total, and the update is then
            // raised with code 10.
            Singleton<TeamCopyMode>.Instance.zanNum = msg.num;
            Singleton<TeamCopyMode>.Instance.DataUpdate(10);
        }

        //受到协助点赞
        private void CMD_49_17(com.net.interfaces.INetData data)
        {
            TeamDungeonRecvPraiseMsg_49_17 msg = new TeamDungeonRecvPraiseMsg_49_17();
            msg.read(data.GetMemoryStream());
            // Received praise raises the local count by one instead of waiting for a new 49_16
            // total, and the update is then raised with code 11 rather than 10.
            Singleton<TeamCopyMode>.Instance.zanNum++;
            MessageManager.Show(msg.name + LanguageManager.GetWord("TeamCopyControl_900"), MessageManager.ShowType.NORMAL);
            Singleton<TeamCopyMode>.Instance.DataUpdate(11);
        }

        //排序
        private int SortList(PMemberGrade left, PMemberGrade right)
        {
            if (left.damage < right.damage)
            {
                return 1;
            }
            else if (left.damage > right.damage)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
