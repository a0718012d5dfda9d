/*
 * Decodes a second group of incoming messages with the same pattern. Each getCode is 0x6f00 plus
 * the name's last number, so 0x6f08 is 111 * 256 + 8. Each read fills public fields from a
 * MemoryStream in declaration order, and hands lists to the readLoop helpers of PKeyValue,
 * PBraveDuelRank or PRobot.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class BraveDuelBattleResultMsg_111_8 : BaseProto
    {
        public byte result;
        public byte win;
        public byte winScore;
        public byte killScore;
        public List<PKeyValue> goodsList;

        public BraveDuelBattleResultMsg_111_8()
        {
            this.goodsList = new List<PKeyValue>();
        }

        public static int getCode()
        {
            return 0x6f08;
        }

        public void read(MemoryStream msdata)
        {
            // Four single bytes come first: result, win, winScore, killScore. Each holds 0 to 255,
            // and the goods list follows them.
            this.result = proto_util.readUByte(msdata);
            this.win = proto_util.readUByte(msdata);
            this.winScore = proto_util.readUByte(msdata);
            this.killScore = proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, this.goodsList);
        }
    }

    public class BraveDuelInfoMsg_111_2 : BaseProto
    {
        public byte section;
        public ushort winPos;
        public ushort scorePos;
        public ulong hp;
        public uint mp;
        public uint win;
        public uint score;
        public uint winMax;
        public uint scoreSum;
        public byte rankId;
        public List<PKeyValue> goodsList;

        public BraveDuelInfoMsg_111_2()
        {
            this.goodsList = new List<PKeyValue>();
        }

        public static int getCode()
        {
            return 0x6f02;
        }

        public void read(MemoryStream msdata)
        {
            // Fixed fields are read in a strict order, from section through rankId, and only then
            // the goods list; inserting or reordering a read here shifts every later field.
            this.section = proto_util.readUByte(msdata);
            this.winPos = proto_util.readUShort(msdata);
            this.scorePos = proto_util.readUShort(msdata);
            // hp is the only ulong in this message and is read with readULong, while mp and the
            // four counters after it are uints.
            this.hp = proto_util.readULong(msdata);
            this.mp = proto_util.readUInt(msdata);
            this.win = proto_util.readUInt(msdata);
            this.score = proto_util.readUInt(msdata);
            this.winMax = proto_util.readUInt(msdata);
            this.scoreSum = proto_util.readUInt(msdata);
            this.rankId = proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, this.goodsList);
        }
    }

    public class BraveDuelMatchResultMsg_111_6 : BaseProto
    {
        public byte group;
        public ulong otherId;
        public ushort serverId;
        public byte job;
        public string name;

        public BraveDuelMatchResultMsg_111_6()
        {
            // name starts as string.Empty, so an instance not yet read never holds a null name;
            // read replaces it with whatever readString returns.
            this.name = string.Empty;
        }

        public static int getCode()
        {
            return 0x6f06;
        }

        public void read(MemoryStream msdata)
        {
            this.group = proto_util.readUByte(msdata);
            this.otherId = proto_util.readULong(msdata);
            this.serverId = proto_util.readUShort(msdata);
            this.job = proto_util.readUByte(msdata);
            // name is read last, after the fixed-width group, otherId, serverId and job fields.
            this.name = proto_util.readString(msdata);
        }
    }

    public class BraveDuelRankMsg_111_3 : BaseProto
    {
        public List<PBraveDuelRank> list;

        public BraveDuelRankMsg_111_3()
        {
            this.list = new List<PBraveDuelRank>();
        }

        public static int getCode()
        {
            return 0x6f03;
        }

        public void read(MemoryStream msdata)
        {
            PBraveDuelRank.readLoop(msdata, this.list);
        }
    }

    public class BraveDuelResetMsg_111_9 : BaseProto
    {
        public static int getCode()
        {
            return 0x6f09;
        }

        /// <summary>
        /// Reads nothing because this message has no body; the stream position is left where it
        /// was.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }

    public class BraveDuelRobotMsg_111_11 : BaseProto
    {
        public List<PRobot> list;

        public BraveDuelRobotMsg_111_11()
        {
            this.list = new List<PRobot>();
        }

        public static int getCode()
        {
            return 0x6f0b;
        }

        public void read(MemoryStream msdata)
        {
            // The payload is only a PRobot list, with no code or count field read here first.
            PRobot.readLoop(msdata, this.list);
        }
    }

    public class BraveDuelStartFightMsg_111_7 : BaseProto
    {
        public byte time;

        public static int getCode()
        {
            return 0x6f07;
        }

        public void read(MemoryStream msdata)
        {
            // time is kept as one byte, so it ranges from 0 to 255.
            this.time = proto_util.readUByte(msdata);
        }
    }

    public class BraveDuelStartMatchMsg_111_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x6f04;
        }

        public void read(MemoryStream msdata)
        {
            // The ushort code is the whole payload.
            this.code = proto_util.readUShort(msdata);
        }
    }
}
