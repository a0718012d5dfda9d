/*
 * Decodes a ushort `code`, a uint `id` and a byte `pos`; read can be replaced by an xLua delegate.
 */
using System.IO;

namespace Proto
{
	public class GiftGetCostReturnGiftMsg_29_57 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftGetCostReturnGiftMsg_29_57()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7481;
        }

		public ushort code;
		public uint id;
		public byte pos;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// Each call reads from where the last one stopped, so these lines define the layout:
			// `code`, then `id`, then `pos`. Reordering them changes which bytes land in which
			// field.
			this.code = proto_util.readUShort (msdata);
			this.id = proto_util.readUInt (msdata);
			this.pos = proto_util.readUByte (msdata);
		}
    }
}
