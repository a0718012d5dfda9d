/*
 * Registers the module 12 reply handlers for the box list, new mail counts, the notice list and
 * notice content, and sends the notice list request. 3073 is 12_1, 3078 is 12_6, 3081 is 12_9 and
 * 3082 is 12_10.
 */
using com.game.module.test;
using com.net.interfaces;
using Proto;
using System.IO;

namespace com.game.module.Mail
{
    /// <summary>
    /// Maps module 12 replies (12_n is command 3072 + n) to MailMode and sends the mail requests.
    /// A reply with an error code leaves the mode as it was.
    /// </summary>
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3073, Fun_12_1);
            AppNet.main.addCMD(3078, Fun_12_6);
            AppNet.main.addCMD(3081, Fun_12_9);
            AppNet.main.addCMD(3082, Fun_12_10);
        }

        private void Fun_12_1(INetData data)
        {
            MailGetBoxListMsg_12_1 msg = new MailGetBoxListMsg_12_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                return;
            }
            // Replaces the mode's box with the reply's count and list; the mode then raises
            // UPDATE_BOX.
            Singleton<MailMode>.Instance.UpdateBoxList(msg.totalCount, msg.mailList);
        }

        private void Fun_12_6(INetData data)
        {
            MailNewMailInformMsg_12_6 msg = new MailNewMailInformMsg_12_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                return;
            }
            // These counts drive the main view's tip icon through
            // MailMode.ShowMainViewSmallIconTips.
            Singleton<MailMode>.Instance.UpdateNewMail(msg.normalCount, msg.guildCount);
        }

        private void Fun_12_9(INetData data)
        {
            MailNoticeInfoMsg_12_9 msg = new MailNoticeInfoMsg_12_9();
            msg.read(data.GetMemoryStream());
            // No code check here: every notice list reply rebuilds the notices, all marked unread.
            Singleton<MailMode>.Instance.UpdateNotices(msg.list);
        }

        private void Fun_12_10(INetData data)
        {
            MailGetNoticeContentMsg_12_10 msg = new MailGetNoticeContentMsg_12_10();
            msg.read(data.GetMemoryStream());
            // The mode caches this content and marks that notice read.
            Singleton<MailMode>.Instance.UpdateNoticeContent(msg.id, msg.content);
        }

        public void Send_12_9()
        {
            // The reply arrives in Fun_12_9.
            MemoryStream stream = Module_12.write_12_9();
            AppNet.gameNet.send(stream);
        }
    }
}
