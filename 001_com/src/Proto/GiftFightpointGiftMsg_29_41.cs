/*
 * Decodes a bare list of uint values through proto_util.readLoopUInt; the message has no other
 * fields.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftFightpointGiftMsg_29_41 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFightpointGiftMsg_29_41()
		{
			// The list is built before the constructor hook, so the hook, and later readLoopUInt,
			// which gets the list as an argument, both work on an existing instance.
			this.list = new List<uint> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7465;
        }

		public List<uint> list;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			proto_util.readLoopUInt (msdata, this.list);
		}
    }
}
