/*
 * Decodes three incoming message payloads into plain objects. Each class pairs public fields with
 * a static getCode that returns its message code and a read that fills the fields from a
 * MemoryStream in a fixed order, using proto_util for scalars and PGoodsSimple.readLoop for lists.
 * Constructors, getCode and read each first check their own static XLua DelegateBridge. When a Lua
 * hotfix has set it, the call goes to Lua, and getCode and read then skip their C# body.
 */
namespace Proto {
    using System.Collections.Generic;
    using System.IO;
    using XLua;

    public class CollectEndMsg_62_2 : BaseProto {
        public ushort code; // 复用错误码
        public byte type; // 1 采集 2 打坐 3 雕像 4 医师
        public uint id;
        public uint elemId; // 采集元素id
        /// <summary>
        /// Created in the constructor and filled by read, which hands this list straight to
        /// readLoop, so it must already exist when read runs.
        /// </summary>
        public List<PCustomDataType.PGoodsSimple> goods; // 资源type/num
        public List<PCustomDataType.PGoodsSimple> other; // 其它type/num
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public CollectEndMsg_62_2()
        {
            // Both lists are allocated before the constructor bridge is checked, so a Lua
            // constructor patch runs on an object whose lists already exist.
            this.goods = new List<PCustomDataType.PGoodsSimple>();
            this.other = new List<PCustomDataType.PGoodsSimple>();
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
            // 0x3e02 is 62 * 256 + 2 = 15874: the high byte 0x3e (62) and the low byte 0x02 (2)
            // line up with the _62_2 suffix of the class name.
            return 0x3e02;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                // When patched, Lua takes over the whole decode and decides how much of msdata is
                // consumed; none of the C# reads below run.
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
            else
            {
                // Reads run in wire order code, type, id, elemId, goods, other, and each read
                // continues where the previous one stopped, so reordering these lines would assign
                // bytes to the wrong fields.
                this.code = proto_util.readUShort(msdata);
                this.type = proto_util.readUByte(msdata);
                this.id = proto_util.readUInt(msdata);
                this.elemId = proto_util.readUInt(msdata);
                PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
                PCustomDataType.PGoodsSimple.readLoop(msdata, this.other);
            }
        }
    }

    /// <summary>
    /// Has no data fields; without a hotfix its read leaves msdata untouched, and getCode is the
    /// only thing that tells it apart.
    /// </summary>
    public class CollectQuitMsg_62_3 : BaseProto {
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public CollectQuitMsg_62_3()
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
            // 0x3e03 = 62 * 256 + 3, matching the _62_3 suffix.
            return 0x3e03;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msdata);
            }
        }
    }

    public class CollectStartMsg_62_1 : BaseProto {
        public ushort code; // 复用错误码
        public byte type; // 1 采集 2 打坐 3 雕像 4 医师
        public uint id; // 采集物NPCID 打坐/雕像(雕像ID) 医师(0)
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public CollectStartMsg_62_1()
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
            // 0x3e01 = 62 * 256 + 1, matching the _62_1 suffix.
            return 0x3e01;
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
                // Reads only three scalars and no lists, so the constructor allocates nothing
                // before its bridge check.
                this.code = proto_util.readUShort(msdata);
                this.type = proto_util.readUByte(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
}
