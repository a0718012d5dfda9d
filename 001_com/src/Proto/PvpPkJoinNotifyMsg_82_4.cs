/*
 * Declares id 0x5204 for a message with no body, so read takes nothing from the stream.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkJoinNotifyMsg_82_4
    {
        [Inject]
        public static int getCode()
        {
            return 0x5204;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
        }
    }
}
