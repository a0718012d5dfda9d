/*
 * Holds the chat history with one other role, its list created empty by the constructor.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Chat
{
    public class PrivChatVo
    {
        //和朋友的id
        public ulong roleId;

        //聊天的每条记录
        public List<PrivChatRecord> contentList;

        public PrivChatVo()
        {
            contentList = new List<PrivChatRecord>();
        }
    }
}
