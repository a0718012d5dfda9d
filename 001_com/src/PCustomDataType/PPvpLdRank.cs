/*
 * Carries one row of a PvP ranking list, serialized through proto_util in the same way as the
 * other types in this namespace. write emits pos, name, score and kill in that order and read
 * consumes them in that order, so adding or retyping a field means changing both methods together.
 * Lists travel as a short count plus the entries, through readLoop and writeLoop.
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
        /// 连斗排行
        /// </summary>
        public class PPvpLdRank : BaseProto
        {
            public byte pos; // 位置
            public string name; // 名称
            public uint score; // 积分
            public ushort kill; // 杀数

            public PPvpLdRank()
            {
                   name = string.Empty;
            }

            public void read(MemoryStream msdata)
            {
               	pos = proto_util.readUByte(msdata);
               	name = proto_util.readString(msdata);
               	score = proto_util.readUInt(msdata);
               	kill = proto_util.readUShort(msdata);
            }

            public void write(MemoryStream msdata)
            {
               	proto_util.writeUByte(msdata, pos);
               	proto_util.writeString(msdata, name);
               	proto_util.writeUInt(msdata, score);
               	proto_util.writeUShort(msdata, kill);
            }

            public static void readLoop(MemoryStream msdata, List<PPvpLdRank> p)
            {
                int countp = proto_util.readShort(msdata);
                for (int i = 0; i < countp; i++)
                {
                    PPvpLdRank v = new PPvpLdRank();
                    v.read(msdata);
                    p.Add(v);
                }
            }

            public static void writeLoop(MemoryStream msdata, List<PPvpLdRank> p)
            {
                // The count is cast to short, so a list must hold at most 32767 rows for readLoop
                // to get the same count back.
                proto_util.writeShort(msdata, (short)p.Count);
                foreach (var v in p)
                {
                    v.write(msdata);
                }
            }

            public PPvpLdRank ShallowCopy()
            {
                // MemberwiseClone copies the fields as they are, and name is a string that cannot
                // be changed in place, so the copy and the original stay independent.
                return (PPvpLdRank)this.MemberwiseClone();
            }

            public PPvpLdRank DeepCopy()
            {
                var stream = new MemoryStream();
                write(stream);
                 stream.Position = 0;
                var obj = new PPvpLdRank();
                obj.read(stream);
                return obj;
            }
        }
}
