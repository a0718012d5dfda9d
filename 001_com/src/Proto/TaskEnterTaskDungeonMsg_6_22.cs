/*
 * Decodes a single ushort code from a MemoryStream. getCode returns the constant 0x616, which is 6
 * * 256 + 22.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class TaskEnterTaskDungeonMsg_6_22 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x616;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
