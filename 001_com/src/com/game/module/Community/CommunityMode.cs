using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Proto;
using PCustomDataType;
namespace com.game.module.Community {
    class CommunityMode: BaseMode<CommunityMode> {
        public bool IsShowZoneMessageTip = false;
        public bool IsReplyCommentTips;
        /// <summary>
        /// Each code below is the first argument of a DataUpdateWithParam call in this class; the
        /// second argument is the object that changed, which differs per code.
        /// </summary>
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_SEX = 2;
        public const byte UPDATE_BIRTHDAY = 3;
        public const byte UPDATE_CITY = 4;
        public const byte UPDATE_ZONEMOMENTS = 5;
        public const byte UPDATE_MESSAGE = 6;
        public const byte UPDATE_REPLY_COMMENT_TIPS = 7;
        public const byte UPDATE_NOTE = 8;
        public const byte UPDATE_ZONE_MOMENT_COMMENT_ONE = 9;
        public const byte UPDATE_HOT = 10;
        public const byte UPDATE_GIFT = 11;
        public const byte UPDATE_FOLLOW = 12;
        public const byte UPDATE_ZONEMOMENT = 13;
        public const byte UPDATE_HEADICON_AFTER_SET = 14;
        public const byte UPDATE_HEADICON_FAIL_RETURN = 15;
        /// <summary>
        /// Info is the profile currently on screen; MyInfo is only replaced when a received
        /// profile's roleId equals the local player's id.
        /// </summary>
        public ZoneInfoMsg_76_1 Info;
        public ZoneInfoMsg_76_1 MyInfo;
        SysPriceVo priceVo;
        /// <summary>
        /// A max page of 0 means no reply has arrived for the current feed yet, and the paging
        /// check treats that as "fetch".
        /// </summary>
        public ushort momentsurPage;
        public ushort momentsMaxPage;
        /// <summary>
        /// Selects the moments feed: values below 10 are sent as a byte tag to GetZoneMoments,
        /// larger values are sent as a role id to MomentsGoto.
        /// </summary>
        ulong curTag = 0;
        /// <summary>
        /// momentsMsg accumulates every loaded page of the current feed; MyMomentsMsg holds the
        /// first page received for tag 1.
        /// </summary>
        ZoneMomentsMsg_76_21 momentsMsg;
        public ZoneMomentsMsg_76_21 MyMomentsMsg;
        public ulong RoleId;
        List<PZoneMessage> messagelist = new List<PZoneMessage>();
        public byte messageCurPage;
        public byte messageMaxPage;
        /// <summary>
        /// Role whose messages are being paged; changing it restarts paging at page 1.
        /// </summary>
        ulong curId;
        public List<PZoneMoment> zoneMomentCommentTips = new List<PZoneMoment>();
        public ushort followPage;
        public ushort followMaxPage;
        public List<PZoneMomentFollow> followInfo = new List<PZoneMomentFollow>();
        /// <summary>
        /// Absolute time on the Time.realtimeSinceStartup clock at which the cooldown ends.
        /// </summary>
        public float cdTime;
        public uint GetGiftPrice() {
            // The price row is looked up once and cached; later calls reuse it and return its
            // first diam entry.
            priceVo = priceVo ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4706);
            return priceVo.diam[0];
        }
        /// <summary>
        /// 函数发送刷新界面信息
        /// </summary>
        /// <param name="msg"></param>
        internal void OnInfo(ZoneInfoMsg_76_1 msg) {
            this.Info = msg;
            if (msg.roleId == MeVo.instance.Id) {
                this.MyInfo = msg;
            }
            this.DataUpdateWithParam(UPDATE_INFO, msg);
        }
        /// <summary>
        /// 函数设置性别
        /// </summary>
        /// <param name="sex"></param>
        internal void SetSex(byte sex) {
            this.Info.sex = sex;
            this.DataUpdateWithParam(UPDATE_SEX, sex);
        }
        /// <summary>
        /// 函数设置生日
        /// </summary>
        /// <param name="birthday"></param>
        internal void SetBirthday(uint birthday) {
            this.Info.birthday = birthday;
            this.DataUpdateWithParam(UPDATE_BIRTHDAY, birthday);
        }
        /// <summary>
        /// 函数设置城市
        /// </summary>
        /// <param name="city"></param>
        internal void SetCity(uint city) {
            this.Info.city = city;
            this.DataUpdateWithParam(UPDATE_CITY, city);
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void ClearData() {
            momentsurPage = 0;
            momentsMaxPage = 0;
            curTag = 0;
            momentsMsg = null;
            messageCurPage = 0;
            messageMaxPage = 0;
            messagelist.Clear();
        }
        /// <summary>
        /// 获取下一页
        /// </summary>
        public void GetNextZoneMomentsPage(ulong tag) {
            // o keeps the tag as passed in; a tag of 0 means "continue the current feed", e.g.
            // curTag 3 with tag 0 stays on feed 3 without resetting.
            ulong o =tag;
            if (tag == 0) {
                tag = curTag;
            }
            // Switching feeds sets the page back to 0 so the request below asks for page 1.
            if (curTag != tag) {
                 momentsurPage = 0;
                curTag = tag;
            } 
            // Example: on page 2 of 3, page 3 is requested; on page 3 of 3 nothing is sent.
            if (momentsurPage < momentsMaxPage || momentsMaxPage == 0) {
                momentsurPage++;
                if (curTag < 10) {
                    CommunityControl.Instance.GetZoneMoments((byte)curTag, momentsurPage);
                } else {
                    CommunityControl.Instance.MomentsGoto(curTag, momentsurPage);
                }
            }
            // When tag 1 was asked for explicitly and this is page 1, the cached MyMomentsMsg is
            // also fed through OnZoneMoments at once, in addition to the request just sent.
            if (o > 0 && tag == 1)
                if (momentsurPage == 1)
                    if (MyMomentsMsg != null) {
                        OnZoneMoments(MyMomentsMsg);
                    }
        }
        /// <summary>
        /// 说说详情
        /// </summary>
        /// <param name="msg"></param>
        internal void OnZoneMoments(ZoneMomentsMsg_76_21 msg) {
            RoleId = MeVo.instance.Id;
            momentsurPage = msg.page;
            momentsMaxPage = msg.pageSum;
            // A first page, or the first reply at all, replaces the stored feed. For the tag 1
            // first page, MyMomentsMsg keeps the message as received, and momentsMsg gets a copy
            // with its own list so later appends do not grow MyMomentsMsg's list.
            if (momentsMsg == null || msg.page == 1) {
                momentsMsg = msg;
                if (msg.tag == 1 && msg.page == 1) {
                    MyMomentsMsg = msg;
                    momentsMsg = new ZoneMomentsMsg_76_21();
                    momentsMsg.tag = msg.tag;
                    momentsMsg.list = new List<PZoneMoment>(msg.list);
                    momentsMsg.page = msg.page;
                    momentsMsg.pageSum = msg.pageSum;
                }
            } else {
                // Later pages are appended, e.g. 10 items from page 1 plus 10 from page 2 give 20.
                momentsMsg.list.AddRange(msg.list);
                momentsMsg.page = msg.page;
                momentsMsg.pageSum = msg.pageSum;
            }
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }
        /// <summary>
        /// 更新说说
        /// </summary>
        /// <param name="list"></param>
        internal void UpdateZoneMoments(List<PZoneMoment> list) {
            if (momentsMsg == null) {
                return;
            }
            // Only feed tags 1 and 255 take new moments; 255 is set by OnZoneMomentsGoto when the
            // feed is the player's own. New items go in front, and the passed list object becomes
            // the stored list.
            if (momentsMsg.tag == 1 || momentsMsg.tag == 255) {
                list.AddRange(momentsMsg.list);
                momentsMsg.list = list;
                CommunityDynamicsView.Instance.CloseSend();
                DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
                CommunityDynamicsView.Instance.CloseSend();
            } else if (CommunityView.Instance.IsOpened) {//判断是否打开点赞超时打开自己的界面
                CommunityView.Instance.OnDongTai();
            }
        }
        /// <summary>
        /// 更新评论
        /// </summary>
        /// <param name="list"></param>
        internal void UpdateMessage(List<PZoneMessage> list) {
            // New messages are put in front of the loaded ones, and the caller's list object
            // becomes the stored list.
            list.AddRange(messagelist);
            messagelist = list;
            DataUpdateWithParam(UPDATE_MESSAGE, messagelist);
        }
        /// <summary>
        /// 获取下一页
        /// </summary>
        public void GetNextMessagePage(ulong roleId) {
            if (curId != roleId) {
                messageCurPage = 0;
                curId = roleId;
            }
            if (messageCurPage < messageMaxPage || messageMaxPage == 0) {
                // The pre-increment sends the next page number, page 1 after a reset; a max of 0
                // means no reply yet, so a request is still made.
                CommunityControl.Instance.GetMsg(roleId, ++messageCurPage);
            }
        }
        /// <summary>
        /// 评论
        /// </summary>
        /// <param name="msg"></param>
        internal void OnMessage(ZoneMessageMsg_76_2 msg) {
            messageCurPage = msg.page;
            messageMaxPage = msg.pageSum;
            // Page 0 or 1 from the server resets the list; any other page is appended.
            if (messageCurPage <= 1) {
                messagelist.Clear();
            }
            messagelist.AddRange(msg.message);
            DataUpdateWithParam(UPDATE_MESSAGE, messagelist);
        }
        /// <summary>
        /// 函数更新文字点赞
        /// </summary>
        /// <param name="momentId"></param>
        internal void UpdateZoneLikeMoments(uint momentId) {
            if (momentsMsg == null) {
                return;
            }
            // The local player is added to a moment's like list only once; a later call finds the
            // entry and does nothing, with no update or message.
            PZoneMoment zm = momentsMsg.list.Find(m => m.id == momentId);
            if (zm != null) {
                PZoneMomentRole role = zm.like.Find(l => l.id == MeVo.instance.Id);
                if (role == null) {
                    PZoneMomentRole msgRole = new PZoneMomentRole();
                    msgRole.id = MeVo.instance.Id;
                    msgRole.name = MeVo.instance.Name;
                    msgRole.servId = (ushort)MeVo.instance.servId;
                    zm.like.Add(msgRole);
                    zm.likeNum++;
                    DataUpdateWithParam(UPDATE_ZONE_MOMENT_COMMENT_ONE, zm);
                    global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("CommunityMode_100"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
                }
            }
        }
        /// <summary>
        /// 回复动态
        /// </summary>
        /// <param name="tips"></param>
        internal void OnReplyCommentTips(List<PZoneMoment> tips) {
            // Merge rule: old tips whose id appears in the new batch are dropped, and the
            // remaining old tips follow the new ones. Example: old [A,B] and new [B',C] give
            // [B',C,A].
            if (zoneMomentCommentTips == null) {
                zoneMomentCommentTips = tips;
            } else {
                for (int i = 0; i < tips.Count; i++) {
                    PZoneMoment pz = zoneMomentCommentTips.Find(pz2 => pz2.id == tips[i].id);
                    if (pz != null) {
                        zoneMomentCommentTips.Remove(pz);
                    }
                }
                tips.AddRange(zoneMomentCommentTips);
            }
            zoneMomentCommentTips = tips;
            // The flag is true exactly when at least one tip remains after the merge.
            IsReplyCommentTips = zoneMomentCommentTips.Count > 0;
            DataUpdateWithParam(UPDATE_REPLY_COMMENT_TIPS, zoneMomentCommentTips);
        }
        /// <summary>
        /// 修改简介
        /// </summary>
        /// <param name="note"></param>
        internal void OnNote(string note) {
            this.Info.note = note;
            DataUpdateWithParam(UPDATE_NOTE, note);
        }
        /// <summary>
        /// 回复评论
        /// </summary>
        /// <param name="cId"></param>
        /// <param name="list"></param>
        internal void OnReplyComment(uint cId, List<PZoneMomentComment> list) {
            // The replies are appended to the moment, but commentNum goes up by one however many
            // items the list holds.
            PZoneMoment zm = momentsMsg.list.Find(z => z.id == cId);
            if (zm != null) {
                zm.comments.AddRange(list);
                zm.commentNum++;
                CommunityReplyView.Instance.BackToDynamics();
                DataUpdateWithParam(UPDATE_ZONE_MOMENT_COMMENT_ONE, zm);
            }
        }
        /// <summary>
        /// 删除说说
        /// </summary>
        /// <param name="momentId"></param>
        internal void DelMoments(uint momentId) {
            // Every moment with that id is removed from the loaded feed.
            momentsMsg.list.RemoveAll(z => z.id == momentId);
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }
        /// <summary>
        /// 跳转说说
        /// </summary>
        /// <param name="msg"></param>
        internal void OnZoneMomentsGoto(ZoneMomentsGotoMsg_76_28 msg) {
            momentsurPage = msg.page;
            momentsMaxPage = msg.pageSum;
            // curTag becomes the role id, so a later GetNextZoneMomentsPage(0) keeps paging this
            // role's feed, through MomentsGoto when the id is 10 or more.
            ulong o =this.RoleId = this.curTag = msg.roleId;
            momentsMsg = new ZoneMomentsMsg_76_21();
            // 255 marks the player's own feed so UpdateZoneMoments will accept new items for it;
            // another role's feed gets 0.
            momentsMsg.tag = (msg.roleId == MeVo.instance.Id) ? (byte)255 : (byte)0;
            momentsMsg.list = msg.list;
            momentsMsg.page = msg.page;
            momentsMsg.pageSum = msg.pageSum;
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }
        /// <summary>
        /// 操作成功删除弹幕
        /// </summary>
        /// <param name="mId"></param>
        internal void DelMessage(uint mId) {
            messagelist.RemoveAll(m => m.id == mId);
            DataUpdateWithParam(UPDATE_MESSAGE, messagelist);
        }
        /// <summary>
        /// 函数更新图片点赞
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateZoneLike(ZoneLikeMsg_76_5 msg) {
            // Hot value and gift count are only applied when a profile is loaded.
            if (Info == null) {
                return;
            }
            this.Info.hot = msg.hot;
            this.Info.giftNum = msg.giftNum;
            DataUpdateWithParam(UPDATE_HOT, Info);
        }

        internal void UpdateGift(uint gift) {
            this.Info.giftNum = gift;
            DataUpdateWithParam(UPDATE_GIFT, gift);
        }
        public string GetPZoneMomentRoleName(PZoneMomentRole role)
        {
            return GetPZoneMomentRoleName( role.name, role.servId );
        }

        public string GetPZoneMomentRoleName(string roleName, uint servId)
        {
            // A role from another server gets its server in brackets, e.g. name "Ann" on server 12
            // seen from server 5 becomes "Ann(S12)"; on the same server the name is unchanged.
            return roleName + ((servId == MeVo.instance.servId) ? string.Empty : "(S" + servId + ")");
        }
        static Predicate<PZoneMomentRole> ctf;
        /// <summary>
        /// 函数更新关注信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateFollowInfo(ZoneFollowInfoMsg_76_33 msg) {
            followPage = msg.page;
            followMaxPage = msg.pageSum;
            // A first page, or an empty list, replaces the follow list; other pages are appended.
            // No data update is raised here.
            if (followInfo.Count == 0 || msg.page == 1) {
                followInfo = msg.list;
            } else {
                followInfo.AddRange(msg.list);
            }
        }
        /// <summary>
        /// 获取下一页
        /// </summary>
        public void GetNextFollowInfo() {
            // Unlike the moments and messages paging, nothing is requested while followMaxPage is
            // still 0.
            if (followPage < followMaxPage) {
                followPage++;
                CommunityControl.Instance.GetFollowInfo(followPage);
            }
        }
        /// <summary>
        /// 函数关注
        /// </summary>
        /// <param name="roleId"></param>
        public void OnFollow(ulong roleId) {
            // The flag flips only for the profile on screen; 1 becomes 0 and any other value
            // becomes 1.
            if (roleId == this.Info.roleId) {
                this.Info.isFollow = (byte)((this.Info.isFollow == 1) ? 0 : 1);
                DataUpdateWithParam(UPDATE_FOLLOW, Info);
            }
        }
        /// <summary>
        /// 刷新说说
        /// </summary>
        /// <param name="pZoneMoment"></param>
        public void UpdateZoneMomentsDetail(PZoneMoment pZoneMoment) {
            DataUpdateWithParam(UPDATE_ZONEMOMENT, pZoneMoment);
        }
        /// <summary>
        /// cd回调
        /// </summary>
        /// <param name="cd"></param>
        public void OnCd(ushort cd) {
            // Example: realtime 100.5 and cd 30 give cdTime 130.5, and the cooldown lasts until
            // the realtime clock passes that value.
            cdTime = Time.realtimeSinceStartup + cd;
        }
    }
}
