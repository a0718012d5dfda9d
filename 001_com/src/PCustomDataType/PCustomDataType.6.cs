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
        /// Lists start empty rather than null, so write can be called on a fresh instance.
        /// </summary>
        public List<uint> showAngle = new List<uint>();
        /// <summary>
        /// Starts empty so writeString is never handed null on a fresh instance.
        /// </summary>
        public string modelHight = string.Empty;
        public uint weekHot;
        public List<uint> todayHot = new List<uint>();
        public byte moneyType;
        public uint singlePrice;
        public uint seqPrice;
        /// <summary>
        /// Fields are read in exactly the order write emits them. Any added, removed or reordered
        /// field must change both methods and the peer's format together, or every later field is
        /// misread.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            modelType = proto_util.readUByte(msdata);
            modelRatio = proto_util.readUInt(msdata);
            // The angle list sits between modelRatio and modelHight on the wire, so its length
            // prefix decides where the string starts.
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
        /// <summary>
        /// Appends to p without clearing it, so reading into a list that already holds entries
        /// keeps the old ones ahead of the new.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSoulChest> p) {
            // The count is a signed 16-bit prefix. A zero or negative value reads no elements and
            // adds nothing to p.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PSoulChest element = new PSoulChest();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PSoulChest> p) {
            // The count is cast to short. Up to 32767 entries round-trip; at 32768 the cast gives
            // -32768, so the reader takes zero elements and the element bytes that follow are read
            // as later fields.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// Lists and strings are shared with the original, so adding to showAngle or todayHot on
        /// the copy also changes the original.
        /// </summary>
        public PSoulChest ShallowCopy() {
            return (PSoulChest)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies by serialising and reading back, so the result gets its own lists. It relies on
        /// read and write staying symmetric; a field only one of them handles is dropped or shifted
        /// in the copy.
        /// </summary>
        public PSoulChest DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            // write leaves the stream at its end; without rewinding, read would start past the
            // data.
            tmpStream.Position = 0;
            PSoulChest retInstance = new PSoulChest();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
    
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
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStarMazeInfo element = new PStarMazeInfo();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStarMazeInfo> p) {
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
            tmpStream.Position = 0;
            PStarMazeInfo retInstance = new PStarMazeInfo();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
    
    /// <summary>
    /// Holds a nested list of PEquipAppraise, so its byte layout also depends on that type's own
    /// read and write order.
    /// </summary>
    [global::System.Serializable]
    public class PStarSoul : BaseProto {
        public bool isLocked;
        public byte smeltLvl;
        public uint proAdd;
        public List<PEquipAppraise> smeltAttr = new List<PEquipAppraise>();
        public byte carveColor;
        public void read(MemoryStream msdata) {
            isLocked = proto_util.readBool(msdata);
            smeltLvl = proto_util.readUByte(msdata);
            proAdd = proto_util.readUInt(msdata);
            // The nested list carries its own count prefix from PEquipAppraise.readLoop, so
            // carveColor only lines up if that type reads exactly what it writes.
            PEquipAppraise.readLoop(msdata, smeltAttr);
            carveColor = proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeBool(msdata, isLocked);
            proto_util.writeUByte(msdata, smeltLvl);
            proto_util.writeUInt(msdata, proAdd);
            PEquipAppraise.writeLoop(msdata, smeltAttr);
            proto_util.writeUByte(msdata, carveColor);
        }
        public static void readLoop(MemoryStream msdata, List<PStarSoul> p) {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++) {
                PStarSoul element = new PStarSoul();
                element.read(msdata);
                p.Add(element);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PStarSoul> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        /// <summary>
        /// smeltAttr is shared with the original, including the PEquipAppraise objects inside it.
        /// </summary>
        public PStarSoul ShallowCopy() {
            return (PStarSoul)this.MemberwiseClone();
        }
        /// <summary>
        /// The round trip rebuilds the PEquipAppraise entries as well, so the copy shares no nested
        /// objects with the original.
        /// </summary>
        public PStarSoul DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStarSoul retInstance = new PStarSoul();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
    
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
        public PStarWarTask ShallowCopy() {
            return (PStarWarTask)this.MemberwiseClone();
        }
        public PStarWarTask DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStarWarTask retInstance = new PStarWarTask();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
    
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
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (var item in p) {
                item.write(msdata);
            }
        }
        public PStormDay ShallowCopy() {
            return (PStormDay)this.MemberwiseClone();
        }
        public PStormDay DeepCopy() {
            MemoryStream tmpStream = new MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PStormDay retInstance = new PStormDay();
            retInstance.read(tmpStream);
            return retInstance;
        }
        
    }
    
    /// <summary>
    /// Profile record whose 64-bit role id and fight point are read before and after
    /// variable-length strings, so field order decides byte offsets.
    /// </summary>
    [global::System.Serializable]
    public class PStranger : BaseProto {
        public ulong roleId;
        public string name = string.Empty;
        public byte job;
        public ushort lvl;
        public byte sex;
        public byte vip;
        /// <summary>
        /// Held as ulong, so the full 64-bit range passes through read and write unchanged.
        /// </summary>
        public ulong fightPoint;
        public bool isOnline;
        public string customIcon = string.Empty;
        public ushort photoFrame;
        /// <summary>
        /// Read and written as a plain byte rather than a bool, so values other than 0 and 1 pass
        /// through unchanged.
        /// </summary>
        public byte isMuse;
        public void read(MemoryStream msdata) {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            // Level is an unsigned 16-bit value, 0 to 65535.
            lvl = proto_util.readUShort(msdata);
            sex = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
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
    
    /// <summary>
    /// Wraps one string list so lists of string lists can be sent. The record holds only the list's
    /// own count and items.
    /// </summary>
    [global::System.Serializable]
    public class PString : BaseProto {
        /// <summary>
        /// The field is named element, and readLoop below also uses a local called element of type
        /// PString; the two are unrelated.
        /// </summary>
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
        /// The string list is shared, so adding to or removing from it on the copy also changes the
        /// original.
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
    
    /// <summary>
    /// Sub-type entry: a one-byte key, 0 to 255, followed by a display name.
    /// </summary>
    [global::System.Serializable]
    public class PSubTypeInfo : BaseProto {
        public byte subType;
        public string name = string.Empty;
        public void read(MemoryStream msdata) {
            subType = proto_util.readUByte(msdata);
            // The name comes last, so its length prefix is the only thing deciding where the next
            // record in a list begins.
            name = proto_util.readString(msdata);
        }
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, subType);
            proto_util.writeString(msdata, name);
        }
        public static void readLoop(MemoryStream msdata, List<PSubTypeInfo> p) {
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
