/*
 * Stores a map id, an x/y point and a goods id for a treasure-dig location, and serializes them to
 * a MemoryStream in that order. With no constructor, every field starts at 0. readLoop and
 * writeLoop put a short count before the entries.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 挖宝坐标
namespace PCustomDataType
{
    [Serializable]//挖宝坐标
    public class PDiggerPos : Proto.BaseProto
    {
        public uint mapId; //mapId 挖宝地图id

        public ushort x; //x x坐标

        public ushort y; //y y坐标

        public uint goods; //goods 物品id

        /// <summary>
        /// Fields are read in the order write emits them. Changing only one side misaligns every
        /// later value.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            mapId = Proto.proto_util.readUInt(msdata);
            x = Proto.proto_util.readUShort(msdata);
            y = Proto.proto_util.readUShort(msdata);
            goods = Proto.proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, mapId);
            Proto.proto_util.writeUShort(msdata, x);
            Proto.proto_util.writeUShort(msdata, y);
            Proto.proto_util.writeUInt(msdata, goods);
        }
        public static void readLoop(MemoryStream msdata, List<PDiggerPos> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDiggerPos value = new PDiggerPos();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDiggerPos> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        public PDiggerPos ShallowCopy()
        {
            return (PDiggerPos)this.MemberwiseClone();
        }

        /// <summary>
        /// All fields are value types, so this gives the same result as ShallowCopy, at the cost of
        /// a stream round trip.
        /// </summary>
        public PDiggerPos DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDiggerPos data = new PDiggerPos();
            data.read(memory);
            return data;
        }
    }
}
