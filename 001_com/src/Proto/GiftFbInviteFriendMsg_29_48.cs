/*
 * Decodes a reply made of a ushort `code` and a list of strings in `fbUidList`, which
 * proto_util.readLoopString fills.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftFbInviteFriendMsg_29_48 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFbInviteFriendMsg_29_48()
		{
			// readLoopString takes the list as an argument and its return value is not used, so
			// the list must already exist when read runs.
			this.fbUidList = new List<string> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7472;
        }

		public ushort code;
		public List<string> fbUidList;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.code = proto_util.readUShort (msdata);
			proto_util.readLoopString (msdata, this.fbUidList);
		}
    }
}
