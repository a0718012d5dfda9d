/*
 * Declares id 0x5207 for a message with no body, so read takes nothing from the stream.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkKickNotifyMsg_82_7
    {
        [Inject]
        public static int getCode()
        {
            return 0x5207;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
        }
    }
}
