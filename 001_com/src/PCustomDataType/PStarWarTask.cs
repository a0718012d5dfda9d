/*
 * Serializes one star-war task as four bytes and lists of tasks as a 16-bit count plus records. It
 * also offers a memberwise copy and a copy built by a stream round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// Four unsigned bytes and nothing else, so each record is a fixed four bytes and every value
    /// is limited to 0 to 255.
    /// </summary>
    [global::System.Serializable]
    public class PStarWarTask : BaseProto {
        public byte taskId;
        public byte state;
        public byte num;
        public byte max;
        public void read(MemoryStream msdata) {
            taskId = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
            num = proto_util.readUByte(msdata);
            max = proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, taskId);
            proto_util.writeUByte(msdata, state);
            proto_util.writeUByte(msdata, num);
            proto_util.writeUByte(msdata, max);
        }
        public static void readLoop(MemoryStream msdata, List<PStarWarTask> p) {
            // A count of zero or below leaves p unchanged; otherwise records are appended after
            // any already present.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStarWarTask element = new PStarWarTask();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStarWarTask> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// MemberwiseClone already gives an independent copy here, because every field is a value
        /// type.
        /// </summary>
        public PStarWarTask ShallowCopy() {
            return (PStarWarTask)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies by writing this record to a fresh stream, rewinding to position 0 and reading
        /// into a new instance. Without the rewind, read would start past the bytes just written.
        /// </summary>
        public PStarWarTask DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStarWarTask retInstance = new PStarWarTask();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
