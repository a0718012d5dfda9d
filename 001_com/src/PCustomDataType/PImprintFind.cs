/*
 * Describes a draw activity: its costs for single and ten draws, an item range, timing values and
 * the list of possible rewards. The ten uint fields are written and read in declaration order,
 * followed by the count-prefixed reward list, and both methods must agree on this order. readLoop
 * and writeLoop frame several activities behind a short count. DeepCopy rebuilds an independent
 * copy through a temporary stream.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PImprintFind: Proto.BaseProto {
        public uint id;  // 自增id
        public uint costGoods;  // 消耗物品ID
        public uint costSingle;  // 消耗物品单抽数
        public uint costTen;  // 消耗物品十抽数
        public uint itemId;  // 活动使用的物品id
        public uint itemMin;  // 包含的物品最小物品数
        public uint itemMax;  // 最大物品数
        public uint nextFreeTime;  // 下次免费抽取时间
        public uint startTime;  // 活动开始时间
        public uint endTime;  // 活动结束时间
        public List<PGoodsSimple> reward;  // 抽取奖励

        public PImprintFind() {
            // reward is the only reference field, so it is the only one that needs an initial
            // value. read appends into this empty list.
            reward = new List<PGoodsSimple>();
        }

        // 加载数据
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUInt(msdata);
            costGoods = Proto.proto_util.readUInt(msdata);
            costSingle = Proto.proto_util.readUInt(msdata);
            costTen = Proto.proto_util.readUInt(msdata);
            itemId = Proto.proto_util.readUInt(msdata);
            itemMin = Proto.proto_util.readUInt(msdata);
            itemMax = Proto.proto_util.readUInt(msdata);
            nextFreeTime = Proto.proto_util.readUInt(msdata);
            startTime = Proto.proto_util.readUInt(msdata);
            endTime = Proto.proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, reward);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUInt(msdata, costGoods);
            Proto.proto_util.writeUInt(msdata, costSingle);
            Proto.proto_util.writeUInt(msdata, costTen);
            Proto.proto_util.writeUInt(msdata, itemId);
            Proto.proto_util.writeUInt(msdata, itemMin);
            Proto.proto_util.writeUInt(msdata, itemMax);
            Proto.proto_util.writeUInt(msdata, nextFreeTime);
            Proto.proto_util.writeUInt(msdata, startTime);
            Proto.proto_util.writeUInt(msdata, endTime);
            PGoodsSimple.writeLoop(msdata, reward);
        
        }


        public static void readLoop(MemoryStream msdata, List<PImprintFind> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PImprintFind one = new PImprintFind();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PImprintFind> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PImprintFind item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PImprintFind ShallowCopy() {
            // The ten uint fields are copied, but the reward list is shared between the copy and
            // the original. DeepCopy is needed for a separate reward list.
            return (PImprintFind)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PImprintFind DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Position is reset to 0 because write leaves it at the end of what it wrote, where
            // read would find nothing.
            ms.Position = 0;
            PImprintFind target = new PImprintFind();
            target.read(ms);
            return target;
        }
    }
}
