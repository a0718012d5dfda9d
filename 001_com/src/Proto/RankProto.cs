/*
 * Four decoders for rank messages. Each has a static getCode with a fixed number, a constructor
 * that allocates any list field, and a read that fills public fields from a MemoryStream in stream
 * order. An installed XLua DelegateBridge for any of these members takes the call, and the
 * built-in code is skipped.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
	public class RankGetGoalRewardMsg_20_4 : BaseProto
	{
		public ushort code;
		public uint rankType;
		public RankGetGoalRewardMsg_20_4()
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
			// Returned only when no getCode bridge is set; otherwise the bridge's value is used.
			return 5124;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			rankType = proto_util.readUInt(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class RankInfoMsg_20_1 : BaseProto
	{
		public ushort code;
		public ushort type;
		public byte pageSum;
		public byte page;
		public List<PCustomDataType.PRank> info;
		public ushort pos;
		public bool isNormal;
		public RankInfoMsg_20_1()
		{
			// info exists before read runs, so callers can iterate it without a null check even if
			// read is never called.
			info= new List<PCustomDataType.PRank>();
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
			return 5121;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			code = proto_util.readUShort(msdata);
			type = proto_util.readUShort(msdata);
			// pageSum and page are bytes, so paging values stay in 0 through 255.
			pageSum = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			PCustomDataType.PRank.readLoop(msdata,info);
			// pos and isNormal sit after the variable-length list. They decode correctly only if
			// readLoop consumes exactly the list's bytes.
			pos = proto_util.readUShort(msdata);
			isNormal = proto_util.readBool(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class RankOpenActivityMsg_20_2 : BaseProto
	{
		public List<PCustomDataType.PRankActivity> list;
		public RankOpenActivityMsg_20_2()
		{
			list= new List<PCustomDataType.PRankActivity>();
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
			return 5122;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// read consumes only the activity list, with no leading code field.
			PCustomDataType.PRankActivity.readLoop(msdata,list);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
	public class RankUpdateGoalStateMsg_20_3 : BaseProto
	{
		public uint rankType;
		public byte goalState;
		public RankUpdateGoalStateMsg_20_3()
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
			return 5123;
		}
		public void read(System.IO.MemoryStream msdata)
		{
			if (__Hotfix0_read != null)
			{
				__Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
				return;
			}
			// Unlike RankGetGoalRewardMsg_20_4, there is no leading code here; rankType is the
			// first value taken from the stream.
			rankType = proto_util.readUInt(msdata);
			goalState = proto_util.readUByte(msdata);
		}
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_getCode;
		private static DelegateBridge __Hotfix0_read;
	}
}
