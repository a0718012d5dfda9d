/*
 * Describes one row of a ranking and serializes it as pos, name, layer, time, drawNum in that
 * order. readLoop and writeLoop handle a count-prefixed list of rows, and DeepCopy clones a row
 * through a fresh stream.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PHolyWarRank: Proto.BaseProto {
        public byte pos;  // 排名
        public string name;  // 角色名
        public byte layer;  // 通关层数
        public ushort time;  // "通关时间"
        public byte drawNum;  // 召唤次数

        public PHolyWarRank() {
            // Starting from an empty string rather than null means a default-constructed row has a
            // name value before any read.
            name = string.Empty;
        }

        // 加载数据
        public void read(MemoryStream msdata) {
            pos = Proto.proto_util.readUByte(msdata);
            // The string sits between two fixed-width fields, so read and write must keep it at
            // exactly this position or every later field shifts.
            name = Proto.proto_util.readString(msdata);
            layer = Proto.proto_util.readUByte(msdata);
            time = Proto.proto_util.readUShort(msdata);
            drawNum = Proto.proto_util.readUByte(msdata);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, pos);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUByte(msdata, layer);
            Proto.proto_util.writeUShort(msdata, time);
            Proto.proto_util.writeUByte(msdata, drawNum);
        
        }


        public static void readLoop(MemoryStream msdata, List<PHolyWarRank> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PHolyWarRank one = new PHolyWarRank();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PHolyWarRank> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PHolyWarRank item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PHolyWarRank ShallowCopy() {
            // The copy shares the name reference with the original. Strings are immutable, so
            // assigning a new name on one object leaves the other unchanged.
            return (PHolyWarRank)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PHolyWarRank DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PHolyWarRank target = new PHolyWarRank();
            target.read(ms);
            return target;
        }
    }
}
