/*
 * Mail constants: attachment and read states, and the attachment slot count.
 */
namespace com.game.module.Mail
{
    public class MailConst
    {
        public enum attachStatus
        {
            HasNoAttachment,
            HasAttachment,
            HasGetAttachment,
        }

        public enum readStatus
        {
            AleadyRead,
            UnRead,
        }

        /// <summary>
        /// Number of attachment item slots per mail.
        /// </summary>
        public const int ATTACHITEM_COUNT = 4;
    }
}
