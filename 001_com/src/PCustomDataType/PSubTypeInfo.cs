/*
 * Pairs a byte subType with a name and serialises the pair byte first and string second. Lists of
 * pairs get a signed 16-bit count prefix, and DeepCopy duplicates a pair by writing it to a
 * scratch stream and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PSubTypeInfo : BaseProto {
        public byte subType;
        /// <summary>
        /// name defaults to empty so that a pair built and written without a read still supplies a
        /// string.
        /// </summary>
        public string name = string.Empty;
        public void read(MemoryStream msdata) {
            subType = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, subType);
            proto_util.writeString(msdata, name);
        }
        public static void readLoop(MemoryStream msdata, List<PSubTypeInfo> p) {
            // Pairs that are read are appended to p, and nothing is read when the count is zero or
            // negative.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PSubTypeInfo element = new PSubTypeInfo();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PSubTypeInfo> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PSubTypeInfo ShallowCopy() {
            return (PSubTypeInfo)this.MemberwiseClone();
        }
        public PSubTypeInfo DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PSubTypeInfo retInstance = new PSubTypeInfo();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
