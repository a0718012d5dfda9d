/*
 * Creates chat messages stamped with server time and a sequential id.
 */
using com.game.module.SystemData;

namespace Com.Game.Module.Chat
{
    public class ChatVoFactory
    {
        private static uint chatVoId = 0;

        public static ChatVo GetChatVo()
        {
            var vo = new ChatVo();
            // The id uint.MaxValue is never handed out; after MaxValue-1 the counter restarts at
            // 0.
            if (chatVoId == uint.MaxValue)
            {
                chatVoId = 0;
            }
            vo.id = chatVoId++;
            vo.time = ServerTime.Instance.Timestamp;
            return vo;
        }
    }
}
