/*
 * Holds mailbox contents, unread mail counts and notices. Each is changed only by the Update
 * methods that MailControl calls, and each change raises its own UPDATE_* code to listeners. The
 * tip state is derived from the data: it is on when there are unread mails or any unread notice.
 */
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;

namespace com.game.module.Mail
{
    /// <summary>
    /// Mail box and system notices (gong gao) of module 12; views listen with UPDATE_* codes.
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public const int UPDATE_BOX = 1;
        public const int UPDATE_NEW_MAIL = 2;
        public const int UPDATE_NOTICE = 3;
        public const int UPDATE_NOTICE_CONTENT = 4;
        /// <summary>
        /// StartTips raises this code without changing any data.
        /// </summary>
        public const int UPDATE_TIPS = 5;

        public MailBoxListVo MailBox = new MailBoxListVo();
        public List<MailNotice> NoticeList = new List<MailNotice>();
        /// <summary>
        /// Notice content keyed by notice id, filled as UpdateNoticeContent replies arrive.
        /// </summary>
        public Dictionary<uint, string> NoticeContent = new Dictionary<uint, string>();
        public byte normalCount;
        public byte guildCount;

        /// <summary>
        /// True until the notices have been shown once after entering the world.
        /// </summary>
        public bool IsFirst = true;

        /// <summary>
        /// Notices the player has not read yet open the mail view on the first entry.
        /// </summary>
        public bool IsOpenFirstGongGao
        {
            get { return NoticeList.Exists(n => !n.isRead); }
        }

        public bool ShowMainViewSmallIconTips
        {
            // The two bytes add as int, so 255 + 1 gives 256 rather than wrapping to 0. For
            // example, 0 normal and 2 guild mails gives true.
            get { return normalCount + guildCount > 0; }
        }

        public override bool ShowTips
        {
            get { return ShowMainViewSmallIconTips || IsOpenFirstGongGao; }
        }

        public void StartTips()
        {
            DataUpdate(UPDATE_TIPS);
        }

        public void GetGongGaoInfo()
        {
            // The reply reaches UpdateNotices through MailControl.
            Singleton<MailControl>.Instance.Send_12_9();
        }

        public void UpdateBoxList(byte totalCount, List<PMailBasicInfo> list)
        {
            MailBox.TotalCount = totalCount;
            // The given list reference is stored as it is.
            MailBox.MailList = list;
            DataUpdate(UPDATE_BOX);
        }

        public void UpdateNewMail(byte normal, byte guild)
        {
            normalCount = normal;
            guildCount = guild;
            DataUpdate(UPDATE_NEW_MAIL);
        }

        public void UpdateNotices(List<PMailNotice> list)
        {
            // Every new list starts unread, so a notice read earlier counts as unread again after
            // a refresh. IsOpenFirstGongGao is then true whenever any notice exists.
            NoticeList.Clear();
            foreach (PMailNotice p in list)
            {
                NoticeList.Add(new MailNotice(p, false));
            }
            DataUpdate(UPDATE_NOTICE);
        }

        public void UpdateNoticeContent(uint id, string content)
        {
            // Content for an id that is not in NoticeList is still cached, and a repeated id
            // overwrites the earlier content.
            NoticeContent[id] = content;
            MailNotice notice = NoticeList.Find(n => n.id == id);
            if (notice != null)
            {
                notice.isRead = true;
            }
            DataUpdate(UPDATE_NOTICE_CONTENT);
        }
    }
}
