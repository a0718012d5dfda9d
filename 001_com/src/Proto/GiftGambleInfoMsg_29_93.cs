/*
 * Decodes a list of PGamble entries, which PGamble.readLoop fills into the list allocated in the
 * constructor.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftGambleInfoMsg_29_93 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftGambleInfoMsg_29_93()
		{
			this.list = new List<PCustomDataType.PGamble> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7517;
        }

		public List<PCustomDataType.PGamble> list;
		public void read (System.IO.MemoryStream msdata)
		{
            // A non-null read delegate gets this instance and the stream and replaces decoding;
            // the method returns right after calling it.
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			PCustomDataType.PGamble.readLoop (msdata, this.list);
		}
    }
}
