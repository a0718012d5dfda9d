/*
 * Decodes an eighteen-field record in the declared order, with strings, ushort, byte, uint and
 * ulong values mixed together. Each read starts where the last one ended, so a reordered or
 * skipped read shifts every later field and corrupts the rest of the record.
 */
using System.IO;

namespace Proto
{
    public class ZoneInfoMsg_76_1 : BaseProto
    {
        /// <summary>
        /// The five strings start as string.Empty, so an instance that has not been read yet
        /// exposes no null strings.
        /// </summary>
        public ZoneInfoMsg_76_1()
        {
            name = string.Empty;
            guildName = string.Empty;
            note = string.Empty;
            customIcon = string.Empty;
            loveName = string.Empty;
        }

        public static int getCode()
        {
            return 19457;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // roleId and loveId are the only ulong fields; both are read with readULong, one first
            // and one next to last.
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            lvl = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            sex = proto_util.readUByte(msdata);
            guildName = proto_util.readString(msdata);
            hot = proto_util.readUInt(msdata);
            flower = proto_util.readUInt(msdata);
            note = proto_util.readString(msdata);
            giftNum = proto_util.readUInt(msdata);
            messageSetting = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            city = proto_util.readUInt(msdata);
            birthday = proto_util.readUInt(msdata);
            servId = proto_util.readUInt(msdata);
            isFollow = proto_util.readUByte(msdata);
            loveId = proto_util.readULong(msdata);
            // loveName is the final read, so the stream is left positioned just after it.
            loveName = proto_util.readString(msdata);
        }

        public ulong roleId;
        public string name;
        public ushort lvl;
        public byte job;
        public byte sex;
        public string guildName;
        public uint hot;
        public uint flower;
        public string note;
        public uint giftNum;
        public byte messageSetting;
        public string customIcon;
        public uint city;
        public uint birthday;
        public uint servId;
        public byte isFollow;
        public ulong loveId;
        public string loveName;
    }
}
