/*
 * Carries one related role between the wire and the client. read fills the twelve public fields
 * from a MemoryStream in a fixed order, and write emits them in that same order. readLoop and
 * writeLoop handle a list as a 16-bit count followed by that many records. The stream position is
 * the only shared state, so each call starts where the previous one stopped and calls must follow
 * the wire order.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A friend or other relation: role fields with the widths of the other role records.
    /// </summary>
    [Serializable]
    public class PRelationInfo : BaseProto
    {
        public ulong roleId;
        public string name = string.Empty;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public ulong fightpoint;
        /// <summary>
        /// isOnline and isMuse are single unsigned bytes on the wire, not bools, so any value from
        /// 0 to 255 is kept exactly as sent.
        /// </summary>
        public byte isOnline;
        public uint intimate;
        public string customIcon = string.Empty;
        public ushort photoFrame;
        public byte isMuse;

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            fightpoint = proto_util.readULong(msdata);
            isOnline = proto_util.readUByte(msdata);
            intimate = proto_util.readUInt(msdata);
            customIcon = proto_util.readString(msdata);
            photoFrame = proto_util.readUShort(msdata);
            isMuse = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, sex);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeULong(msdata, fightpoint);
            proto_util.writeUByte(msdata, isOnline);
            proto_util.writeUInt(msdata, intimate);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeUShort(msdata, photoFrame);
            proto_util.writeUByte(msdata, isMuse);
        }

        public static void readLoop(MemoryStream msdata, List<PRelationInfo> p)
        {
            // readShort is signed, so a count of zero or below skips the loop and leaves p
            // untouched. Entries are appended, so a list that already holds items keeps them ahead
            // of the new ones.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRelationInfo v = new PRelationInfo();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRelationInfo> p)
        {
            // The count is cast to short, so p must hold at most 32767 entries for readLoop to get
            // the same number back.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PRelationInfo v in p)
            {
                v.write(msdata);
            }
        }
    }
}
