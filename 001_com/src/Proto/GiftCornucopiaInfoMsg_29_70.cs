/*
 * Decodes a list of PGiftCornucopiaInfo records. The constructor allocates the list, and read then
 * lets PGiftCornucopiaInfo.readLoop fill it from the stream.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftCornucopiaInfoMsg_29_70 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftCornucopiaInfoMsg_29_70()
		{
			// Creating the list before the constructor hook keeps it non-null for the hook and for
			// read, which passes it straight to readLoop.
			this.list = new List<PCustomDataType.PGiftCornucopiaInfo> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7494;
        }

		public List<PCustomDataType.PGiftCornucopiaInfo> list;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			PCustomDataType.PGiftCornucopiaInfo.readLoop (msdata, this.list);
		}
    }
}
