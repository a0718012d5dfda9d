/*
 * Decodes guard-feature messages from a MemoryStream, one class per message. Each class has a
 * static getCode returning a constant and a read method that fills its public fields through
 * proto_util in the order they appear in the stream. Every getCode here equals the first number in
 * the class name times 256 plus the second; for example, 16137 is 63 × 256 + 9.
 */
using System.IO;
namespace Proto
{
    public class GuardChangeFigureMsg_63_9 : BaseProto
	{
		/// <summary>
		/// Several guard messages carry only this ushort, read first and alone.
		/// </summary>
		public ushort code;
		public GuardChangeFigureMsg_63_9()
		{
		}
		public static int getCode()
		{
			// 63 × 256 + 9 = 16128 + 9 = 16137, matching the _63_9 suffix.
			return 16137;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class GuardEquipMsg_63_3
	{
		public ushort code;
		public byte guardId;
		public GuardEquipMsg_63_3()
		{
		}
		public static int getCode()
		{
			return 16131;
		}
		public void read(MemoryStream msdata)
		{
			// guardId follows code directly in the stream, so swapping these two reads would
			// misread both values.
			this.code = proto_util.readUShort(msdata);
			this.guardId = proto_util.readUByte(msdata);
		}
	}
	public class GuardGetAdvanceRewardMsg_63_8 : BaseProto
	{
		public ushort code;
		public GuardGetAdvanceRewardMsg_63_8()
		{
		}
		public static int getCode()
		{
			return 16136;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class GuardGrowUpMsg_63_4 : BaseProto
	{
		public ushort code;
		public uint grow;
		public GuardGrowUpMsg_63_4()
		{
		}
		public static int getCode()
		{
			return 16132;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// grow is read as a uint right after code; it is the second and last field of this
			// message.
			this.grow = proto_util.readUInt(msdata);
		}
	}
	public class GuardInfoMsg_63_1 : BaseProto
	{
		public byte lvl;
		public uint talent;
		public uint grow;
		public uint bless;
		public uint blessCount;
		public uint blessExpire;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> skillList;
		public GuardInfoMsg_63_1()
		{
            // The list is built here so the list reader at the end of read has a target, and so
            // skillList is non-null from construction onward.
            this.skillList = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
        }
		public static int getCode()
		{
			return 16129;
		}
		public void read(MemoryStream msdata)
		{
			// Each read advances the stream, so these six scalars must stay in exactly this order:
			// one byte-sized level, then five uints. Moving any line would shift every value after
			// it, including the start of the skill list.
			this.lvl = proto_util.readUByte(msdata);
			this.talent = proto_util.readUInt(msdata);
			this.grow = proto_util.readUInt(msdata);
			this.bless = proto_util.readUInt(msdata);
			this.blessCount = proto_util.readUInt(msdata);
			this.blessExpire = proto_util.readUInt(msdata);
			// The skill list comes last in the stream and is filled into the list created by the
			// constructor.
			PCustomDataType.PKeyValue.readLoop(msdata, this.skillList);
		}
	}
	public class GuardPutoffEquipMsg_63_11 : BaseProto
	{
		public ushort code;
		public GuardPutoffEquipMsg_63_11()
		{
		}
		public static int getCode()
		{
			return 16139;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class GuardPutonEquipMsg_63_10 : BaseProto
	{
		public ushort code;
		public GuardPutonEquipMsg_63_10()
		{
		}
		public static int getCode()
		{
			return 16138;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class GuardSkillUpMsg_63_5 : BaseProto
	{
		public ushort code;
		public GuardSkillUpMsg_63_5()
		{
		}
		public static int getCode()
		{
			return 16133;
		}
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
	public class GuardSkillUpdateMsg_63_6 : BaseProto
	{
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> skillList;
		public GuardSkillUpdateMsg_63_6()
		{
            this.skillList = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
        }
		public static int getCode()
		{
			return 16134;
		}
		public void read(MemoryStream msdata)
		{
			// The whole message body is one key-value list, filled into the list built in the
			// constructor.
			PCustomDataType.PKeyValue.readLoop(msdata, this.skillList);
		}
	}
	public class GuardTalentUpMsg_63_3 : BaseProto
	{
		public ushort code;
		public uint talent;
		public GuardTalentUpMsg_63_3()
		{
		}
		public static int getCode()
		{
			return 16131;
		}
		public void read(MemoryStream msdata)
		{
			// code is read before talent; the fields keep the same code-then-uint layout as
			// GuardGrowUpMsg_63_4.
			this.code = proto_util.readUShort(msdata);
			this.talent = proto_util.readUInt(msdata);
		}
	}
}
