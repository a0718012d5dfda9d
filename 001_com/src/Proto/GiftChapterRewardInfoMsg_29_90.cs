/*
 * Decodes a message made only of a PChapterReward list. Read passes the stream to
 * PChapterReward.readLoop, which fills the list built in the constructor.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GiftChapterRewardInfoMsg_29_90 : BaseProto
		{
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		private static XLua.DelegateBridge __Hotfix0_read;

		public GiftChapterRewardInfoMsg_29_90()
		{
			this.list = new List<PCustomDataType.PChapterReward> ();
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}

        public static int getCode()
        {
            if (__Hotfix0_getCode != null)
                return __Hotfix0_getCode.__Gen_Delegate_Imp18();
            return 7514;
        }

		public List<PCustomDataType.PChapterReward> list;
		public void read (System.IO.MemoryStream msdata)
		{
            // A non-null read delegate takes over completely and returns early, so the readLoop
            // call below is skipped and the list stays as the delegate leaves it.
            if(__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp29(this, msdata);
                return;
            }
			PCustomDataType.PChapterReward.readLoop (msdata, this.list);
		}
    }
}
