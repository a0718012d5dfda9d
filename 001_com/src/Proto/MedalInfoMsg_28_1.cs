/*
 * Decodes a single ushort, `medal`, from a MemoryStream; getCode and read defer to xLua delegates
 * when those are set.
 */
using System.IO;

namespace Proto
{
	public class MedalInfoMsg_28_1 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public MedalInfoMsg_28_1()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            // When a delegate is assigned, its value is returned instead of the constant below.
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7169;
        }

		public ushort medal;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.medal = proto_util.readUShort (msdata);
		}
    }
}
