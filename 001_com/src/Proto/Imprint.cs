/*
 * Decodes server replies for the imprint feature from a MemoryStream into public fields. Each
 * class pairs a static getCode, which returns the message number tied to that class, with a read
 * method. The read method pulls fields in a fixed order through proto_util readers, and uses the
 * readLoop helpers on PCustomDataType types for repeated entries. The numbers equal 130 * 256 plus
 * the class suffix, so ImprintEssenceMsg_130_1 gives 33280 + 1 = 33281.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto
{
    /// <summary>
    /// Hotfix lets XLua replace this class's methods with Lua code at runtime; every class in these
    /// files carries it.
    /// </summary>
    [Hotfix]
    public class ImprintEssenceMsg_130_1 : BaseProto
    {
        public uint val;

        public ImprintEssenceMsg_130_1()
        {
        }

        public static int getCode()
        {
            // 130 * 256 + 1 = 33281, matching the 130_1 suffix.
            return 33281;
        }

        public void read(MemoryStream msdata)
        {
            this.val = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class ImprintExchangeMsg_130_5 : BaseProto
    {
        public ushort code;
        public uint goodsId;

        public ImprintExchangeMsg_130_5()
        {
        }

        public static int getCode()
        {
            return 33285;
        }

        public void read(MemoryStream msdata)
        {
            // code is read before goodsId; reading them in the other order would shift every byte
            // of the payload.
            this.code = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class ImprintOnListMsg_130_10 : BaseProto
    {
        public List<PCustomDataType.PImprintList> list;

        public ImprintOnListMsg_130_10()
        {
            // The list is created here so read can hand an existing instance to readLoop, which
            // fills it from the stream.
            this.list = new List<PCustomDataType.PImprintList>();
        }

        public static int getCode()
        {
            return 33290;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PImprintList.readLoop(msdata, this.list);
        }
    }

    [Hotfix]
    public class ImprintPutonMsg_130_6 : BaseProto
    {
        public ushort code;
        public uint fsLvl;
        public byte pos;
        public uint id;
        public List<PCustomDataType.PImprint> imprint;

        public ImprintPutonMsg_130_6()
        {
            this.imprint = new List<PCustomDataType.PImprint>();
        }

        public static int getCode()
        {
            return 33286;
        }

        public void read(MemoryStream msdata)
        {
            // The order code, fsLvl, pos, id, then the imprint list, must match the sender;
            // swapping any two reads misaligns every later field.
            this.code = proto_util.readUShort(msdata);
            this.fsLvl = proto_util.readUInt(msdata);
            this.pos = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
            // The repeated imprint entries come last, so readLoop consumes them only after all
            // fixed fields are read.
            PCustomDataType.PImprint.readLoop(msdata, this.imprint);
        }
    }

    [Hotfix]
    public class ImprintResolveMsg_130_3 : BaseProto
    {
        public ushort code;
        public uint rewardEssence;

        public ImprintResolveMsg_130_3()
        {
        }

        public static int getCode()
        {
            return 33283;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.rewardEssence = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class ImprintTakeoffMsg_130_7 : BaseProto
    {
        public ushort code;
        public uint fsLvl;
        public byte pos;
        public List<PCustomDataType.PImprint> imprint;

        public ImprintTakeoffMsg_130_7()
        {
            this.imprint = new List<PCustomDataType.PImprint>();
        }

        public static int getCode()
        {
            return 33287;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.fsLvl = proto_util.readUInt(msdata);
            this.pos = proto_util.readUByte(msdata);
            // The layout is the same as in the put-on reply but has no id, so the list starts
            // right after pos.
            PCustomDataType.PImprint.readLoop(msdata, this.imprint);
        }
    }

    [Hotfix]
    public class ImprintUpgradeMsg_130_4 : BaseProto
    {
        public ushort code;
        public uint fsLvl;
        public byte pos;
        public ushort lvl;

        public ImprintUpgradeMsg_130_4()
        {
        }

        public static int getCode()
        {
            return 33284;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.fsLvl = proto_util.readUInt(msdata);
            this.pos = proto_util.readUByte(msdata);
            // lvl is the last field read; nothing follows it in this reply.
            this.lvl = proto_util.readUShort(msdata);
        }
    }
}
