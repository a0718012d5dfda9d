/*
 * Holds one notice's type and text; NoticeController shows content in its sliding label.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
    public class NoticeItemVO
    {
        public NoticeType type;
        public string content;
        public NoticeItemVO(NoticeType type, string content)
        {
            this.type = type;
            this.content = content;
        }
    }
}
