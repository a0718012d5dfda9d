/*
 * Describes a purchasable gift offer with a time window, a price, display models, reward goods and
 * three text lines, and moves it through a MemoryStream. The wire order is four uint fields, the
 * modelType byte, the counted model and reward lists, then the three strings. read and write must
 * follow this order identically. readLoop and writeLoop wrap many offers behind a short count, and
 * DeepCopy clones an offer by writing it out and reading it back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType {

    [System.Serializable]
    public class PHundredGift: Proto.BaseProto {
        public uint id;  // 活动id
        public uint startTime;  // 开启时间
        public uint endTime;  // 结束时间
        public uint price;  // 需求元宝数
        public byte modelType;  // 模型类型(2,3,4,5)
        public List<uint> model;  // 前端展示模型
        public List<PGoodsSimple> reward;  // 奖励物品
        public string words1;
        public string words2;
        public string words3;

        /// <summary>
        /// Every reference field gets a value here, so a new object, including the target inside
        /// DeepCopy, starts with empty lists to append into and empty strings.
        /// </summary>
        public PHundredGift() {
            model = new List<uint>();
            reward = new List<PGoodsSimple>();
            words1 = string.Empty;
            words2 = string.Empty;
            words3 = string.Empty;
        }

        // 加载数据
        public void read(MemoryStream msdata) {
            id = Proto.proto_util.readUInt(msdata);
            startTime = Proto.proto_util.readUInt(msdata);
            endTime = Proto.proto_util.readUInt(msdata);
            price = Proto.proto_util.readUInt(msdata);
            modelType = Proto.proto_util.readUByte(msdata);
            // Both list readers add to model and reward without clearing them first. These lists
            // therefore match the stream only when they start empty.
            Proto.proto_util.readLoopUInt(msdata, model);
            PGoodsSimple.readLoop(msdata, reward);
            words1 = Proto.proto_util.readString(msdata);
            words2 = Proto.proto_util.readString(msdata);
            words3 = Proto.proto_util.readString(msdata);
        
        }

        // 保存数据
        public void write(MemoryStream msdata) {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUInt(msdata, startTime);
            Proto.proto_util.writeUInt(msdata, endTime);
            Proto.proto_util.writeUInt(msdata, price);
            Proto.proto_util.writeUByte(msdata, modelType);
            Proto.proto_util.writeLoopUInt(msdata, model);
            PGoodsSimple.writeLoop(msdata, reward);
            Proto.proto_util.writeString(msdata, words1);
            Proto.proto_util.writeString(msdata, words2);
            Proto.proto_util.writeString(msdata, words3);
        
        }


        public static void readLoop(MemoryStream msdata, List<PHundredGift> p) {
            int Count = Proto.proto_util.readShort(msdata);
            for (int index = 0; index < Count; index ++) {
                PHundredGift one = new PHundredGift();
                one.read(msdata);
                p.Add(one);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PHundredGift> p) {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PHundredGift item in p) {
                item.write(msdata);
            }
        }

        // 浅拷贝，复制值类型字段
        public PHundredGift ShallowCopy() {
            // model and reward stay shared with the original, so adding to either list on the copy
            // also changes the original. Use DeepCopy to get separate lists.
            return (PHundredGift)this.MemberwiseClone();
        }

        // 深拷贝，复制出一份完全独立的数据
        public PHundredGift DeepCopy() {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PHundredGift target = new PHundredGift();
            target.read(ms);
            return target;
        }
    }
}
