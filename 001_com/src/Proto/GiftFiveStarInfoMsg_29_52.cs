/*
 * Decodes a string `url`, a byte `state` and a PGoodsSimple list named `reward`, in that order.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftFiveStarInfoMsg_29_52 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftFiveStarInfoMsg_29_52()
		{
			// `url` starts as string.Empty rather than null, so it is non-null even if read never
			// runs or a read delegate leaves it unset.
			this.url = string.Empty;
			this.reward = new List<PCustomDataType.PGoodsSimple> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7476;
        }

		public string url;
		public byte state;
		public List<PCustomDataType.PGoodsSimple> reward;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// The string comes first, and its read must finish before `state` is taken from the
			// stream; the reward list is read last.
			this.url = proto_util.readString (msdata);
			this.state = proto_util.readUByte (msdata);
			PCustomDataType.PGoodsSimple.readLoop (msdata, this.reward);
		}
    }
}
