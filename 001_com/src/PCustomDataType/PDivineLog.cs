/*
 * Encodes and decodes one divination log line (role name, goods id, count) to a stream. The list
 * helpers prefix a signed 16-bit count, and two methods make copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// One divination log line: who drew which goods and how many.
    /// </summary>
    [Serializable]
    public class PDivineLog : BaseProto
    {
        public string roleName;
        public uint goodsId;
        public uint num;
        /// <summary>
        /// roleName starts empty rather than null, so write has a string to send on a fresh object.
        /// </summary>
        public PDivineLog()
        {
            roleName = string.Empty;
        }
        
        /// <summary>
        /// The name comes first, then goodsId and num, matching write.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleName = proto_util.readString(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeString(msdata, roleName);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
        }

        public static void readLoop(MemoryStream msdata, List<PDivineLog> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDivineLog();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDivineLog> p)
        {
            // The count is cast to short, so a list must stay at or below 32767 entries for the
            // prefix to match.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDivineLog ShallowCopy()
        {
            return (PDivineLog) MemberwiseClone();
        }

        /// <summary>
        /// Round-trips through a new stream; Position is reset to 0 before reading, otherwise read
        /// would start at the end of what write produced.
        /// </summary>
        public PDivineLog DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDivineLog();
            tar.read(ms);
            return tar;
        }
    }
}
