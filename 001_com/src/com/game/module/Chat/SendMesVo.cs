/*
 * Carries an outgoing chat message: type, text, private target name and id, and optional sound
 * data.
 */
namespace Com.Game.Module.Chat
{
    public class SendMesVo
    {
        public byte sendChatType;
        public string content;
        public string privateChatName;
        public ulong privateChatRoleId;
        public byte[] sound;
        public string soundKey;
        public byte soundLen;

        public SendMesVo()
        {
        }
    }
}
