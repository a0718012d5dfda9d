/*
 * Groups a grade value with a count-prefixed list of PImprint slots. write puts fsLvl first and
 * then hands the slots to PImprint.writeLoop, and read undoes the same two steps. Lists of these
 * groups are themselves count-prefixed, so a stream nests a count of groups, each holding a count
 * of slots.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PImprintList: Proto.BaseProto {
        public byte fsLvl;  // 阵眼品阶
        public List<PImprint> list;  // 格子列表

        public PImprintList() {
            list = new List<PImprint>();
        }

        // 加载数据
        public void read(MemoryStream msdata) {
            fsLvl = Proto.proto_util.readUByte(msdata);
            // Slots are appended to list, which is empty on a fresh object. Reading into an
            // instance that already holds slots keeps the old ones in front.
            PImprint.readLoop(msdata, list);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, fsLvl);
            PImprint.writeLoop(msdata, list);
        
        }


        public static void readLoop(MemoryStream msdata, List<PImprintList> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PImprintList one = new PImprintList();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PImprintList> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PImprintList item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PImprintList ShallowCopy() {
            return (PImprintList)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PImprintList DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PImprintList target = new PImprintList();
            target.read(ms);
            return target;
        }
    }
}
