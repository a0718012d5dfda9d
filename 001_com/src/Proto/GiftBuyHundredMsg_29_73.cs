/*
 * Decodes a reply that holds a ushort `code` and a uint `id`. Unless a hotfix delegate replaces
 * it, read fills these fields in stream order.
 */
using System.IO;

namespace Proto
{
	public class GiftBuyHundredMsg_29_73 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftBuyHundredMsg_29_73()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7497;
        }

		public ushort code;
		public uint id;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// `code` must be read before `id`, because each call reads from the stream's current
			// position; swapping the two lines would misalign both values.
			this.code = proto_util.readUShort (msdata);
			this.id = proto_util.readUInt (msdata);
		}
    }
}
