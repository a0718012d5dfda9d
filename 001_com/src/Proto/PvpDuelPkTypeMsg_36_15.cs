/*
 * Decodes a counted sequence of PCustomDataType.PRobot records into robot, but only after
 * proto_util.IsChecksumValid accepts the stream. getCode returns 9231, which is 36 * 256 + 15,
 * unless a bridge overrides it.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PvpDuelPkTypeMsg_36_15 : BaseProto
    {
        public List<PCustomDataType.PRobot> robot;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelPkTypeMsg_36_15()
        {
            this.robot = new List<PCustomDataType.PRobot>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9231;
        }

        /// <summary>
        /// When the checksum test fails, read returns early and robot keeps its earlier contents,
        /// which are empty after construction.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            // A set bridge skips the checksum test as well as the built-in decoding.
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else if (!proto_util.IsChecksumValid(msdata))
                return;
            else
                PCustomDataType.PRobot.readLoop(msdata, this.robot);
        }
    }
}
