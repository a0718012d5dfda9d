/*
 * Turns incoming byte payloads into public fields, one class per message. Each class has a static
 * getCode, whose value is 0x6e00 plus the last number in the class name, and a read method. The
 * read method pulls fields from a MemoryStream in declaration order through proto_util, and hands
 * lists to the readLoop helpers of PKeyValue, PElf or PElfSoul. Classes that hold a list create it
 * in their constructor. No state is shared between classes; each read depends only on where the
 * stream is positioned when it is called.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class ElfBatchActiveMsg_110_13 : BaseProto
    {
        public ushort code;
        public List<PKeyValue> elfList;

        /// <summary>
        /// A new instance starts with an empty elfList rather than null, so read has a target to
        /// pass to PKeyValue.readLoop.
        /// </summary>
        public ElfBatchActiveMsg_110_13()
        {
            this.elfList = new List<PKeyValue>();
        }

        public static int getCode()
        {
            // 0x6e0d is 110 * 256 + 13, the same pair of numbers as the class name; every getCode
            // in this namespace follows that rule.
            return 0x6e0d;
        }

        public void read(MemoryStream msdata)
        {
            // code is read before the list, so it must lead the payload; swapping these two lines
            // would read list data as the code and misalign every byte after it.
            this.code = proto_util.readUShort(msdata);
            PKeyValue.readLoop(msdata, this.elfList);
        }
    }

    public class ElfCampHouseInfoMsg_110_21 : BaseProto
    {
        public uint exp;
        public List<PKeyValue> time;

        public ElfCampHouseInfoMsg_110_21()
        {
            this.time = new List<PKeyValue>();
        }

        public static int getCode()
        {
            return 0x6e15;
        }

        public void read(MemoryStream msdata)
        {
            // exp comes first as a uint, and the time entries follow it.
            this.exp = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, this.time);
        }
    }

    public class ElfCampHouseListMsg_110_20 : BaseProto
    {
        public List<PKeyValue> list;

        public ElfCampHouseListMsg_110_20()
        {
            this.list = new List<PKeyValue>();
        }

        public static int getCode()
        {
            return 0x6e14;
        }

        public void read(MemoryStream msdata)
        {
            // The payload is only a PKeyValue list with no leading code field.
            PKeyValue.readLoop(msdata, this.list);
        }
    }

    public class ElfCampHouseRewardMsg_110_23 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e17;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfCampHouseSelectMsg_110_22 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e16;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfCombineMsg_110_17 : BaseProto
    {
        public ushort code;
        public byte isSuccess;

        public static int getCode()
        {
            return 0x6e11;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            // isSuccess is the byte right after code and is kept as a raw byte rather than
            // converted to bool.
            this.isSuccess = proto_util.readUByte(msdata);
        }
    }

    public class ElfDeleteMsg_110_6 : BaseProto
    {
        public List<uint> ids;

        public ElfDeleteMsg_110_6()
        {
            this.ids = new List<uint>();
        }

        public static int getCode()
        {
            return 0x6e06;
        }

        public void read(MemoryStream msdata)
        {
            // ids holds plain uints, so it goes through proto_util.readLoopUInt instead of a
            // record type's readLoop.
            proto_util.readLoopUInt(msdata, this.ids);
        }
    }

    public class ElfDestroyMsg_110_12 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e0c;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfEarnListMsg_110_14 : BaseProto
    {
        public ushort code;
        public uint elfId;
        public List<uint> list;

        public ElfEarnListMsg_110_14()
        {
            this.list = new List<uint>();
        }

        public static int getCode()
        {
            return 0x6e0e;
        }

        public void read(MemoryStream msdata)
        {
            // Two fixed fields, the ushort code and the uint elfId, must be consumed before the
            // uint list, or the list would start at the wrong byte.
            this.code = proto_util.readUShort(msdata);
            this.elfId = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, this.list);
        }
    }

    public class ElfFigureMsg_110_15 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e0f;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfGenerateMsg_110_8 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e08;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfLvlUpMsg_110_3 : BaseProto
    {
        public ushort code;
        public uint id;
        public uint lvl;
        public uint exp;

        public static int getCode()
        {
            return 0x6e03;
        }

        public void read(MemoryStream msdata)
        {
            // Four fields are read in fixed order: code, id, lvl, exp; lvl and exp are separate
            // uints, so neither is derived from the other here.
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.lvl = proto_util.readUInt(msdata);
            this.exp = proto_util.readUInt(msdata);
        }
    }

    public class ElfPutoffEquipMsg_110_11 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e0b;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfPutonEquipMsg_110_10 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6e0a;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    public class ElfSkillListMsg_110_18 : BaseProto
    {
        public ushort code;
        public uint skillId;
        public List<PKeyValue> list;

        public ElfSkillListMsg_110_18()
        {
            this.list = new List<PKeyValue>();
        }

        public static int getCode()
        {
            return 0x6e12;
        }

        public void read(MemoryStream msdata)
        {
            // The layout is code, then skillId, then a PKeyValue list, the same order as the field
            // declarations.
            this.code = proto_util.readUShort(msdata);
            this.skillId = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, this.list);
        }
    }

    public class ElfSkillOnMsg_110_19 : BaseProto
    {
        public ushort code;
        public uint skillId;

        public static int getCode()
        {
            return 0x6e13;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.skillId = proto_util.readUInt(msdata);
        }
    }

    public class ElfSoulMsg_110_16 : BaseProto
    {
        public ushort code;
        public uint id;
        public List<PElfSoul> list;

        public ElfSoulMsg_110_16()
        {
            this.list = new List<PElfSoul>();
        }

        public static int getCode()
        {
            return 0x6e10;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            // Soul entries are read by PElfSoul.readLoop, the only use of that record type in this
            // namespace.
            PElfSoul.readLoop(msdata, this.list);
        }
    }

    public class ElfStoreInfoMsg_110_2 : BaseProto
    {
        public List<PElf> list;
        public byte qlty;

        public ElfStoreInfoMsg_110_2()
        {
            this.list = new List<PElf>();
        }

        public static int getCode()
        {
            return 0x6e02;
        }

        public void read(MemoryStream msdata)
        {
            // qlty sits after the list, so it is read only once PElf.readLoop has consumed every
            // entry; if the list reader stops early or late, qlty takes the wrong byte.
            PElf.readLoop(msdata, this.list);
            this.qlty = proto_util.readUByte(msdata);
        }
    }

    public class ElfTeamInfoMsg_110_1 : BaseProto
    {
        public List<PElf> elfList;

        public ElfTeamInfoMsg_110_1()
        {
            this.elfList = new List<PElf>();
        }

        public static int getCode()
        {
            return 0x6e01;
        }

        public void read(MemoryStream msdata)
        {
            // The layout matches ElfUpdateMsg_110_9, a bare PElf list, so only getCode tells the
            // two messages apart.
            PElf.readLoop(msdata, this.elfList);
        }
    }

    public class ElfUpdateMsg_110_9 : BaseProto
    {
        public List<PElf> elfList;

        public ElfUpdateMsg_110_9()
        {
            this.elfList = new List<PElf>();
        }

        public static int getCode()
        {
            return 0x6e09;
        }

        public void read(MemoryStream msdata)
        {
            PElf.readLoop(msdata, this.elfList);
        }
    }

    public class ElfUpgradeStarMsg_110_5 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte star;

        public static int getCode()
        {
            return 0x6e05;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            // star is a single byte after the uint id, so it holds 0 to 255.
            this.star = proto_util.readUByte(msdata);
        }
    }
}
