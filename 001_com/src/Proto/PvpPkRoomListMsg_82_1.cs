/*
 * Decodes a message whose body is handed entirely to PPkRoom.readLoop, together with the list that
 * starts out empty. getCode returns 0x5201.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkRoomListMsg_82_1 : BaseProto
    {
        public List<PPkRoom> list = new List<PPkRoom>();

        [Inject]
        public static int getCode()
        {
            return 0x5201;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            PPkRoom.readLoop(msdata, this.list);
        }
    }
}
