/*
 * Decodes a single byte, `state`, from a MemoryStream; getCode and read can be overridden by xLua
 * delegates.
 */
using System.IO;

namespace Proto
{
	public class GiftFiveStarClickMsg_29_53 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		/// <summary>
		/// The constructor calls its hook only when one is assigned. With none set, `state` keeps
		/// its default of 0 until read runs.
		/// </summary>
		public GiftFiveStarClickMsg_29_53()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7477;
        }

		public byte state;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.state = proto_util.readUByte (msdata);
		}
    }
}
