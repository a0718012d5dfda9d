/*
 * Decodes a ushort code and a byte type, then two counted sequences in turn:
 * PCustomDataType.PTrumpSet records into activeList and PCustomDataType.PKeyValue records into
 * petHpInfo. Both lists are created in the constructor before the constructor hotfix runs. read
 * uses the built-in order only when no read bridge is set.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TrumpActiveMsg_38_14
    {
        public ushort code;
        public byte type;
        public List<PCustomDataType.PTrumpSet> activeList;
        public List<PCustomDataType.PKeyValue> petHpInfo;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpActiveMsg_38_14()
        {
            this.activeList = new List<PCustomDataType.PTrumpSet>();
            this.petHpInfo = new List<PCustomDataType.PKeyValue>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9742 is 38 * 256 + 14.
            return 9742;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.type = proto_util.readUByte(msdata);
                // activeList must be read completely before petHpInfo, because the second sequence
                // starts where the first one ends in the stream.
                PCustomDataType.PTrumpSet.readLoop(msdata, this.activeList);
                PCustomDataType.PKeyValue.readLoop(msdata, this.petHpInfo);
            }
        }
    }
}
