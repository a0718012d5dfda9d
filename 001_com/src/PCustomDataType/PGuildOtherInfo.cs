/*
 * Carries one guild record of three 32-bit counters, six byte-sized values and a creator name, and
 * moves it to and from a MemoryStream through proto_util. read and write visit the fields in one
 * fixed order, so a written record reads back field for field. readLoop and writeLoop frame a list
 * as a 16-bit count followed by the records, and DeepCopy chains write and read.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildOtherInfo : BaseProto
    {
        public uint fund;
        public uint health;
        public uint activeValue;
        public byte secondChairmanNum;
        public byte eliteNum;
        public byte studentNum;
        public byte onlineNum;
        public byte lvlLimit;
        public byte autoAcceptStudent;
        public string creatorName;

        public PGuildOtherInfo()
        {
            // A fresh record holds a non-null creatorName even if it is written before any read.
            this.creatorName = string.Empty;
        }

        /// <summary>
        /// The order here must match write exactly; moving one field shifts every value after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.fund = proto_util.readUInt(msdata);
            this.health = proto_util.readUInt(msdata);
            this.activeValue = proto_util.readUInt(msdata);
            this.secondChairmanNum = proto_util.readUByte(msdata);
            this.eliteNum = proto_util.readUByte(msdata);
            this.studentNum = proto_util.readUByte(msdata);
            this.onlineNum = proto_util.readUByte(msdata);
            this.lvlLimit = proto_util.readUByte(msdata);
            this.autoAcceptStudent = proto_util.readUByte(msdata);
            this.creatorName = proto_util.readString(msdata);
        }

        /// <summary>
        /// Appends without clearing p: a count of 3 read into a list of 2 leaves 5 entries, and a
        /// count of zero or below adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildOtherInfo> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildOtherInfo item = new PGuildOtherInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildOtherInfo ShallowCopy()
        {
            // The fields are numbers and one string, so the clone copies the numbers and shares
            // the string reference.
            return (PGuildOtherInfo) base.MemberwiseClone();
        }

        public PGuildOtherInfo DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // write leaves the position at the end; rewinding lets read start at the first byte
            // just written.
            destination.Position = 0L;
            PGuildOtherInfo info = new PGuildOtherInfo();
            info.read(destination);
            return info;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.fund);
            proto_util.writeUInt(msdata, this.health);
            proto_util.writeUInt(msdata, this.activeValue);
            proto_util.writeUByte(msdata, this.secondChairmanNum);
            proto_util.writeUByte(msdata, this.eliteNum);
            proto_util.writeUByte(msdata, this.studentNum);
            proto_util.writeUByte(msdata, this.onlineNum);
            proto_util.writeUByte(msdata, this.lvlLimit);
            proto_util.writeUByte(msdata, this.autoAcceptStudent);
            proto_util.writeString(msdata, this.creatorName);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildOtherInfo> p)
        {
            // The count is narrowed to a short, the width readLoop reads back.
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildOtherInfo>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
