/*
 * Holds one bag slot entry, made of a byte position, goods id, count and bind byte, and serializes
 * it to a MemoryStream in that order. readLoop and writeLoop handle lists with a short count
 * prefix, and DeepCopy copies through a write-then-read round trip.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 通天塔随机指引背包物品
namespace PCustomDataType
{
    [Serializable]//通天塔随机指引背包物品
    public class PDivineItem : Proto.BaseProto
    {
        /// <summary>
        /// pos is a single unsigned byte, so slot indexes range from 0 to 255.
        /// </summary>
        public byte pos; //pos 下标

        public uint goodsId; //goodsId 物品id

        public uint num; //num 物品数量

        public byte bind; //bind 是否被绑定

        public void read(MemoryStream msdata)
        {
            pos = Proto.proto_util.readUByte(msdata);
            goodsId = Proto.proto_util.readUInt(msdata);
            num = Proto.proto_util.readUInt(msdata);
            bind = Proto.proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, pos);
            Proto.proto_util.writeUInt(msdata, goodsId);
            Proto.proto_util.writeUInt(msdata, num);
            Proto.proto_util.writeUByte(msdata, bind);
        }
        /// <summary>
        /// Entries are appended to p in stream order, so the list keeps the order writeLoop wrote
        /// them in. Entries already in p are kept.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDivineItem> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDivineItem value = new PDivineItem();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDivineItem> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        public PDivineItem ShallowCopy()
        {
            return (PDivineItem)this.MemberwiseClone();
        }

        public PDivineItem DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDivineItem data = new PDivineItem();
            data.read(memory);
            return data;
        }
    }
}
