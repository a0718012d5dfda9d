/*
 * Converts a maze point record to and from a MemoryStream through proto_util, with read and write
 * handling the same fields in the same order. readLoop and writeLoop put a signed 16-bit count in
 * front of a list and then call read or write once per element. DeepCopy writes the record to a
 * fresh stream and reads it back, so the copy gets its own reward list, while ShallowCopy shares
 * that list with the original.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// Maze point record: map, ids, coordinates, a byte-sized current/max pair, reward ids and a
    /// pass flag.
    /// </summary>
    [global::System.Serializable]
    public class PStarMazeInfo : BaseProto {
        public uint mapid;
        public uint id;
        public uint npcid;
        public uint x;
        public uint y;
        public byte curNum;
        public byte maxNum;
        /// <summary>
        /// Starts empty rather than null, because read fills this list in place and write
        /// serialises it directly.
        /// </summary>
        public List<uint> reward = new List<uint>();
        public bool isPass;
        public void read(MemoryStream msdata) {
            mapid = proto_util.readUInt(msdata);
            id = proto_util.readUInt(msdata);
            npcid = proto_util.readUInt(msdata);
            x = proto_util.readUInt(msdata);
            y = proto_util.readUInt(msdata);
            // curNum and maxNum are single unsigned bytes, so each is limited to 0 to 255 on the
            // wire.
            curNum = proto_util.readUByte(msdata);
            maxNum = proto_util.readUByte(msdata);
            // The list's own length prefix decides where the final isPass byte is read from.
            proto_util.readLoopUInt(msdata, reward);
            // The pass flag is the last field; a reader that stops early leaves it at false.
            isPass = proto_util.readBool(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, npcid);
            proto_util.writeUInt(msdata, x);
            proto_util.writeUInt(msdata, y);
            proto_util.writeUByte(msdata, curNum);
            proto_util.writeUByte(msdata, maxNum);
            proto_util.writeLoopUInt(msdata, reward);
            proto_util.writeBool(msdata, isPass);
        }
        public static void readLoop(MemoryStream msdata, List<PStarMazeInfo> p) {
            // A zero or negative count adds nothing, and entries already in p are kept.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStarMazeInfo element = new PStarMazeInfo();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStarMazeInfo> p) {
            // Above 32767 entries the cast wraps, for example 32768 becomes -32768, so the reader
            // takes no elements.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PStarMazeInfo ShallowCopy() {
            return (PStarMazeInfo)this.MemberwiseClone();
        }
        public PStarMazeInfo DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            // Rewinds so read starts at mapid rather than at the end of the written bytes.
            tmpStream.Position = 0;
            PStarMazeInfo retInstance = new PStarMazeInfo();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
