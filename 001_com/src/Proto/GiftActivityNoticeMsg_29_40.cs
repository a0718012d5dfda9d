/*
 * Decodes a message made of a byte `type` and a list of PActivityNotice entries from a
 * MemoryStream. When an xLua DelegateBridge is assigned, getCode and read hand all their work to
 * it, while the constructor calls its own hook after setup.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftActivityNoticeMsg_29_40 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftActivityNoticeMsg_29_40()
		{
			// The list is created before the constructor hook runs, so the hook and read can both
			// fill it without a null check.
			this.info = new List<PCustomDataType.PActivityNotice> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7464;
        }

		public byte type;
		public List<PCustomDataType.PActivityNotice> info;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.type = proto_util.readUByte (msdata);
			PCustomDataType.PActivityNotice.readLoop (msdata, this.info);
		}
    }
}
