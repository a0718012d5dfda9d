/*
 * Decodes a reply with one field, a ushort `code`, from a MemoryStream.
 */
using System.IO;

namespace Proto
{
	public class GiftGetFirstPayMsg_29_10
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		/// <summary>
		/// The constructor runs its xLua hook only when one is assigned. With none set, `code`
		/// stays 0 until read runs.
		/// </summary>
		public GiftGetFirstPayMsg_29_10()
		{
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7434;
        }

		public ushort code;
		public void read (System.IO.MemoryStream msdata)
		{
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			this.code = proto_util.readUShort (msdata);
		}
    }
}
