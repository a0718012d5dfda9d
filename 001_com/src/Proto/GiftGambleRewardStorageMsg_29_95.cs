/*
 * Decodes a uint `id` followed by a list of uint values; the constructor allocates the list before
 * its hook runs.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftGambleRewardStorageMsg_29_95 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftGambleRewardStorageMsg_29_95()
		{
			this.list = new List<uint> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7519;
        }

		public uint id;
		public List<uint> list;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// `id` is read first and the list second. readLoopUInt starts right after `id`, so
			// swapping the calls would misplace both.
			this.id = proto_util.readUInt (msdata);
			proto_util.readLoopUInt (msdata, this.list);
		}
    }
}
