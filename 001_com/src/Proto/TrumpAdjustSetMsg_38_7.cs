/*
 * Decodes, in stream order, a ushort code, a byte set, a uint mainId and a counted sequence of
 * PCustomDataType.PKeyValue records into assistList, unless a hotfix bridge takes over reading.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TrumpAdjustSetMsg_38_7
    {
        public ushort code;
        public byte set;
        public uint mainId;
        public List<PCustomDataType.PKeyValue> assistList;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAdjustSetMsg_38_7()
        {
            // assistList exists before the constructor hotfix runs and before read passes it to
            // readLoop.
            this.assistList = new List<PCustomDataType.PKeyValue>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9735 is 38 * 256 + 7.
            return 9735;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.set = proto_util.readUByte(msdata);
                // mainId must be read before readLoop, because the sequence follows it in the
                // stream.
                this.mainId = proto_util.readUInt(msdata);
                PCustomDataType.PKeyValue.readLoop(msdata, this.assistList);
            }
        }
    }
}
