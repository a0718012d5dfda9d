/*
 * Holds one log entry of a PvP mode and moves it to and from a MemoryStream through proto_util.
 * read and write walk the six fields in one fixed order with matching widths, since the stream
 * carries no field tags and any mismatch would shift every later value. readLoop and writeLoop
 * frame a list as a short count followed by that many entries, and DeepCopy builds an independent
 * copy by running write and then read.
 */
#pragma warning disable 1591
namespace PCustomDataType
{
	using System.Collections.Generic;
	using System.IO;
	using Proto;
	using UnityEngine;
	using XLua;
	   [System.Serializable]
	    [Hotfix]
        /// <summary>
        /// 连斗日志
        /// </summary>
        public class PPvpLdLog : BaseProto
        {
            public ushort time; // 时间
            public byte type; // 探照或者击杀
            public string name; // 名称
            public uint titleId; // 称号
            public ushort score; // 积分
            public uint titleId1; // 称号1

            public PPvpLdLog()
            {
                   name = string.Empty;
            }

            /// <summary>
            /// Reads from the stream's current position and leaves it just past this entry, so the
            /// field order here must stay identical to write.
            /// </summary>
            public void read(MemoryStream msdata)
            {
               	time = proto_util.readUShort(msdata);
               	type = proto_util.readUByte(msdata);
               	name = proto_util.readString(msdata);
               	titleId = proto_util.readUInt(msdata);
               	score = proto_util.readUShort(msdata);
               	titleId1 = proto_util.readUInt(msdata);
            }

            public void write(MemoryStream msdata)
            {
               	proto_util.writeUShort(msdata, time);
               	proto_util.writeUByte(msdata, type);
               	proto_util.writeString(msdata, name);
               	proto_util.writeUInt(msdata, titleId);
               	proto_util.writeUShort(msdata, score);
               	proto_util.writeUInt(msdata, titleId1);
            }

            public static void readLoop(MemoryStream msdata, List<PPvpLdLog> p)
            {
                // A count of zero or below reads no entries, and entries are appended, so anything
                // already in p stays in front of them.
                int countp = proto_util.readShort(msdata);
                for (int i = 0; i < countp; i++)
                {
                    PPvpLdLog v = new PPvpLdLog();
                    v.read(msdata);
                    p.Add(v);
                }
            }

            public static void writeLoop(MemoryStream msdata, List<PPvpLdLog> p)
            {
                proto_util.writeShort(msdata, (short)p.Count);
                foreach (var v in p)
                {
                    v.write(msdata);
                }
            }

            public PPvpLdLog ShallowCopy()
            {
                return (PPvpLdLog)this.MemberwiseClone();
            }

            public PPvpLdLog DeepCopy()
            {
                var stream = new MemoryStream();
                write(stream);
                 // Rewinds before reading, because write leaves the position at the end and read
                 // would otherwise start past the data.
                 stream.Position = 0;
                var obj = new PPvpLdLog();
                obj.read(stream);
                return obj;
            }
        }
}
