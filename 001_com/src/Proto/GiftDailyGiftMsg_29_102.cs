/*
 * Decodes a message made of a PDailyGiftItem list, which PDailyGiftItem.readLoop reads from the
 * stream into the list created in the constructor.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftDailyGiftMsg_29_102 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftDailyGiftMsg_29_102()
		{
			this.list = new List<PCustomDataType.PDailyGiftItem> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        /// <summary>
        /// getCode is static, so it can be called before any instance exists. It returns the hotfix
        /// delegate's value when one is assigned, and otherwise the fixed code below.
        /// </summary>
        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7526;
        }

		public List<PCustomDataType.PDailyGiftItem> list;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			PCustomDataType.PDailyGiftItem.readLoop (msdata, this.list);
		}
    }
}
