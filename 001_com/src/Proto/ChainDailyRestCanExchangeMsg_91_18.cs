/*
 * Decodes the server message that carries one unsigned count. getCode follows the module * 256 +
 * sub rule: 91 * 256 + 18 = 23314.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The exchanges left today.
    /// </summary>
    public class ChainDailyRestCanExchangeMsg_91_18 : BaseProto
    {
        public uint rest;

        public static int getCode()
        {
            return 23314;
        }

        public void read(MemoryStream msdata)
        {
            rest = proto_util.readUInt(msdata);
        }
    }
}
