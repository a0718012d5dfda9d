/*
 * Decodes a gamble result made of a ushort `code`, a uint `id`, then three lists in order: plain
 * uints in `reward`, PGambleLog entries in `log` and PGoodsSimple entries in `goodsList`. The
 * constructor allocates all three lists before its hook runs.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftDoGambleMsg_29_94 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftDoGambleMsg_29_94()
		{
			this.reward = new List<uint> ();
			this.log = new List<PCustomDataType.PGambleLog> ();
			this.goodsList = new List<PCustomDataType.PGoodsSimple> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7518;
        }

		public ushort code;
		public uint id;
		public List<uint> reward;
		public List<PCustomDataType.PGambleLog> log;
		public List<PCustomDataType.PGoodsSimple> goodsList;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// The scalars come first and the lists follow. Each loop reader starts where the
			// previous one stopped, so the order of these five calls is the wire layout and must
			// not change.
			this.code = proto_util.readUShort (msdata);
			this.id = proto_util.readUInt (msdata);
			proto_util.readLoopUInt (msdata, this.reward);
			PCustomDataType.PGambleLog.readLoop (msdata, this.log);
			PCustomDataType.PGoodsSimple.readLoop (msdata, this.goodsList);
		}
    }
}
