/*
 * Carries three value fields per record and serializes them in a fixed order of id, isOn, lvl,
 * with list helpers that put a short count in front of the records.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PHoly: Proto.BaseProto {
        public ushort id;  // 宠物ID
        public byte isOn;  // 出战状态 1在被使用中，-1在战斗中或者被锁定，已解锁，还未出战
        public ushort lvl;  // 宠物等级


        // 加载数据
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUShort(msdata);
            isOn = Proto.proto_util.readUByte(msdata);
            lvl = Proto.proto_util.readUShort(msdata);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUShort(msdata, id);
            Proto.proto_util.writeUByte(msdata, isOn);
            Proto.proto_util.writeUShort(msdata, lvl);
        
        }


        /// <summary>
        /// Reads the count, then that many records back to back. A count of zero or below adds
        /// nothing, and new records are appended after whatever p already holds.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PHoly> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PHoly one = new PHoly();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PHoly> p) {
            // The count is cast to short. In the default unchecked context, a list longer than
            // 32767 items writes a wrapped value that readLoop will not match.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PHoly item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PHoly ShallowCopy() {
            // Every field is a value type, so this member-wise copy already shares nothing with
            // the original.
            return (PHoly)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PHoly DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PHoly target = new PHoly();
            target.read(ms);
            return target;
        }
    }
}
