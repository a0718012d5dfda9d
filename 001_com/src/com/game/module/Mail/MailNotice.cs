/*
 * Copies a mail notice's id, link and title and adds a client-editable read flag.
 */
using PCustomDataType;

namespace com.game.module.Mail
{
	/// <summary>
	/// 前端辅助类,  支持前端对状态数据的修改
	/// </summary>
	public class MailNotice : PMailNotice
	{
		public bool isRead;

		public MailNotice(PMailNotice p, bool isRed)
		{
			id = p.id;
			link = p.link;
			title = p.title ;
			isRead = isRed;
		}
    }
}
