/*
 * Decodes a reply with one field, a ushort `code`, from a MemoryStream; xLua delegates can stand
 * in for getCode and read.
 */
using System.IO;

namespace Proto
{
	public class GiftBuyInvestmentPlanMsg_29_12 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftBuyInvestmentPlanMsg_29_12()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            // When a hotfix delegate is assigned, its result is returned instead of the constant
            // below, which applies only while no delegate is set.
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7436;
        }

		public ushort code;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.code = proto_util.readUShort (msdata);
		}
    }
}
