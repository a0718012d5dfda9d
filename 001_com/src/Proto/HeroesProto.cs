/*
 * Two message classes each return a fixed number from a static getCode and fill their public
 * fields from a MemoryStream in read. The constructor, getCode and read each check their own
 * static XLua DelegateBridge first. When that bridge is set, the call goes to it and the C# body
 * below is skipped.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
	public class HeroesPosMsg_19_9 : BaseProto
	{
		public ushort pos;
		public HeroesPosMsg_19_9()
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}
		/// <summary>
		/// Static, so the number can be queried without an instance. The bridge check still runs on
		/// each call, and a set bridge replaces 4873 entirely.
		/// </summary>
		public static int getCode()
		{
			if (__Hotfix0_getCode != null)
			{
				return __Hotfix0_getCode.__Gen_Delegate_Imp18();
			}
			return 4873;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// This is the message's only field, read from wherever the stream position currently
			// stands.
			pos = proto_util.readUShort(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class HeroesTop10Msg_19_1 : BaseProto
	{
		public List<PCustomDataType.PHeroes> list;
		public HeroesTop10Msg_19_1()
		{
			list= new List<PCustomDataType.PHeroes>();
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
			return 4865;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// The list made in the constructor is handed to readLoop. read never swaps it for a
			// new list, so a reused instance passes the same list again.
			PCustomDataType.PHeroes.readLoop(msdata,list);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
}
