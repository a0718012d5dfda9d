/*
 * Reads and writes one daily event record and lists of them framed by a 16-bit count, with a
 * shallow copy and a stream round-trip deep copy. read and write must list the fields in the same
 * order, one for one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// Daily event record: id, name, a type byte, then three 32-bit values in fixed order.
    /// </summary>
    [global::System.Serializable]
    public class PStormDay : BaseProto {
        public uint id;
        public string name = string.Empty;
        public byte type;
        public uint value;
        public uint skipId;
        public uint time;
        public void read(MemoryStream msdata) {
            id = proto_util.readUInt(msdata);
            // The name is a variable-length string, so every field after it moves with its encoded
            // length.
            name = proto_util.readString(msdata);
            type = proto_util.readUByte(msdata);
            value = proto_util.readUInt(msdata);
            skipId = proto_util.readUInt(msdata);
            time = proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeUInt(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, value);
            proto_util.writeUInt(msdata, skipId);
            proto_util.writeUInt(msdata, time);
        }
        public static void readLoop(MemoryStream msdata, List<PStormDay> p) {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStormDay element = new PStormDay();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStormDay> p) {
            // p.Count is cast to short, so at most 32767 events keep their count.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// The clone shares the name string with the original. This is harmless because strings
        /// cannot change in place, and the other fields are values.
        /// </summary>
        public PStormDay ShallowCopy() {
            return (PStormDay)this.MemberwiseClone();
        }
        /// <summary>
        /// The result matches ShallowCopy field for field but costs a stream allocation and a full
        /// encode and decode; it copies only what write emits.
        /// </summary>
        public PStormDay DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStormDay retInstance = new PStormDay();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
