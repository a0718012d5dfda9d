/*
 * Three decoders for wand messages. Two carry only a list of PWandInfo entries that read hands to
 * readLoop, and they differ just in field name and message number. The third reads a code, subType
 * and count. A non-null static XLua DelegateBridge replaces the constructor, getCode or read body
 * it belongs to.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
	public class WandCommonPrizeMsg_25_2 : BaseProto
	{
		public List<PCustomDataType.PWandInfo> commonList;
		public WandCommonPrizeMsg_25_2()
		{
			// The list is allocated before the constructor bridge runs, so it is non-null when
			// that bridge is called.
			commonList= new List<PCustomDataType.PWandInfo>();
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
			// 6402 is returned only while no getCode bridge is installed.
			return 6402;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			PCustomDataType.PWandInfo.readLoop(msdata,commonList);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WandDrawMsg_25_4 : BaseProto
	{
		public ushort code;
		public uint subType;
		public uint count;
		public WandDrawMsg_25_4()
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
			return 6404;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// code comes before subType and count. Both of those are uint and are read in this
			// order from the current stream position.
			code = proto_util.readUShort(msdata);
			subType = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class WandGrandPrizeMsg_25_3 : BaseProto
	{
		public List<PCustomDataType.PWandInfo> grandList;
		public WandGrandPrizeMsg_25_3()
		{
			grandList= new List<PCustomDataType.PWandInfo>();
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
			return 6403;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// This uses the same readLoop as the common list. Only the target list and the getCode
			// value tell the two messages apart.
			PCustomDataType.PWandInfo.readLoop(msdata,grandList);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
}
