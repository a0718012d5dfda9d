/*
 * Describes one reward entry by a type byte, an object id and a count, and serializes it to a
 * MemoryStream as type, id, then num. readLoop and writeLoop handle a list by writing its size as
 * a short first, then each entry in list order.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 打宝万象奖励
namespace PCustomDataType
{
    [Serializable]//打宝万象奖励
    public class PDiggerTreasure : Proto.BaseProto
    {
        public byte type; //type 类型 1 打宝, 2宝箱

        public uint id; //id 对象id

        public uint num; //num 数量

        public void read(MemoryStream msdata)
        {
            type = Proto.proto_util.readUByte(msdata);
            id = Proto.proto_util.readUInt(msdata);
            num = Proto.proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUInt(msdata, num);
        }
        /// <summary>
        /// For example, a stream starting with count 3 yields three entries, each consuming one
        /// type byte and two uints, and all three are appended to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDiggerTreasure> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDiggerTreasure value = new PDiggerTreasure();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDiggerTreasure> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        public PDiggerTreasure ShallowCopy()
        {
            return (PDiggerTreasure)this.MemberwiseClone();
        }

        /// <summary>
        /// Position is set back to 0 after writing, so read starts at the type byte instead of past
        /// the end.
        /// </summary>
        public PDiggerTreasure DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDiggerTreasure data = new PDiggerTreasure();
            data.read(memory);
            return data;
        }
    }
}
