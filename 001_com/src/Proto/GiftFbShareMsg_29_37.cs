/*
 * Decodes a share reply made of a ushort `code` followed by a PGoodsSimple list in `goodsList`.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftFbShareMsg_29_37 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFbShareMsg_29_37()
		{
			// The constructor creates `goodsList` first, so the hook that follows and the later
			// PGoodsSimple.readLoop call both get a non-null list to fill.
			this.goodsList = new List<PCustomDataType.PGoodsSimple> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7461;
        }

		public ushort code;
		public List<PCustomDataType.PGoodsSimple> goodsList;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.code = proto_util.readUShort (msdata);
			PCustomDataType.PGoodsSimple.readLoop (msdata, this.goodsList);
		}
    }
}
