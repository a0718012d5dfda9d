/*
 * Describes a guild in summary form and serializes it field by field through proto_util. The order
 * in read (id, ownerId, name, notice, ownerName, memberNum, isApply, lvl) must match write
 * exactly, because each value is taken from where the previous one ended in the stream. readLoop
 * and writeLoop wrap a list with a leading short count. DeepCopy copies by writing to a new stream
 * and reading it back.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 简版的公会信息
    /// </summary>
    [Serializable]
    public class PGuildBase : BaseProto
    {
        /// <summary>
        /// 唯一id
        /// </summary>
        public uint id;

        /// <summary>
        /// 会长id
        /// </summary>
        public ulong ownerId;

        /// <summary>
        /// 公会名字
        /// </summary>
        public string name;

        /// <summary>
        /// 公告
        /// </summary>
        public string notice;

        /// <summary>
        /// 会长名字
        /// </summary>
        public string ownerName;

        /// <summary>
        /// 成员人数
        /// </summary>
        public byte memberNum;

        /// <summary>
        /// 是否申请加入请求中: 0否；1是
        /// </summary>
        public bool isApply;

        /// <summary>
        /// 公会等级
        /// </summary>
        public ushort lvl;

        /// <summary>
        /// Overwrites every field, starting at the stream's current position, and leaves the
        /// position just after lvl, so a caller reading a larger message continues from there.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            ownerId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            notice = proto_util.readString(msdata);
            ownerName = proto_util.readString(msdata);
            memberNum = proto_util.readUByte(msdata);
            isApply = proto_util.readBool(msdata);
            lvl = proto_util.readUShort(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeULong(msdata, ownerId);
            proto_util.writeString(msdata, name);
            proto_util.writeString(msdata, notice);
            proto_util.writeString(msdata, ownerName);
            proto_util.writeUByte(msdata, memberNum);
            proto_util.writeBool(msdata, isApply);
            proto_util.writeUShort(msdata, lvl);
        }

        public static void readLoop(System.IO.MemoryStream msdata, List<PGuildBase> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildBase v = new PGuildBase();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildBase> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGuildBase v in p)
            {
                v.write(msdata);
            }
        }

        /// <summary>
        /// The three strings start as empty rather than null, so a new instance written before any
        /// read has set values for name, notice and ownerName.
        /// </summary>
        public PGuildBase()
        {
            name = string.Empty;
            notice = string.Empty;
            ownerName = string.Empty;
        }

        public PGuildBase ShallowCopy()
        {
            return (PGuildBase) MemberwiseClone();
        }

        /// <summary>
        /// The copy holds only what write emits; write covers all eight fields declared here, so
        /// all of them are carried over.
        /// </summary>
        public PGuildBase DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PGuildBase ret = new PGuildBase();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
