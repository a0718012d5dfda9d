/*
 * Describes one chest record made of timing, model, display and price values, plus two embedded
 * lists of unsigned integers. read and write walk the thirteen fields in the same order, so
 * moving, adding or removing a field must be done in both at once or every later field is misread.
 * readLoop and writeLoop frame a list of chests with a 16-bit count, and DeepCopy rebuilds the
 * chest from its own serialised form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PSoulChest : BaseProto {
        public uint id;
        public byte type;
        public uint startTime;
        public uint endTime;
        public byte modelType;
        public uint modelRatio;
        /// <summary>
        /// The two lists are created at declaration because read passes them to readLoopUInt
        /// instead of assigning new lists, so a fresh instance reads into empty lists it already
        /// owns.
        /// </summary>
        public List<uint> showAngle = new List<uint>();
        public string modelHight = string.Empty;
        public uint weekHot;
        public List<uint> todayHot = new List<uint>();
        public byte moneyType;
        public uint singlePrice;
        public uint seqPrice;
        public void read(MemoryStream msdata) {
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            modelType = proto_util.readUByte(msdata);
            modelRatio = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, showAngle);
            modelHight = proto_util.readString(msdata);
            weekHot = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, todayHot);
            moneyType = proto_util.readUByte(msdata);
            singlePrice = proto_util.readUInt(msdata);
            seqPrice = proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, startTime);
            proto_util.writeUInt(msdata, endTime);
            proto_util.writeUByte(msdata, modelType);
            proto_util.writeUInt(msdata, modelRatio);
            proto_util.writeLoopUInt(msdata, showAngle);
            proto_util.writeString(msdata, modelHight);
            proto_util.writeUInt(msdata, weekHot);
            proto_util.writeLoopUInt(msdata, todayHot);
            proto_util.writeUByte(msdata, moneyType);
            proto_util.writeUInt(msdata, singlePrice);
            proto_util.writeUInt(msdata, seqPrice);
        }
        public static void readLoop(MemoryStream msdata, List<PSoulChest> p) {
            // A count of zero or less adds nothing, and chests are appended after whatever p
            // already holds.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PSoulChest element = new PSoulChest();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PSoulChest> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PSoulChest ShallowCopy() {
            return (PSoulChest)this.MemberwiseClone();
        }
        /// <summary>
        /// The copy is a new instance reading what this one wrote, so its showAngle and todayHot
        /// are its own list objects, unlike ShallowCopy, whose clone shares both lists with the
        /// original.
        /// </summary>
        public PSoulChest DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PSoulChest retInstance = new PSoulChest();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
