/*
 * Carries a small PvP update made of a type code and a value, serialized through proto_util as an
 * unsigned byte and then an unsigned short. It follows the shared pattern of this namespace: read
 * and write mirror each other field for field, readLoop and writeLoop put a short count in front
 * of a list, and DeepCopy makes a round trip through a fresh MemoryStream.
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
        /// 连斗推送
        /// </summary>
        public class PPvpLdUpdate : BaseProto
        {
            public byte type; // 类型
            public ushort val; // 值

            /// <summary>
            /// There are no reference fields, so the constructor has nothing to set up and both
            /// fields start at zero.
            /// </summary>
            public PPvpLdUpdate()
            {
            }

            public void read(MemoryStream msdata)
            {
               	type = proto_util.readUByte(msdata);
               	val = proto_util.readUShort(msdata);
            }

            public void write(MemoryStream msdata)
            {
               	proto_util.writeUByte(msdata, type);
               	proto_util.writeUShort(msdata, val);
            }

            public static void readLoop(MemoryStream msdata, List<PPvpLdUpdate> p)
            {
                int countp = proto_util.readShort(msdata);
                for (int i = 0; i < countp; i++)
                {
                    PPvpLdUpdate v = new PPvpLdUpdate();
                    v.read(msdata);
                    p.Add(v);
                }
            }

            public static void writeLoop(MemoryStream msdata, List<PPvpLdUpdate> p)
            {
                proto_util.writeShort(msdata, (short)p.Count);
                foreach (var v in p)
                {
                    v.write(msdata);
                }
            }

            public PPvpLdUpdate ShallowCopy()
            {
                // With only value-type fields, this copy is already fully independent, the same as
                // DeepCopy.
                return (PPvpLdUpdate)this.MemberwiseClone();
            }

            public PPvpLdUpdate DeepCopy()
            {
                var stream = new MemoryStream();
                write(stream);
                 stream.Position = 0;
                var obj = new PPvpLdUpdate();
                obj.read(stream);
                return obj;
            }
        }
}
