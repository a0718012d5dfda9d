/*
 * Represents one red packet notice with a role id, name, type, recharge, money and time, and
 * converts it to and from a MemoryStream using proto_util. read and write share one field order.
 * readLoop and writeLoop put a 16-bit count ahead of the records, and DeepCopy copies by
 * serializing and deserializing.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildRedPacketNotice : BaseProto
    {
        public ulong roleId;
        public string name;
        public byte type;
        public uint recharge;
        public uint money;
        public uint time;

        public PGuildRedPacketNotice()
        {
            // A fresh notice carries an empty name, not null.
            this.name = string.Empty;
        }

        /// <summary>
        /// Unlike PGuildRedPacket, this record starts with roleId and has no packetId, job or
        /// state, so the two layouts are not interchangeable.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.type = proto_util.readUByte(msdata);
            this.recharge = proto_util.readUInt(msdata);
            this.money = proto_util.readUInt(msdata);
            this.time = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildRedPacketNotice> p)
        {
            // With a count of 2 the loop builds two notices and adds them to the end of p.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildRedPacketNotice item = new PGuildRedPacketNotice();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildRedPacketNotice ShallowCopy()
        {
            return (PGuildRedPacketNotice) base.MemberwiseClone();
        }

        public PGuildRedPacketNotice DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // Position goes back to 0 so read consumes what write just produced.
            destination.Position = 0L;
            PGuildRedPacketNotice notice = new PGuildRedPacketNotice();
            notice.read(destination);
            return notice;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, this.roleId);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUInt(msdata, this.recharge);
            proto_util.writeUInt(msdata, this.money);
            proto_util.writeUInt(msdata, this.time);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildRedPacketNotice> p)
        {
            // Writes the count first so readLoop knows how many records follow.
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildRedPacketNotice>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
