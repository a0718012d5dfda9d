/*
 * Records one damage event as eight fixed-width fields with no lists or strings, read and written
 * in declaration order. readLoop and writeLoop handle a count-prefixed sequence of these records,
 * and the copy methods produce separate instances.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PHurt: Proto.BaseProto {
        public ulong id;  // 伤害记录
        public uint petId;
        public byte type;
        public ulong hurt;
        public byte actorType;
        public ulong actorId;
        public uint skillId;
        public byte missTimes;


        // 加载数据
        public void read(MemoryStream msdata) {
            // These reads mirror write field for field. Inserting, removing or retyping a field on
            // only one side shifts every later field, and every later record in the same stream.
            id = Proto.proto_util.readULong(msdata);
            petId = Proto.proto_util.readUInt(msdata);
            type = Proto.proto_util.readUByte(msdata);
            hurt = Proto.proto_util.readULong(msdata);
            actorType = Proto.proto_util.readUByte(msdata);
            actorId = Proto.proto_util.readULong(msdata);
            skillId = Proto.proto_util.readUInt(msdata);
            missTimes = Proto.proto_util.readUByte(msdata);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeULong(msdata, id);
            Proto.proto_util.writeUInt(msdata, petId);
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeULong(msdata, hurt);
            Proto.proto_util.writeUByte(msdata, actorType);
            Proto.proto_util.writeULong(msdata, actorId);
            Proto.proto_util.writeUInt(msdata, skillId);
            Proto.proto_util.writeUByte(msdata, missTimes);
        }


        public static void readLoop(MemoryStream msdata, List<PHurt> p) {
            int Count = Proto.proto_util.readShort(msdata);
            // Each iteration builds a fresh PHurt, so records read from one stream never share an
            // instance. For a count of 3, three objects are appended in stream order.
            for (int index = 0; index < Count; index ++) {
                PHurt one = new PHurt();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PHurt> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PHurt item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PHurt ShallowCopy() {
            return (PHurt)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PHurt DeepCopy() {
            // Every field is a value type, so this round trip gives the same result as
            // ShallowCopy, at the cost of allocating a stream.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PHurt target = new PHurt();
            target.read(ms);
            return target;
        }
    }
}
