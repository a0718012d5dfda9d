/*
 * Decodes three incoming message payloads. Each class holds public fields, a static getCode that
 * returns its message code, and a read that fills the fields from a MemoryStream through
 * proto_util in a fixed order. Every constructor, getCode and read first checks a static XLua
 * DelegateBridge and, when a Lua hotfix has set it, forwards the call to Lua instead of running
 * the C# body.
 */
namespace Proto {
    using System.IO;
    using XLua;

    public class GuardActiveMsg_63_2 { // C -> S
        public ushort code; // [结果或错误码]
        /// <summary>
        /// A single byte, so only guard ids 0 to 255 fit in this message.
        /// </summary>
        public byte guardId; // 守护id
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GuardActiveMsg_63_2()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3f02 = 63 * 256 + 2 = 16130; the high byte 63 and the low byte 2 match the _63_2
            // suffix.
            return 0x3f02;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // code is consumed first, so guardId is taken from the bytes right after it.
                this.code = proto_util.readUShort(msdata);
                this.guardId = proto_util.readUByte(msdata);
            }
        }
    }

    public class GuardAdvanceMsg_63_2 : BaseProto { // C -> S
        public ushort code; // [结果或错误码]
        /// <summary>
        /// A byte, so reported levels range from 0 to 255.
        /// </summary>
        public byte lvl; // 升级后等级
        public uint bless; // 总祝福值
        public uint blessExpire; // 祝福值失效时间 时间戳
        public uint blessCount; // 赐福次数
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GuardAdvanceMsg_63_2()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            return 0x3f02;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // The order is code, lvl, bless, blessExpire, blessCount. The last three are all
                // uint, so swapping two of those lines compiles and runs but silently exchanges
                // their values.
                this.code = proto_util.readUShort(msdata);
                this.lvl = proto_util.readUByte(msdata);
                this.bless = proto_util.readUInt(msdata);
                this.blessExpire = proto_util.readUInt(msdata);
                this.blessCount = proto_util.readUInt(msdata);
            }
        }
    }

    /// <summary>
    /// Carries the same three kinds of value as the tail of GuardAdvanceMsg_63_2 (bless, expiry and
    /// count), with no code or level in front.
    /// </summary>
    public class GuardBlessExpireMsg_63_7 : BaseProto {
        public uint bless; // 祝福值
        public uint expire; // 祝福值失效时间 时间戳
        public uint count; // 赐福次数
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public GuardBlessExpireMsg_63_7()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp18();
            }
            // 0x3f07 = 63 * 256 + 7 = 16135, matching the _63_7 suffix.
            return 0x3f07;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // No code field is read; the payload begins directly with bless.
                this.bless = proto_util.readUInt(msdata);
                this.expire = proto_util.readUInt(msdata);
                this.count = proto_util.readUInt(msdata);
            }
        }
    }
}
