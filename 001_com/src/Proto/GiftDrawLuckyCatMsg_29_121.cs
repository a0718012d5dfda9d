/*
 * Decodes a draw result made of a ushort `code` followed by five uints, `id`, `times`, `rate`,
 * `goodsId` and `num`, with no lists or nested types.
 */
using System.IO;

namespace Proto
{
	public class GiftDrawLuckyCatMsg_29_121 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftDrawLuckyCatMsg_29_121()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7545;
        }

		public ushort code;
		public uint id;
		public uint times;
		public uint rate;
		public uint goodsId;
		public uint num;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// There are six reads in a fixed order: `code` first, then the uints as declared. A
			// new field's read must go at the position it holds in the stream, or every value
			// after it shifts.
			this.code = proto_util.readUShort (msdata);
			this.id = proto_util.readUInt (msdata);
			this.times = proto_util.readUInt (msdata);
			this.rate = proto_util.readUInt (msdata);
			this.goodsId = proto_util.readUInt (msdata);
			this.num = proto_util.readUInt (msdata);
		}
    }
}
