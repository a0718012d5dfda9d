/*
 * Decodes a single bool, `status`, through proto_util.readBool. getCode and read defer to xLua
 * delegates when those are set.
 */
using System.IO;

namespace Proto
{
	public class GiftFbShareStatusMsg_29_47 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFbShareStatusMsg_29_47()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7471;
        }

		public bool status;
		public void read (System.IO.MemoryStream msdata)
		{
            // With a read delegate assigned, `status` keeps its default of false unless the
            // delegate sets it.
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.status = proto_util.readBool (msdata);
		}
    }
}
