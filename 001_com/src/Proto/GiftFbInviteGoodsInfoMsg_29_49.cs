/*
 * Decodes a PFbInviteGoods list followed by a ushort `hasInviteCount`; the constructor allocates
 * the list and read fills both fields.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftFbInviteGoodsInfoMsg_29_49 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFbInviteGoodsInfoMsg_29_49()
		{
			this.inviteGoodsList = new List<PCustomDataType.PFbInviteGoods> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7473;
        }

		public List<PCustomDataType.PFbInviteGoods> inviteGoodsList;
		public ushort hasInviteCount;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// Here the list comes before the scalar. readLoop must consume all of its entries
			// first, so `hasInviteCount` is read from the bytes right after the last entry.
			PCustomDataType.PFbInviteGoods.readLoop (msdata, this.inviteGoodsList);
			this.hasInviteCount = proto_util.readUShort (msdata);
		}
    }
}
