/*
 * Decodes a list of PCostReturnUpdate entries. The element type's readLoop handles the per-entry
 * layout; read only gives it the stream and the target list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftCostReturnGiftUpdateMsg_29_58 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftCostReturnGiftUpdateMsg_29_58()
		{
			// The list is created here rather than in read, so the constructor hook that runs next
			// already sees a usable list.
			this.list = new List<PCustomDataType.PCostReturnUpdate> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7482;
        }

		public List<PCustomDataType.PCostReturnUpdate> list;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			PCustomDataType.PCostReturnUpdate.readLoop (msdata, this.list);
		}
    }
}
