/*
 * Decodes a status message of six fields: a byte state, a uint restTime, then four bytes
 * freeTimes, restConvoyTimes, restRobTimes and fairy. read takes them from the stream in exactly
 * this order, and each method defers to its static bridge when one is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyInfoMsg_85_1 : BaseProto
	{
		public byte state;
		public uint restTime;
		public byte freeTimes;
		public byte restConvoyTimes;
		public byte restRobTimes;
		public byte fairy;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;
		public static int getCode()
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_getCode;
			if (_Gen_Base != null)
			{
					return _Gen_Base.__Gen_Delegate_Imp18();
			}
			return (21761);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			state = proto_util.readUByte(msdata);
			// The only uint here. Moving this read would shift every byte field after it.
			restTime = proto_util.readUInt(msdata);
			freeTimes = proto_util.readUByte(msdata);
			restConvoyTimes = proto_util.readUByte(msdata);
			restRobTimes = proto_util.readUByte(msdata);
			fairy = proto_util.readUByte(msdata);
		}
		public ConvoyInfoMsg_85_1()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
