/*
 * Holds one reward stage of a points-based holiday task and moves it to and from a MemoryStream as
 * three fixed fields followed by a counted list of PKeyValue entries. read and write walk the
 * fields in the same order. readLoop and writeLoop frame many records behind a short count.
 * DeepCopy reuses the write/read pair to clone through a temporary stream.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PHolidayTaskReward: Proto.BaseProto {
        public byte index;  // 阶段id
        public uint needPoint;  // 需要的积分
        public byte state;  // 奖励状态0:未完成，1:领取，2:已领取
        public List<PKeyValue> list;  // 奖励

        public PHolidayTaskReward() {
            // The list is created here so read can fill it in place. read never clears it, so
            // reading twice into the same object appends the second batch after the first.
            list = new List<PKeyValue>();
        }

        // 加载数据
        public void read(MemoryStream msdata) {
            index = Proto.proto_util.readUByte(msdata);
            needPoint = Proto.proto_util.readUInt(msdata);
            state = Proto.proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, list);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUByte(msdata, index);
            Proto.proto_util.writeUInt(msdata, needPoint);
            Proto.proto_util.writeUByte(msdata, state);
            PKeyValue.writeLoop(msdata, list);
        
        }


        public static void readLoop(MemoryStream msdata, List<PHolidayTaskReward> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PHolidayTaskReward one = new PHolidayTaskReward();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PHolidayTaskReward> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PHolidayTaskReward item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PHolidayTaskReward ShallowCopy() {
            return (PHolidayTaskReward)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PHolidayTaskReward DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Rewinding is required because write leaves the position at the end of the data.
            // Without it, read would start past everything just written.
            ms.Position = 0;
            PHolidayTaskReward target = new PHolidayTaskReward();
            target.read(ms);
            return target;
        }
    }
}
