/*
 * Decodes a ushort `code` and a ushort `id`, read one after the other from a MemoryStream.
 */
using System.IO;

namespace Proto
{
	public class GiftGetFbInviteRewardMsg_29_50 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftGetFbInviteRewardMsg_29_50()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7474;
        }

		public ushort code;
		public ushort id;
		public void read (System.IO.MemoryStream msdata)
		{
            // When a read delegate is set, it does the decoding in place of the two lines below.
            // Without one, `code` and `id` are read in declaration order.
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.code = proto_util.readUShort (msdata);
			this.id = proto_util.readUShort (msdata);
		}
    }
}
