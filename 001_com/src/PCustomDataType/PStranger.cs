/*
 * Serialises a player-style record made of a role id, two strings, several small numeric fields,
 * an online flag and a 64-bit fightPoint. read and write list the eleven fields in matching order.
 * readLoop and writeLoop add a 16-bit count for lists, and DeepCopy produces a separate instance
 * by writing this one and reading the result back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PStranger : BaseProto {
        public ulong roleId;
        /// <summary>
        /// Both string fields start empty so that a new, unread instance can be written without
        /// handing null to writeString.
        /// </summary>
        public string name = string.Empty;
        public byte job;
        public ushort lvl;
        public byte sex;
        public byte vip;
        public ulong fightPoint;
        public bool isOnline;
        public string customIcon = string.Empty;
        public ushort photoFrame;
        public byte isMuse;
        public void read(MemoryStream msdata) {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            sex = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
            // isOnline is read with readBool to match writeBool in write; changing either side
            // alone shifts customIcon, photoFrame and isMuse.
            isOnline = proto_util.readBool(msdata);
            customIcon = proto_util.readString(msdata);
            photoFrame = proto_util.readUShort(msdata);
            isMuse = proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, sex);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeBool(msdata, isOnline);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeUShort(msdata, photoFrame);
            proto_util.writeUByte(msdata, isMuse);
        }
        public static void readLoop(MemoryStream msdata, List<PStranger> p) {
            // Entries are appended to p, and a count of zero or below reads nothing.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStranger element = new PStranger();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStranger> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// MemberwiseClone copies the value fields and the string references; because strings are
        /// immutable, this clone behaves independently for every field of this type.
        /// </summary>
        public PStranger ShallowCopy() {
            return (PStranger)this.MemberwiseClone();
        }
        public PStranger DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStranger retInstance = new PStranger();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
}
