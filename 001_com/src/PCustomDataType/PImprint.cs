/*
 * Holds one inlaid slot (its position, goods id and grade) and serializes those three value fields
 * in declaration order. PImprintList nests a count-prefixed list of these slots.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PImprint: Proto.BaseProto {
        public byte pos;  // 镶印位置
        public uint goodsId;  // 镶印id
        public ushort lvl;  // 镶印品阶


        // 加载数据
        public void read(MemoryStream msdata) {
            pos = Proto.proto_util.readUByte(msdata);
            goodsId = Proto.proto_util.readUInt(msdata);
            lvl = Proto.proto_util.readUShort(msdata);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, pos);
            Proto.proto_util.writeUInt(msdata, goodsId);
            Proto.proto_util.writeUShort(msdata, lvl);
        
        }


        /// <summary>
        /// Records are appended after any entries already in p. Callers that want only the stream
        /// contents must pass an empty list, as PImprintList does with the list from its
        /// constructor.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PImprint> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PImprint one = new PImprint();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PImprint> p) {
            // The count goes first so that readLoop knows how many records to read. An empty list
            // writes only a count of zero.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PImprint item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PImprint ShallowCopy() {
            // All three fields are value types, so this copy shares nothing with the original.
            return (PImprint)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PImprint DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PImprint target = new PImprint();
            target.read(ms);
            return target;
        }
    }
}
