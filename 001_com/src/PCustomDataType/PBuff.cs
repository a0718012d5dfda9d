/*
 * Holds one buff record that is decoded from and encoded to a memory stream field by field in a
 * fixed order, and reads or writes lists of such records behind a 16-bit count. isDisplay is
 * computed from the buff table for the current id and lvl rather than carried in the record.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A buff on a role or monster; val is the time left in ms.
    /// </summary>
    [Serializable]
    public class PBuff : BaseProto
    {
        public uint id;
        public byte lvl;
        public byte type;
        public uint val;
        public byte overlap;
        public byte isDebuff;
        public uint lastEffectTime;
        /// <summary>1 where the buff table shows this buff in the buff list (is_display); not sent.</summary>
        public byte isDisplay
        {
            get
            {
                // The table is looked up by both id and lvl, and a missing row yields 0, so an
                // unknown buff is treated as not displayed.
                com.game.data.SysBuffVo vo = com.game.manager.BaseDataMgr.instance.GetSysBuffVo(id, lvl);
                return vo == null ? (byte)0 : (byte)vo.is_display;
            }
        }

        /// <summary>
        /// Fields are read in the exact order write sends them; reordering or resizing a field on
        /// one side shifts every later field.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            lvl = proto_util.readUByte(msdata);
            type = proto_util.readUByte(msdata);
            val = proto_util.readUInt(msdata);
            overlap = proto_util.readUByte(msdata);
            isDebuff = proto_util.readUByte(msdata);
            lastEffectTime = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, lvl);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, val);
            proto_util.writeUByte(msdata, overlap);
            proto_util.writeUByte(msdata, isDebuff);
            proto_util.writeUInt(msdata, lastEffectTime);
        }

        public static void readLoop(MemoryStream msdata, List<PBuff> p)
        {
            // The count is a signed 16-bit value, and each entry is appended, so the list keeps
            // whatever it held before.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PBuff v = new PBuff();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBuff> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PBuff v in p)
            {
                v.write(msdata);
            }
        }
    }
}
