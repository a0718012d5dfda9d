/*
 * Decodes a message whose whole body is a PCostReturnGift list. PCostReturnGift.readLoop fills it
 * into the list that the constructor allocates.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftCostReturnGiftMsg_29_56 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftCostReturnGiftMsg_29_56()
		{
			this.list = new List<PCustomDataType.PCostReturnGift> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7480;
        }

		public List<PCustomDataType.PCostReturnGift> list;
		public void read (System.IO.MemoryStream msdata)
		{
            // The delegate check comes first, so an assigned hotfix replaces decoding entirely and
            // nothing after the early return runs, readLoop included.
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			PCustomDataType.PCostReturnGift.readLoop (msdata, this.list);
		}
    }
}
