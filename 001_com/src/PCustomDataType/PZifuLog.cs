/*
 * Serializes a log entry made of time, type, a robbedReward list of PGoodsSimple, and a full
 * PZifuAttack record at the end. The nested record is read and written in place through
 * attackInfo's own read and write, so its bytes follow the list directly with no count or length
 * in front. Loop helpers and copies follow the same pattern as the other records, framing lists
 * with a short count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PZifuLog : BaseProto
    {
        public uint time;

        public byte type;

        public List<PGoodsSimple> robbedReward;

        public PZifuAttack attackInfo;


        public PZifuLog()
        {
            robbedReward = new List<PGoodsSimple>();
            // attackInfo is created here because read calls attackInfo.read on the existing object
            // instead of assigning a new one. If it were set to null, read and write would throw.
            attackInfo = new PZifuAttack();
        }


        public void read(MemoryStream msdata)
        {


            time = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            PGoodsSimple.readLoop(msdata, robbedReward);
            // Must stay last to match write, which also emits attackInfo after robbedReward.
            attackInfo.read(msdata);

        }

        public void write(MemoryStream msdata)
        {

            proto_util.writeUInt(msdata, time);
            proto_util.writeUByte(msdata, type);
            PGoodsSimple.writeLoop(msdata, robbedReward);
            attackInfo.write(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PZifuLog> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PZifuLog t = new PZifuLog();
                t.read(msdata);
                p.Add(t);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PZifuLog> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZifuLog t in p)
            {
                t.write(msdata);
            }
        }

        public PZifuLog ShallowCopy()
        {
            // The clone points to the same attackInfo and robbedReward objects as the original.
            return (PZifuLog)this.MemberwiseClone();
        }

        public PZifuLog DeepCopy()
        {
            MemoryStream _tempStream = new MemoryStream();
            this.write(_tempStream);

            _tempStream.Position = 0;

            PZifuLog _result = new PZifuLog();
            _result.read(_tempStream);

            return _result;
        }
    }
}
