/*
 * Builds group 32 messages, each as a new MemoryStream holding byte 32 and a sub-number written
 * through proto_util. write_32_2 also appends the vip byte, and the other two methods send only
 * the header.
 */
using System.IO;

namespace Proto
{
    public class Module_32
    {
        static public MemoryStream write_32_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 32);
            proto_util.writeUByte(ms, 1);
            return ms;
        }


        static public MemoryStream write_32_2(byte vip)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 32);
            proto_util.writeUByte(ms, 2);
            proto_util.writeUByte(ms, vip);
            return ms;
        }


        static public MemoryStream write_32_3()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 32);
            proto_util.writeUByte(ms, 3);
            return ms;
        }
    }
}
