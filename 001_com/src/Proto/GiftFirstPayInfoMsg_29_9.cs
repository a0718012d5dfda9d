/*
 * Decodes one byte, `type`, from the stream. xLua delegates can stand in for the constructor's
 * tail, for getCode and for read.
 */
using System.IO;

namespace Proto
{
	public class GiftFirstPayInfoMsg_29_9
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFirstPayInfoMsg_29_9()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7433;
        }

		public byte type;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// When no read delegate is set, this is the only read, so exactly one value is taken
			// from the stream.
			this.type = proto_util.readUByte (msdata);
		}
    }
}
