/*
 * Decodes module 31 replies and pushes and hands each one to GuildMode. Replies to the player's
 * own requests go through Check, which closes the waiting view and stops on a non-zero code.
 * Pushes that carry no code call the mode directly and leave the waiting view alone. Some
 * successes, such as a hiring call, a prayer or a rename, do not edit the mode; they ask it to
 * fetch fresh data.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Module 31 replies (command 31 * 256 + n) for GuildMode. A reply with an error code shows
    /// it and leaves the mode as it was; every reply closes the waiting view the request opened.
    /// </summary>
    public class GuildControl : BaseControl<GuildControl>
    {
        /// <summary>
        /// Reads the singleton on each use rather than caching it.
        /// </summary>
        private GuildMode mode
        {
            get { return Singleton<GuildMode>.Instance; }
        }

        protected override void NetListener()
        {
            // 7937 is 31 * 256 + 1; every number below follows the same rule.
            AppNet.main.addCMD(7937u, Fun_31_1);
            AppNet.main.addCMD(7938u, Fun_31_2);
            AppNet.main.addCMD(7939u, Fun_31_3);
            AppNet.main.addCMD(7940u, Fun_31_4);
            AppNet.main.addCMD(7941u, Fun_31_5);
            AppNet.main.addCMD(7942u, Fun_31_6);
            AppNet.main.addCMD(7943u, Fun_31_7);
            AppNet.main.addCMD(7944u, Fun_31_8);
            AppNet.main.addCMD(7947u, Fun_31_11);
            AppNet.main.addCMD(7948u, Fun_31_12);
            AppNet.main.addCMD(7949u, Fun_31_13);
            AppNet.main.addCMD(7951u, Fun_31_15);
            AppNet.main.addCMD(7952u, Fun_31_16);
            AppNet.main.addCMD(7956u, Fun_31_20);
            AppNet.main.addCMD(7957u, Fun_31_21);
            AppNet.main.addCMD(7958u, Fun_31_22);
            AppNet.main.addCMD(7966u, Fun_31_30);
            AppNet.main.addCMD(7970u, Fun_31_34);
            AppNet.main.addCMD(7971u, Fun_31_35);
            AppNet.main.addCMD(7972u, Fun_31_36);
            AppNet.main.addCMD(7973u, Fun_31_37);
            AppNet.main.addCMD(7974u, Fun_31_38);
            AppNet.main.addCMD(7975u, Fun_31_39);
            AppNet.main.addCMD(7976u, Fun_31_40);
            AppNet.main.addCMD(7979u, Fun_31_43);
            AppNet.main.addCMD(7980u, Fun_31_44);
            AppNet.main.addCMD(7981u, Fun_31_45);
            AppNet.main.addCMD(7982u, Fun_31_46);
            AppNet.main.addCMD(7983u, Fun_31_47);
            AppNet.main.addCMD(7984u, Fun_31_48);
            AppNet.main.addCMD(7985u, Fun_31_49);
            AppNet.main.addCMD(7986u, Fun_31_50);
            AppNet.main.addCMD(7987u, Fun_31_51);
            AppNet.main.addCMD(7988u, Fun_31_52);
            AppNet.main.addCMD(7989u, Fun_31_53);
            AppNet.main.addCMD(7990u, Fun_31_54);
            AppNet.main.addCMD(7992u, Fun_31_56);
            AppNet.main.addCMD(7993u, Fun_31_57);
            AppNet.main.addCMD(7995u, Fun_31_59);
            AppNet.main.addCMD(7996u, Fun_31_60);
            AppNet.main.addCMD(7997u, Fun_31_61);
            AppNet.main.addCMD(7998u, Fun_31_62);
            AppNet.main.addCMD(8001u, Fun_31_65);
            AppNet.main.addCMD(8002u, Fun_31_66);
            AppNet.main.addCMD(8003u, Fun_31_67);
        }

        /// <summary>Closes the waiting view; false (and the error shown) for a failed reply.</summary>
        private bool Check(uint code)
        {
            // The waiting view closes before the code is checked, so failed replies close it too.
            Singleton<WaitingView>.Instance.CloseView();
            if (code != 0)
            {
                // The code is narrowed to ushort for the error lookup.
                ErrorCodeManager.ShowError((ushort)code);
                return false;
            }
            return true;
        }

        private void Fun_31_1(INetData data)
        {
            var msg = new GuildCreateMsg_31_1();
            msg.read(data.GetMemoryStream());
            // Creating a guild makes the player president; the name is left empty here.
            if (Check(msg.code)) mode.UpdateGuildId(msg.guildId, string.Empty, (byte)GuildPosition.President);
        }

        private void Fun_31_2(INetData data)
        {
            var msg = new GuildDisbandMsg_31_2();
            msg.read(data.GetMemoryStream());
            // Disbanding and quitting (Fun_31_4) both reset the player to guild 0 with no
            // position.
            if (Check(msg.code)) mode.UpdateGuildId(0, string.Empty, 0);
        }

        private void Fun_31_3(INetData data)
        {
            var msg = new GuildDealMsg_31_3();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateMemberManager(msg.roleId, msg.pos);
        }

        private void Fun_31_4(INetData data)
        {
            var msg = new GuildQuitMsg_31_4();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateGuildId(0, string.Empty, 0);
        }

        private void Fun_31_5(INetData data)
        {
            var msg = new GuildModifyAnnouncementMsg_31_5();
            msg.read(data.GetMemoryStream());
            // A changed announcement only closes the waiting view or shows the error.
            Check(msg.code);
        }

        private void Fun_31_6(INetData data)
        {
            var msg = new GuildBasicInfoMsg_31_6();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateGuildInfo(msg);
        }

        private void Fun_31_7(INetData data)
        {
            var msg = new GuildMemberListMsg_31_7();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateGuildMembers(msg);
        }

        private void Fun_31_8(INetData data)
        {
            var msg = new GuildOtherListMsg_31_8();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateOtherGuildList(msg);
        }

        private void Fun_31_11(INetData data)
        {
            var msg = new GuildApproveMsg_31_11();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) MessageManager.Show(LanguageManager.GetWord("GuildControl_100"));
        }

        private void Fun_31_12(INetData data)
        {
            var msg = new GuildApproveListMsg_31_12();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateVerifyList(msg.list);
        }

        private void Fun_31_13(INetData data)
        {
            var msg = new GuildHandleApproveMsg_31_13();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateVerify(msg.roleId);
        }

        private void Fun_31_15(INetData data)
        {
            var msg = new GuildLogMsg_31_15();
            msg.read(data.GetMemoryStream());
            // Check(0) always passes; it only closes the waiting view for replies that carry no
            // code.
            Check(0);
            mode.UpdateLogList(msg);
        }

        /// <summary>The player's guild changed: joined (position from the member list), renamed or left.</summary>
        private void Fun_31_16(INetData data)
        {
            var msg = new GuildChangeInfoMsg_31_16();
            msg.read(data.GetMemoryStream());
            // The known position is kept only when the guild id is unchanged; any other guild
            // starts as a normal member. Example: stored guild 5 as president and a push for guild
            // 5 keep president, while a push for 7 gives NormalMember.
            byte pos = MeVo.instance.guildId == msg.guildId ? MeVo.instance.guildPosition : (byte)GuildPosition.NormalMember;
            mode.UpdateGuildId(msg.guildId, msg.guildName, pos);
        }

        private void Fun_31_20(INetData data)
        {
            var msg = new GuildSearchByIdMsg_31_20();
            msg.read(data.GetMemoryStream());
            // A search by id yields one guild, wrapped as a one-item list for the shared result
            // update.
            if (Check(msg.code)) mode.UpdateFindGuild(new List<PGuildBase> { msg.guildInfo });
        }

        /// <summary>A hiring call went out; the own one changes the calls left.</summary>
        private void Fun_31_21(INetData data)
        {
            var msg = new GuildCallJoinMsg_31_21();
            msg.read(data.GetMemoryStream());
            // Only the player's own call asks for the hiring info again; calls by others just
            // close the waiting view.
            if (Check(msg.code) && msg.roleId == MeVo.instance.Id) mode.GetHiringInfo();
        }

        private void Fun_31_22(INetData data)
        {
            var msg = new GuildCallJoinInfoMsg_31_22();
            msg.read(data.GetMemoryStream());
            Check(0);
            mode.UpdateHiringInfo(msg.remainTime, msg.fundCost);
        }

        private void Fun_31_30(INetData data)
        {
            var msg = new GuildContributionMsg_31_30();
            msg.read(data.GetMemoryStream());
            // Pushes like this carry no code and leave the waiting view as it is.
            mode.UpdateContribution(msg.contribution);
        }

        private void Fun_31_34(INetData data)
        {
            var msg = new GuildMemberJoinMsg_31_34();
            msg.read(data.GetMemoryStream());
            mode.UpdateMembersJoin(msg.list);
        }

        private void Fun_31_35(INetData data)
        {
            var msg = new GuildMemberLeaveMsg_31_35();
            msg.read(data.GetMemoryStream());
            // If the player is among the leavers, the player's guild is cleared instead of
            // removing members from the list.
            if (msg.list.Contains(MeVo.instance.Id)) mode.UpdateGuildId(0, string.Empty, 0);
            else mode.UpdateMembersLeave(msg.list);
        }

        private void Fun_31_36(INetData data)
        {
            var msg = new GuildSkillInfoMsg_31_36();
            msg.read(data.GetMemoryStream());
            mode.UpdateSkillInfo(msg.list);
        }

        private void Fun_31_37(INetData data)
        {
            var msg = new GuildLearnSkillMsg_31_37();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateLearnSkill(msg.skillId, msg.nextId);
        }

        private void Fun_31_38(INetData data)
        {
            var msg = new GuildDevotionInfoMsg_31_38();
            msg.read(data.GetMemoryStream());
            mode.UpdateDevotion(msg.devotion, msg.totalDevotion);
        }

        private void Fun_31_39(INetData data)
        {
            var msg = new GuildPrayInfoMsg_31_39();
            msg.read(data.GetMemoryStream());
            mode.UpdatePrayInfo(msg);
        }

        /// <summary>A prayer changes the times used and the rank: both are asked for again.</summary>
        private void Fun_31_40(INetData data)
        {
            var msg = new GuildPrayMsg_31_40();
            msg.read(data.GetMemoryStream());
            // The prayer reply itself does not update the mode; it asks for the prayer info again.
            if (Check(msg.code)) mode.RequestPrayInfo();
        }

        private void Fun_31_43(INetData data)
        {
            var msg = new GuildUpdateDevotionMsg_31_43();
            msg.read(data.GetMemoryStream());
            // This push carries only the current devotion, so the one-argument overload is used.
            mode.UpdateDevotion(msg.devotion);
        }

        private void Fun_31_44(INetData data)
        {
            var msg = new GuildOneKeyApplyMsg_31_44();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateOnekeyApply(msg.appliedIds);
        }

        private void Fun_31_45(INetData data)
        {
            var msg = new GuildWelfareMsg_31_45();
            msg.read(data.GetMemoryStream());
            mode.UpdateGiftInfo(msg);
        }

        private void Fun_31_46(INetData data)
        {
            var msg = new GuildGetGiftMsg_31_46();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateGetGift(msg.count);
        }

        private void Fun_31_47(INetData data)
        {
            var msg = new GuildShakeInfoMsg_31_47();
            msg.read(data.GetMemoryStream());
            mode.UpdateLuckDiceInfo(msg);
        }

        private void Fun_31_48(INetData data)
        {
            var msg = new GuildShakeMsg_31_48();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateLuckDice(msg.count);
        }

        private void Fun_31_49(INetData data)
        {
            var msg = new GuildLvlUpMsg_31_49();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateLevelUp(msg.newLvl);
        }

        private void Fun_31_50(INetData data)
        {
            var msg = new GuildPresentBoxMsg_31_50();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdatePresentBox(msg.roleId);
        }

        private void Fun_31_51(INetData data)
        {
            var msg = new GuildStorageMsg_31_51();
            msg.read(data.GetMemoryStream());
            Check(0);
            mode.UpdateDepotItems(msg.list);
        }

        private void Fun_31_52(INetData data)
        {
            var msg = new GuildAuctionMsg_31_52();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateDepotAuction(msg.id);
        }

        private void Fun_31_53(INetData data)
        {
            var msg = new GuildBoxRoleMsg_31_53();
            msg.read(data.GetMemoryStream());
            Check(0);
            mode.UpdateMemberList(msg);
        }

        private void Fun_31_54(INetData data)
        {
            var msg = new GuildClearApplyListMsg_31_54();
            msg.read(data.GetMemoryStream());
            // Clearing the requests stores an empty list rather than asking for one.
            if (Check(msg.code)) mode.UpdateVerifyList(new List<PGuildApplyMember>());
        }

        private void Fun_31_56(INetData data)
        {
            var msg = new GuildRobberMapInfoMsg_31_56();
            msg.read(data.GetMemoryStream());
            mode.UpdateRobberMapInfo(msg);
        }

        private void Fun_31_57(INetData data)
        {
            var msg = new GuildRobberStateMsg_31_57();
            msg.read(data.GetMemoryStream());
            mode.UpdateRobberState(msg.state);
        }

        private void Fun_31_59(INetData data)
        {
            var msg = new GuildStorageDelMsg_31_59();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateDeleteDepotItem(msg.id);
        }

        private void Fun_31_60(INetData data)
        {
            var msg = new GuildBuyFundMsg_31_60();
            msg.read(data.GetMemoryStream());
            if (Check(msg.code)) mode.UpdateFund(msg.fund);
        }

        private void Fun_31_61(INetData data)
        {
            var msg = new GuildMineStateMsg_31_61();
            msg.read(data.GetMemoryStream());
            mode.UpdateMTaskState(msg.state, msg.restTime);
        }

        private void Fun_31_62(INetData data)
        {
            var msg = new GuildMineScoreMsg_31_62();
            msg.read(data.GetMemoryStream());
            mode.UpdateMTaskScore(msg.score);
        }

        private void Fun_31_65(INetData data)
        {
            var msg = new GuildDungeonPrayMsg_31_65();
            msg.read(data.GetMemoryStream());
            mode.UpdateAnimalPrayCount(msg.count);
        }

        private void Fun_31_66(INetData data)
        {
            var msg = new GuildChangeNameMsg_31_66();
            msg.read(data.GetMemoryStream());
            // After a rename the player's own guild base info is asked for again, so the new name
            // arrives through a later reply.
            if (Check(msg.code)) mode.GetGuildBaseInfo(MeVo.instance.guildId);
        }

        private void Fun_31_67(INetData data)
        {
            // No message body is read; the command alone tells the mode there are new join
            // requests.
            mode.UpdateNewApply();
        }
    }
}
