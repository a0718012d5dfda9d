/*
 * Decodes a charm update that carries a single unsigned integer, the new charm value, which read
 * takes from the stream; getCode returns 13314.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 魅力值更新 输出
    /// </summary>
    public class FlowerCharmMsg_52_2 : BaseProto
    {
        public uint charm;

        public FlowerCharmMsg_52_2()
        {
        }

        public static int getCode()
        {
            return 13314;
        }

        public void read(MemoryStream msdata)
        {
            this.charm = proto_util.readUInt(msdata);
        }
    }
}
