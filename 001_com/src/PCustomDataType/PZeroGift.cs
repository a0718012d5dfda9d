/*
 * Serializes a record made of an id, two lists of PGoodsSimple entries, a uint remianTime and a
 * state byte, in that order. Each nested list is written through PGoodsSimple.writeLoop and read
 * back through PGoodsSimple.readLoop, so each list carries its own count inside the record.
 * DeepCopy writes the record into a scratch stream and reads it into a new instance, which gives
 * the copy separate lists. ShallowCopy keeps the original lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PZeroGift : BaseProto
    {
        public ushort id;

        public List<PGoodsSimple> zeroReward;

        public List<PGoodsSimple> returnReward;

        public uint remianTime;

        public byte state;


        public PZeroGift()
        {
            // Both lists must exist before read runs, because read passes them to
            // PGoodsSimple.readLoop to be filled rather than assigning new lists.
            zeroReward = new List<PGoodsSimple>();
            returnReward = new List<PGoodsSimple>();
        }


        public void read(MemoryStream msdata)
        {


            id = proto_util.readUShort(msdata);
            PGoodsSimple.readLoop(msdata, zeroReward);
            PGoodsSimple.readLoop(msdata, returnReward);
            remianTime = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);

        }

        public void write(MemoryStream msdata)
        {

            proto_util.writeUShort(msdata, id);
            PGoodsSimple.writeLoop(msdata, zeroReward);
            PGoodsSimple.writeLoop(msdata, returnReward);
            proto_util.writeUInt(msdata, remianTime);
            proto_util.writeUByte(msdata, state);
        }

        public static void readLoop(MemoryStream msdata, List<PZeroGift> p)
        {
            // The count is read as a signed short, so zero or a negative value adds nothing.
            // Entries are appended after whatever p already holds.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PZeroGift t = new PZeroGift();
                t.read(msdata);
                p.Add(t);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PZeroGift> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZeroGift t in p)
            {
                t.write(msdata);
            }
        }

        public PZeroGift ShallowCopy()
        {
            // The clone shares zeroReward and returnReward with the original, so list edits show
            // through both objects.
            return (PZeroGift)this.MemberwiseClone();
        }

        public PZeroGift DeepCopy()
        {
            MemoryStream _tempStream = new MemoryStream();
            this.write(_tempStream);

            _tempStream.Position = 0;

            PZeroGift _result = new PZeroGift();
            _result.read(_tempStream);

            return _result;
        }
    }
}
