/*
 * Decodes a ushort code and then a counted sequence of PCustomDataType.PTrumpActive records into
 * trumpList. Each of the three members hands its work to its own static hotfix bridge when that
 * bridge is set.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TrumpActiveMsg_38_9 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PTrumpActive> trumpList;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpActiveMsg_38_9()
        {
            // The list is created ahead of the constructor hotfix, so both the hotfix and readLoop
            // see a list.
            this.trumpList = new List<PCustomDataType.PTrumpActive>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9737 is 38 * 256 + 9.
            return 9737;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.code = proto_util.readUShort(msdata);
                PCustomDataType.PTrumpActive.readLoop(msdata, this.trumpList);
            }
        }
    }
}
