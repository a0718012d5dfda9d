/*
 * Keeps two bounded queues of text notices, one for the Notice type and one for every other type.
 * Each is capped at MAX_NOTICE_COUNT by dropping its oldest entry. AddNotice routes and enqueues,
 * then raises UPDATE_NOTICE so listeners can pull items with GetNotice, which empties the notice
 * queue before it returns any rumor.
 */
using com.game.module.main;
using System.Collections.Generic;
using com.game.module.test;

namespace com.game.module.Chat
{
    public class NoticeMode : BaseMode<NoticeMode>
    {
        public static int MAX_NOTICE_COUNT = 10;

        public readonly int UPDATE_NOTICE = 1;

        private List<NoticeItemVO> _noticeList;

        private List<NoticeItemVO> _rumorList;

        public NoticeMode()
        {
            _noticeList = new List<NoticeItemVO>();
            _rumorList = new List<NoticeItemVO>();
        }

        public List<NoticeItemVO> noticeList
        {
            get
            {
                return _noticeList;
            }
        }

        public List<NoticeItemVO> rumorList
        {
            get
            {
                return _rumorList;
            }
        }

        public void AddNotice(NoticeType type, string content)
        {
            NoticeItemVO noticeItemVO = new NoticeItemVO(type, content);
            List<NoticeItemVO> list = null;
            if (noticeItemVO.type == NoticeType.Notice)
            {
                list = noticeList;
            }
            else
            {
                list = rumorList;
            }

            // When full, the oldest goes first, so with 10 stored an 11th add keeps entries 2 to
            // 11.
            if (list.Count >= MAX_NOTICE_COUNT)
            {
                list.RemoveAt(0);
            }
            list.Add(noticeItemVO);
            DataUpdate(UPDATE_NOTICE);
        }

        /// <summary>
        /// Takes from the front, so each queue is first in, first out; returns null when both are
        /// empty.
        /// </summary>
        public NoticeItemVO GetNotice()
        {
            NoticeItemVO result = null;
            if (noticeList.Count > 0)
            {
                result = noticeList[0];
                noticeList.RemoveAt(0);
            }
            else if (rumorList.Count > 0)
            {
                result = rumorList[0];
                rumorList.RemoveAt(0);
            }
            return result;
        }

        public int AllSize
        {
            get
            {
                return rumorList.Count + noticeList.Count;
            }
        }

        /// <summary>
        /// Empties both queues without raising UPDATE_NOTICE.
        /// </summary>
        public void ClearList()
        {
            noticeList.Clear();
            rumorList.Clear();
        }
    }
}
