/*
 * Carries one guild log entry (a type byte, a time in seconds, two names and two numeric
 * parameters) through the proto_util stream format. read and write handle the six fields in the
 * same order. The two strings sit between the numeric values, so any change to the order must be
 * made in both methods together. readLoop and writeLoop put a short count ahead of a list, and
 * DeepCopy round-trips the entry through a new MemoryStream.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 公会日志
    /// </summary>
    [Serializable]
    public class PGuildLog : BaseProto
    {
        /// <summary>
        /// 日志类型
        /// </summary>
        public byte type;

        /// <summary>
        /// 时间（秒）
        /// </summary>
        public uint time;

        /// <summary>
        /// 名字1
        /// </summary>
        public string name1;

        /// <summary>
        /// 名字2
        /// </summary>
        public string name2;

        /// <summary>
        /// 参数1
        /// </summary>
        public uint param1;

        /// <summary>
        /// 参数2
        /// </summary>
        public uint param2;

        /// <summary>
        /// All six fields are read whatever value type holds; the entry's type never changes which
        /// fields follow or their order.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
            name1 = proto_util.readString(msdata);
            name2 = proto_util.readString(msdata);
            param1 = proto_util.readUInt(msdata);
            param2 = proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, time);
            proto_util.writeString(msdata, name1);
            proto_util.writeString(msdata, name2);
            proto_util.writeUInt(msdata, param1);
            proto_util.writeUInt(msdata, param2);
        }

        public static void readLoop(System.IO.MemoryStream msdata, List<PGuildLog> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildLog v = new PGuildLog();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildLog> p)
        {
            // A count over 32767 does not fit the short cast and would not read back as the same
            // number.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGuildLog v in p)
            {
                v.write(msdata);
            }
        }

        /// <summary>
        /// Both names start empty, so an entry built in code and written straight away has no null
        /// strings.
        /// </summary>
        public PGuildLog()
        {
            name1 = string.Empty;
            name2 = string.Empty;
        }

        public PGuildLog ShallowCopy()
        {
            return (PGuildLog) MemberwiseClone();
        }

        public PGuildLog DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PGuildLog ret = new PGuildLog();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
