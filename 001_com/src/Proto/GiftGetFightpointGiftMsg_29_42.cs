/*
 * Decodes a ushort `code` followed by a uint `type`, with xLua delegates able to take over getCode
 * and read.
 */
using System.IO;

namespace Proto
{
	public class GiftGetFightpointGiftMsg_29_42 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftGetFightpointGiftMsg_29_42()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7466;
        }

		public ushort code;
		public uint type;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// `code` is read with readUShort and `type` with readUInt. Each field needs the reader
			// that matches its own type, or every later value shifts.
			this.code = proto_util.readUShort (msdata);
			this.type = proto_util.readUInt (msdata);
		}
    }
}
