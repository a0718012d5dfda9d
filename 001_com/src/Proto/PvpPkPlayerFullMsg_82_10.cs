/*
 * Declares id 0x520a for a message with no body, so read takes nothing from the stream.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkPlayerFullMsg_82_10 : BaseProto
    {
        [Inject]
        public static int getCode()
        {
            return 0x520a;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
        }
    }
}
