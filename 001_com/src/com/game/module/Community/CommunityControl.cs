/*
 * Client controller for the community zone. It registers decoders for server commands 19457 to
 * 19493, and no handler is registered for 19473 to 19475. Each decoder reads its message type and
 * passes the result to the CommunityMode singleton, or to ChatMode for shared posts. Public
 * request methods encode arguments with the matching Module_76 writer and send them through
 * AppNet.gameNet. Requests that open WaitingView rely on the handler with the same number
 * (Fun_76_1, _2, _21, _28, _32) to close it. Handlers that carry a code show the error and return
 * before any model update.
 */
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace com.game.module.Community
{
    /// <summary>
    /// Singleton controller built on BaseControl. It owns no state of its own; all zone data lives
    /// in CommunityMode, and this class only translates between it and the network.
    /// </summary>
    class CommunityControl : BaseControl<CommunityControl>
    {
        /// <summary>
        /// Show types carried by message 76_11. Fun_76_11 compares only against SHOW_TYPE_PHOTO.
        /// Share(ChatType) sends the literal 1, which equals SHOW_TYPE_SHARE.
        /// </summary>
        public const int SHOW_TYPE_SHARE = 1;
        public const int SHOW_TYPE_PHOTO = 2;    

        /// <summary>
        /// Each command id equals 76 × 256 plus the handler's suffix. For example, 19456 + 1 =
        /// 19457 maps to Fun_76_1 and 19456 + 37 = 19493 maps to Fun_76_37. Keep this pairing when
        /// adding commands.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(19457u, Fun_76_1);
            AppNet.main.addCMD(19458u, Fun_76_2);
            AppNet.main.addCMD(19459u, Fun_76_3);
            AppNet.main.addCMD(19460u, Fun_76_4);
            AppNet.main.addCMD(19461u, Fun_76_5);
            AppNet.main.addCMD(19462u, Fun_76_6);
            AppNet.main.addCMD(19463u, Fun_76_7);
            AppNet.main.addCMD(19464u, Fun_76_8);
            AppNet.main.addCMD(19465u, Fun_76_9);
            AppNet.main.addCMD(19466u, Fun_76_10);
            AppNet.main.addCMD(19467u, Fun_76_11);
            AppNet.main.addCMD(19468u, Fun_76_12);
            AppNet.main.addCMD(19469u, Fun_76_13);
            AppNet.main.addCMD(19470u, Fun_76_14);
            AppNet.main.addCMD(19471u, Fun_76_15);
            AppNet.main.addCMD(19472u, Fun_76_16);
            AppNet.main.addCMD(19476u, Fun_76_20);
            AppNet.main.addCMD(19477u, Fun_76_21);
            AppNet.main.addCMD(19478u, Fun_76_22);
            AppNet.main.addCMD(19479u, Fun_76_23);
            AppNet.main.addCMD(19480u, Fun_76_24);
            AppNet.main.addCMD(19481u, Fun_76_25);
            AppNet.main.addCMD(19482u, Fun_76_26);
            AppNet.main.addCMD(19483u, Fun_76_27);
            AppNet.main.addCMD(19484u, Fun_76_28);
            AppNet.main.addCMD(19485u, Fun_76_29);
            AppNet.main.addCMD(19486u, Fun_76_30);
            AppNet.main.addCMD(19487u, Fun_76_31);
            AppNet.main.addCMD(19488u, Fun_76_32);
            AppNet.main.addCMD(19489u, Fun_76_33);
            AppNet.main.addCMD(19490u, Fun_76_34);
            AppNet.main.addCMD(19491u, Fun_76_35);
            AppNet.main.addCMD(19492u, Fun_76_36);
            AppNet.main.addCMD(19493u, Fun_76_37);          
        }

        /// <summary>
        /// Announces a shared moment in chat. On success every receiver gets a chat line, and only
        /// the sharer also gets a pop-up notice.
        /// </summary>
        private void Fun_76_37(INetData data)
        {
            ZoneMomentsShowMsg_76_37 msg = new ZoneMomentsShowMsg_76_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (MeVo.instance.Id == msg.roleId)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_200"));
            }
            // Three localized fragments are concatenated before formatting, so together they must
            // contain placeholders {0} (the literal "ZoneMoment"), {1} (roleId) and {2}
            // (momentId). A missing or extra index in the texts makes string.Format throw or drop
            // the link data.
            string str = string.Format(LanguageManager.GetWord("CommunityControl_200") + ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("LoveControl_2300")) + LanguageManager.GetWord("CommunityControl_300"), "ZoneMoment", msg.roleId, msg.momentId);
            // The chat entry uses the sender's profile fields from the message, not local player
            // data. That way the line shows the sharer's icon, frame and bubble.
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, str, msg.chatType, msg.customIcon, true, msg.chatBeautify, msg.photoFrame, msg.chatBubble);
        }

        /// <summary>
        /// Moment detail reply for GetZoneMomentsDetail. Only the first list entry is used. An
        /// empty list on success is ignored without any update or message.
        /// </summary>
        private void Fun_76_36(INetData data)
        {
            ZoneMomentsDetailMsg_76_36 msg = new ZoneMomentsDetailMsg_76_36();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (msg.list.Count>0)
            {
                Singleton<CommunityMode>.Instance.UpdateZoneMomentsDetail(msg.list[0]);
            }
        }

        private void Fun_76_35(INetData data)
        {
            ZoneLikesInfoMsg_76_35 msg = new ZoneLikesInfoMsg_76_35();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_76_34(INetData data)
        {
            ZoneCommentsInfoMsg_76_34 msg = new ZoneCommentsInfoMsg_76_34();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// Follow list reply for GetFollowInfo. The message has no code check, so the whole decoded
        /// message goes straight to the model.
        /// </summary>
        private void Fun_76_33(INetData data)
        {
            ZoneFollowInfoMsg_76_33 msg = new ZoneFollowInfoMsg_76_33();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.UpdateFollowInfo(msg);
        }

        /// <summary>
        /// WaitingView is closed before decoding, so the spinner opened by SetFollow goes away even
        /// when the server returns an error code.
        /// </summary>
        private void Fun_76_32(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneFollowMsg_76_32 msg = new ZoneFollowMsg_76_32();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.OnFollow(msg.roleId);
        }

        /// <summary>
        /// A forwarded moment is stored through the same UpdateZoneMoments path as a newly posted
        /// one in Fun_76_22.
        /// </summary>
        private void Fun_76_31(INetData data)
        {
            ZoneForwardMomentsMsg_76_31 msg = new ZoneForwardMomentsMsg_76_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.UpdateZoneMoments(msg.moment);
        }

        /// <summary>
        /// A successful report changes no model state and only shows a confirmation text.
        /// </summary>
        private void Fun_76_30(INetData data)
        {
            ZoneMomentsReportMsg_76_30 msg = new ZoneMomentsReportMsg_76_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("CommunityControl_100"));
        }

        private void Fun_76_29(INetData data)
        {
            ZoneMomentsReadMsg_76_29 msg = new ZoneMomentsReadMsg_76_29();
            msg.read(data.GetMemoryStream()); 
        }

        /// <summary>
        /// Closes the spinner opened by MomentsGoto. It then forwards the whole message with no
        /// code check.
        /// </summary>
        private void Fun_76_28(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMomentsGotoMsg_76_28 msg = new ZoneMomentsGotoMsg_76_28();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnZoneMomentsGoto(msg);
        }

        private void Fun_76_27(INetData data)
        {
            ZoneReplyCommentTipsMsg_76_27 msg = new ZoneReplyCommentTipsMsg_76_27();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnReplyCommentTips(msg.tips);
        }

        /// <summary>
        /// Replies to comments and plain comments in Fun_76_25 both end in OnReplyComment with a
        /// moment id and comment. The model cannot tell the two apart from this call.
        /// </summary>
        private void Fun_76_26(INetData data)
        {
            ZoneReplyCommentMsg_76_26 msg = new ZoneReplyCommentMsg_76_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.OnReplyComment(msg.momentId, msg.comment);
        }

        private void Fun_76_25(INetData data)
        {
            ZoneCommentMsg_76_25 msg = new ZoneCommentMsg_76_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.OnReplyComment(msg.momentId, msg.comment);
        }

        /// <summary>
        /// A successful moment like passes only the moment id. The model works out the new like
        /// state itself.
        /// </summary>
        private void Fun_76_24(INetData data)
        {
            ZoneLikeMomentsMsg_76_24 msg = new ZoneLikeMomentsMsg_76_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.UpdateZoneLikeMoments(msg.momentId);
        }

        private void Fun_76_23(INetData data)
        {
            ZoneDelMomentsMsg_76_23 msg = new ZoneDelMomentsMsg_76_23();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.DelMoments(msg.momentId);
        }

        /// <summary>
        /// Closes WaitingView first, then on success stores the new moment. On failure no moment is
        /// added.
        /// </summary>
        private void Fun_76_22(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneAddMomentsMsg_76_22 msg = new ZoneAddMomentsMsg_76_22();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.UpdateZoneMoments(msg.moment);
        }

        /// <summary>
        /// Closes the spinner opened by GetZoneMoments. The page result is passed whole, with no
        /// code check.
        /// </summary>
        private void Fun_76_21(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMomentsMsg_76_21 msg = new ZoneMomentsMsg_76_21();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnZoneMoments(msg);
        }

        /// <summary>
        /// Only the cooldown value from the info reply is used. This reply belongs to
        /// GetZoneMomentsInfo.
        /// </summary>
        private void Fun_76_20(INetData data)
        {
            ZoneMomentsInfoMsg_76_20 msg = new ZoneMomentsInfoMsg_76_20();
            msg.read(data.GetMemoryStream());

            Singleton<CommunityMode>.Instance.OnCd(msg.cd);
        }

        /// <summary>
        /// Profile setters (birthday here, city in Fun_76_14, sex in Fun_76_13) update the model
        /// only from the server echo. The value shown is therefore the one the server returned, not
        /// the one sent.
        /// </summary>
        private void Fun_76_16(INetData data)
        {
            ZoneSetBirthdayMsg_76_16 msg = new ZoneSetBirthdayMsg_76_16();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.SetBirthday(msg.birthday);
        }

        /// <summary>
        /// Any arrival of this message sets the tip flag. Its payload is decoded but not inspected,
        /// and nothing here clears the flag.
        /// </summary>
        private void Fun_76_15(INetData data)
        {
            ZoneMessageTipsMsg_76_15 msg = new ZoneMessageTipsMsg_76_15();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.IsShowZoneMessageTip = true;
        }


        private void Fun_76_14(INetData data)
        {
            ZoneSetCityMsg_76_14 msg = new ZoneSetCityMsg_76_14();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.SetCity(msg.city);
        }

        private void Fun_76_13(INetData data)
        {
            ZoneSetSexMsg_76_13 msg = new ZoneSetSexMsg_76_13();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.SetSex(msg.sex);
        }

        private void Fun_76_12(INetData data)
        {
            ZoneLogMsg_76_12 msg = new ZoneLogMsg_76_12();
            msg.read(data.GetMemoryStream());

        }

        /// <summary>
        /// Posts a zone share to chat. The default text links to "love_view" with the roleId. For
        /// showType 2 (SHOW_TYPE_PHOTO) it is replaced by a photo text and the self notice is
        /// skipped. For example, showType 1 from the local player produces the default text plus a
        /// pop-up, while showType 2 produces the photo text only.
        /// </summary>
        private void Fun_76_11(INetData data)
        {
            ZoneShowMsg_76_11 msg = new ZoneShowMsg_76_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            string str = string.Format(LanguageManager.GetWord("LoveControl_100") + ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("LoveControl_2300")) + LanguageManager.GetWord("LoveControl_2400"), "love_view", msg.roleId);
            if (msg.showType==SHOW_TYPE_PHOTO)
            {
                // In this format {0} is "love_view", {1} is roleId and {2} is the already coloured
                // link word. The localized text must place all three.
                str = string.Format( LanguageManager.GetWord("LoveControl_2500"),"love_view",msg.roleId,ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("LoveControl_2600")));
            }else if (MeVo.instance.Id == msg.roleId)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_200"));
            }

            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, str, msg.chatType,
                msg.customIcon, true, msg.chatBeautify, msg.photoFrame, msg.chatBubble);
        }

        /// <summary>
        /// A successful settings reply has no effect here. Only a failure shows an error.
        /// </summary>
        private void Fun_76_10(INetData data)
        {
            ZoneMessageSettingMsg_76_10 msg = new ZoneMessageSettingMsg_76_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// Removes the message by the id the server echoes back, only after a successful code.
        /// </summary>
        private void Fun_76_9(INetData data)
        {
            ZoneDeleteMessageMsg_76_9 msg = new ZoneDeleteMessageMsg_76_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.DelMessage(msg.id);
        }

        private void Fun_76_8(INetData data)
        {
            ZoneShakeMsg_76_8 msg = new ZoneShakeMsg_76_8();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// The gift count from the server is applied without a code check.
        /// </summary>
        private void Fun_76_7(INetData data)
        {
            ZonePlaceGiftMsg_76_7 msg = new ZonePlaceGiftMsg_76_7();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.UpdateGift(msg.num);
        }

        /// <summary>
        /// On success the server's copy of the new message is stored, not the text that
        /// AddZoneMessage sent.
        /// </summary>
        private void Fun_76_6(INetData data)
        {
            ZoneLeaveMessageMsg_76_6 msg = new ZoneLeaveMessageMsg_76_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.UpdateMessage(msg.message);
        }

        private void Fun_76_5(INetData data)
        {
            ZoneLikeMsg_76_5 msg = new ZoneLikeMsg_76_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.UpdateZoneLike(msg);
        }

        private void Fun_76_4(INetData data)
        {
            ZoneNoteMsg_76_4 msg = new ZoneNoteMsg_76_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CommunityMode>.Instance.OnNote(msg.info);
        }

        /// <summary>
        /// The enter reply only surfaces errors. Success changes nothing here.
        /// </summary>
        private void Fun_76_3(INetData data)
        {
            ZoneEnterMsg_76_3 msg = new ZoneEnterMsg_76_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != ErrorCodeType.GlobalReturn_OK)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

        }
        /// <summary>
        /// Closes the spinner opened by GetMsg, then hands the page to the model.
        /// </summary>
        private void Fun_76_2(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMessageMsg_76_2 msg = new ZoneMessageMsg_76_2();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnMessage(msg);
        }

        /// <summary>
        /// Closes the spinner opened by GetInfo. OnInfo is also called directly by GetInfo's cached
        /// path, so it must handle both a fresh message and the cached MyInfo object.
        /// </summary>
        private void Fun_76_1(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            ZoneInfoMsg_76_1 msg = new ZoneInfoMsg_76_1();
            msg.read(data.GetMemoryStream());

            Singleton<CommunityMode>.Instance.OnInfo(msg);
        }

        /// <summary>
        /// A server request is sent when roleId is another player, or when it is the local player
        /// and MyInfo is still null. Otherwise the cached record is refreshed from local data and
        /// shown without network traffic. For example, the first visit to one's own zone sends
        /// write_76_1, and a later visit takes the else branch, so no spinner opens.
        /// </summary>
        public void GetInfo(ulong roleId)
        {
            if ((Singleton<CommunityMode>.Instance.MyInfo==null && roleId==MeVo.instance.Id)||( roleId!=MeVo.instance.Id))
            {
                Singleton<WaitingView>.Instance.OpenView();
                MemoryStream msg = Module_76.write_76_1(roleId);
                AppNet.gameNet.send(msg);
            }
            else
            {
                // These fields can change outside the zone module (guild, level, partner,
                // flowers), so they are copied from local sources into MyInfo before reuse. Level
                // is cast to ushort and would wrap above 65535.
                Singleton<CommunityMode>.Instance.MyInfo.guildName = MeVo.instance.guildName;
                Singleton<CommunityMode>.Instance.MyInfo.lvl = (ushort)MeVo.instance.Level;
                Singleton<CommunityMode>.Instance.MyInfo.loveId = MeVo.instance.loveId;
                Singleton<CommunityMode>.Instance.MyInfo.loveName = MeVo.instance.loveName;
                Singleton<CommunityMode>.Instance.MyInfo.flower = Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.MyFlowerCount;
                Singleton<CommunityMode>.Instance.OnInfo(Singleton<CommunityMode>.Instance.MyInfo);
            }
        }
        /// <summary>
        /// Fire-and-forget request. The model changes only when Fun_76_13 receives the server echo.
        /// </summary>
        public void SetSex(byte sex)
        {
            MemoryStream msg = Module_76.write_76_13(sex);
            AppNet.gameNet.send(msg);
        }

        public void SetCity(uint city)
        {
            MemoryStream msg = Module_76.write_76_14(city);
            AppNet.gameNet.send(msg);
        }

        public void Setbirthday(uint birthday)
        {
            MemoryStream msg = Module_76.write_76_16(birthday);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Opens WaitingView before sending. Fun_76_21 closes it when the page arrives.
        /// </summary>
        public void GetZoneMoments(byte tag,ushort page)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream msg = Module_76.write_76_21(tag,page);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Sends a comment on a moment with writer 76_25. The success path in Fun_76_25 feeds
        /// OnReplyComment.
        /// </summary>
        public void RepZoneComment(uint momentId,string content)
        {
            MemoryStream msg = Module_76.write_76_25(momentId,content);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Uses writer 76_26 for replying to a comment. It shares the OnReplyComment path in
        /// Fun_76_26.
        /// </summary>
        public void RepZoneRepComment(uint rep_momentId, string content)
        {
            MemoryStream msg = Module_76.write_76_26(rep_momentId, content);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Despite the name, this posts a new moment with text and picture list through writer
        /// 76_22. No WaitingView is opened here.
        /// </summary>
        public void AddZoneComment(string content, List<string> pictures)
        {
            MemoryStream msg = Module_76.write_76_22(content,pictures);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Leaves a message on roleId's zone. Fun_76_6 stores the server's copy on success.
        /// </summary>
        public void AddZoneMessage(ulong roleId,uint id, string content)
        {
            MemoryStream msg = Module_76.write_76_6(roleId, id, content);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Likes a player's zone, as opposed to Like(uint), which likes a single moment.
        /// </summary>
        public void ZoneLike(ulong roleId)
        {
            MemoryStream msg = Module_76.write_76_5(roleId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Opens WaitingView. Fun_76_2 closes it, and the page size is limited to a byte.
        /// </summary>
        public void GetMsg(ulong roleId,byte page)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream msg = Module_76.write_76_2(roleId,page);
            AppNet.gameNet.send(msg);
        }
        public void Like(uint momentId)
        {
            MemoryStream msg = Module_76.write_76_24(momentId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Fun_76_7 applies the returned count, not the num sent here.
        /// </summary>
        public void AddGift(uint num)
        {
            MemoryStream msg = Module_76.write_76_7(num);
            AppNet.gameNet.send(msg);
        }
        public void Shake()
        {
            MemoryStream msg = Module_76.write_76_8();
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Requests reply tips, which Fun_76_27 passes to OnReplyCommentTips.
        /// </summary>
        public void GetReplyCommentTips()
        {
            MemoryStream msg = Module_76.write_76_27();
            AppNet.gameNet.send(msg);
        }
        public void SetNote(string info)
        {
            MemoryStream msg = Module_76.write_76_4(info);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// The local list is not touched until Fun_76_23 confirms the deletion by moment id.
        /// </summary>
        public void DelMoments(uint momentId)
        {
            MemoryStream msg = Module_76.write_76_23(momentId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Sends a report with a reason byte and free text. Success only shows a confirmation in
        /// Fun_76_30.
        /// </summary>
        public void ReportMoments(uint momentId,byte reason,string content)
        {
            MemoryStream msg = Module_76.write_76_30(momentId, reason,content);
            AppNet.gameNet.send(msg);
        }
        public void MomentsRead(uint momentId)
        {
            MemoryStream msg = Module_76.write_76_29(momentId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Opens WaitingView. Fun_76_28 closes it when the jump result arrives.
        /// </summary>
        public void MomentsGoto(ulong roleId,ushort page)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream msg = Module_76.write_76_28(roleId,page);
            AppNet.gameNet.send(msg);
        }
        public void DelMessage(uint id)
        {
            MemoryStream msg = Module_76.write_76_9(id);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// This overload shares the zone itself with show type 1. The chat text is built in
        /// Fun_76_11 when the server broadcasts it.
        /// </summary>
        public void Share(ChatType type)
        {
            MemoryStream msg = Module_76.write_76_11((byte)type,1);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Forwards a moment with extra text. Fun_76_31 stores the resulting moment like a new
        /// post.
        /// </summary>
        public void Forward(uint momentId, string content)
        {
            MemoryStream msg = Module_76.write_76_31(momentId, content);
            AppNet.gameNet.send(msg);
        }
        public void GetFollowInfo(ushort page)
        {
            MemoryStream msg = Module_76.write_76_33(page);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Opens WaitingView, which Fun_76_32 closes before checking the result code.
        /// </summary>
        public void SetFollow(ulong roleId)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream msg = Module_76.write_76_32(roleId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Requests one moment's detail. Fun_76_36 uses only the first returned entry.
        /// </summary>
        public void GetZoneMomentsDetail(uint momentId)
        {
            MemoryStream msg = Module_76.write_76_36(momentId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Overload for sharing a specific moment. The chat announcement comes back through
        /// Fun_76_37 with a ZoneMoment link.
        /// </summary>
        public void Share(ChatType type,uint momentId)
        {
            MemoryStream msg = Module_76.write_76_37((byte)type,momentId);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// Requests zone moment info. Only its cooldown is used by Fun_76_20.
        /// </summary>
        public void GetZoneMomentsInfo()
        {
            MemoryStream msg = Module_76.write_76_20();
            AppNet.gameNet.send(msg);
        }
    }
}
