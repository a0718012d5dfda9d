/*
 * These are decoders for two messages. Each has a static message number and a read method that
 * takes fields off a MemoryStream in a fixed order. A static XLua DelegateBridge, when set, takes
 * over the constructor, getCode or read, and the built-in body does not run.
 */
using System.IO;
using XLua;
namespace Proto
{
	public class PetEquipMaterialMsg_24_2 : BaseProto
	{
		public ushort code;
		public uint id;
		public PetEquipMaterialMsg_24_2()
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
			// This value is returned only while no getCode bridge is installed.
			return 6146;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// code comes first and id after it. Each read continues from where the previous one
			// stopped, so swapping them would misread both values.
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class PetEquipOnMsg_24_1 : BaseProto
	{
		public ushort code;
		public PetEquipOnMsg_24_1()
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
			return 6145;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// read consumes just this one field and nothing more.
			code = proto_util.readUShort(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
}
