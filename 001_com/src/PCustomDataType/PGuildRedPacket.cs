/*
 * Models one guild red packet entry (packet id, 64-bit role id, name, job, type, recharge, money
 * and state) and serializes it through proto_util in a fixed field order shared by read and write.
 * The list helpers put a 16-bit count in front of the records, and DeepCopy produces a separate
 * object by writing to a scratch stream and reading it back.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildRedPacket : BaseProto
    {
        public uint packetId;
        public ulong roleId;
        public string name;
        public byte job;
        public byte type;
        public uint recharge;
        public uint money;
        public byte state;

        public PGuildRedPacket()
        {
            // Keeps name non-null for a record that is written before it is read.
            this.name = string.Empty;
        }

        /// <summary>
        /// Reads eight fields from the stream's current position. roleId is the only 64-bit value,
        /// so giving it a different place here than in write would misalign every field after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.packetId = proto_util.readUInt(msdata);
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.job = proto_util.readUByte(msdata);
            this.type = proto_util.readUByte(msdata);
            this.recharge = proto_util.readUInt(msdata);
            this.money = proto_util.readUInt(msdata);
            this.state = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildRedPacket> p)
        {
            // The count is read as a signed short, and records are appended to whatever p already
            // holds.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildRedPacket item = new PGuildRedPacket();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildRedPacket ShallowCopy()
        {
            return (PGuildRedPacket) base.MemberwiseClone();
        }

        public PGuildRedPacket DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // Rewinds after write; otherwise read would begin at the end of the data.
            destination.Position = 0L;
            PGuildRedPacket packet = new PGuildRedPacket();
            packet.read(destination);
            return packet;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.packetId);
            proto_util.writeULong(msdata, this.roleId);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.job);
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUInt(msdata, this.recharge);
            proto_util.writeUInt(msdata, this.money);
            proto_util.writeUByte(msdata, this.state);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildRedPacket> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildRedPacket>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
