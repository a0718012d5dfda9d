/*
 * Shows MailMode's notice titles and the mail count. It refreshes when opened and on every mode
 * update, whatever the update code.
 */
using com.game.module.test;
using System.Text;

namespace com.game.module.Mail
{
    /// <summary>
    /// Mail and notice window: lists the system notices MailMode holds and the mail counts.
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        private UILabel noticeList;
        private UILabel mailCount;

        public override string url
        {
            get { return "UI/Mail/MailView.assetbundle"; }
        }

        protected override void Init()
        {
            noticeList = FindInChild<UILabel>("noticeList");
            mailCount = FindInChild<UILabel>("mailCount");
        }

        public override void RegisterUpdateHandler()
        {
            // Listens to every MailMode change, so box, count, notice and tip updates all redraw
            // the view.
            Singleton<MailMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Refresh();
        }

        public override void DataUpdated(object sender, int code)
        {
            Refresh();
        }

        private void Refresh()
        {
            MailMode mode = Singleton<MailMode>.Instance;
            StringBuilder text = new StringBuilder();
            foreach (MailNotice notice in mode.NoticeList)
            {
                // One title per line; AppendLine also leaves a line break after the last title,
                // and with no notices the label is empty.
                text.AppendLine(notice.title);
            }
            noticeList.text = text.ToString();
            // Normal and guild counts are added, e.g. 3 and 2 shows 5.
            mailCount.text = (mode.normalCount + mode.guildCount).ToString();
        }
    }
}
