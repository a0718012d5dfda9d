/*
 * Decodes one reward update, a byte `id`, a uint `cur` and a byte `state`, read one after another
 * from the stream.
 */
using System.IO;

namespace Proto
{
	public class GiftChapterRewardUpdateMsg_29_92 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftChapterRewardUpdateMsg_29_92()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7516;
        }

		public byte id;
		public uint cur;
		public byte state;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			// The three reads run in wire order. Adding or moving a read here shifts every later
			// read, so `id`, `cur` and `state` must keep this sequence.
			this.id = proto_util.readUByte (msdata);
			this.cur = proto_util.readUInt (msdata);
			this.state = proto_util.readUByte (msdata);
		}
    }
}
