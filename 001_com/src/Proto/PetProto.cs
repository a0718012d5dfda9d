/*
 * Ten decoders for one numbered group of messages. Each pairs a fixed number from getCode with a
 * read method that copies values off a MemoryStream into public fields, in the order they appear
 * in the stream. Every member first checks its own static XLua DelegateBridge. A non-null bridge
 * receives the call (for read, the instance and the stream) and the C# body is skipped. Classes
 * with list fields allocate the list in the constructor before the constructor bridge runs, so
 * both read and any replacement start from a non-null list.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
	public class PetActivateMsg_21_8 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PPet> pet;
		public PetActivateMsg_21_8()
		{
			// The list is allocated before the constructor bridge fires, so a replacement
			// constructor already sees an empty list rather than null.
			pet= new List<PCustomDataType.PPet>();
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			// A set bridge overrides the number entirely; 5384 is returned only while no
			// replacement is installed.
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5384;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// code is read before the pet list, so readLoop starts right after it in the stream.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PPet.readLoop(msdata,pet);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetBuySkillPointMsg_21_9 : BaseProto
	{
		public ushort code;
		public PetBuySkillPointMsg_21_9()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5385;
		}
		/// <summary>
		/// Reads a single ushort; nothing else is taken from the stream by this method.
		/// </summary>
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetExpUpMsg_21_10 : BaseProto
	{
		public ushort code;
		public uint petId;
		public PetExpUpMsg_21_10()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5386;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			// petId follows code directly. Each call overwrites both, so a reused instance does
			// not keep the values decoded earlier.
			petId = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetGradeUpgradeMsg_21_4 : BaseProto
	{
		public ushort code;
		public uint id;
		public PetGradeUpgradeMsg_21_4()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		/// <summary>
		/// Static like the others. The bridge check runs on every call, not once.
		/// </summary>
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5380;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetItemUpdateMsg_21_6 : BaseProto
	{
		public uint id;
		public List<PCustomDataType.PItem> info;
		public PetItemUpdateMsg_21_6()
		{
			// info is created empty here and stays empty until read or a replacement fills it.
			info= new List<PCustomDataType.PItem>();
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5382;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// The id comes before the item list. readLoop then begins at whatever position the id
			// read left the stream.
			id = proto_util.readUInt(msdata);
			PCustomDataType.PItem.readLoop(msdata,info);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetListMsg_21_1 : BaseProto
	{
		public List<PCustomDataType.PPet> pet;
		public PetListMsg_21_1()
		{
			// Same order as the other list messages: allocate first, then hand control to a
			// constructor bridge if one exists.
			pet= new List<PCustomDataType.PPet>();
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5377;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// The whole body is the pet list, so the stream must already be positioned at the
			// list's start when read is called.
			PCustomDataType.PPet.readLoop(msdata,pet);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetSkillPointInfoMsg_21_7 : BaseProto
	{
		public byte point;
		public uint timestamp;
		public ushort buyTimes;
		public PetSkillPointInfoMsg_21_7()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5383;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// Three fields of different types (byte, uint, ushort) are read back to back. Each
			// reader advances the stream, so this order must match the sender's layout exactly.
			point = proto_util.readUByte(msdata);
			timestamp = proto_util.readUInt(msdata);
			buyTimes = proto_util.readUShort(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetSkillUpgradeMsg_21_5 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte pos;
		public byte lvl;
		public PetSkillUpgradeMsg_21_5()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5381;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// pos and lvl are byte fields, so neither can hold a value above 255.
			pos = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetStarUpgradeMsg_21_3 : BaseProto
	{
		public ushort code;
		public uint id;
		public PetStarUpgradeMsg_21_3()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5379;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetStateMsg_21_2 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte type;
		public PetStateMsg_21_2()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 5378;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// type is the last value read and is a byte, after code and id.
			type = proto_util.readUByte(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
}
