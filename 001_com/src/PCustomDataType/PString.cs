/*
 * Wraps a list of strings as one protocol value and hands both directions to proto_util's list
 * helpers. Several PString values are nested inside another count-prefixed list when sent
 * together.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PString : BaseProto {
        public List<string> element = new List<string>();
        public void read(MemoryStream msdata) {
            proto_util.readLoopString(msdata, element);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeLoopString(msdata, element);
        }
        public static void readLoop(MemoryStream msdata, List<PString> p) {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                // Here element names a whole PString for each iteration, not one of the strings in
                // the field of that name.
                PString element = new PString();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PString> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// The clone shares the same element list object, so adding to one shows in the other;
        /// DeepCopy avoids that.
        /// </summary>
        public PString ShallowCopy() {
            return (PString)this.MemberwiseClone();
        }
        public PString DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PString retInstance = new PString();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
