/*
 * Decodes a reward reply made of a ushort `code` followed by two uints, `id` and `index`, taken
 * from the stream in that order.
 */
using System.IO;

namespace Proto
{
	public class GiftCornucopiaRewardMsg_29_71 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftCornucopiaRewardMsg_29_71()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7495;
        }

		public ushort code;
		public uint id;
		public uint index;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// The stream position moves forward with each call, so reordering these three lines
			// would put bytes meant for one field into another.
			this.code = proto_util.readUShort (msdata);
			this.id = proto_util.readUInt (msdata);
			this.index = proto_util.readUInt (msdata);
		}
    }
}
