/*
 * Defines message records for marriage logs, blessing pushes, wedding rooms, material recovery,
 * match players, match results, medicines and guild member damage rankings, each converting itself
 * to and from a MemoryStream through proto_util. In every class, read consumes fields in exactly
 * the order write emits them, and the stream carries no field tags, so the two methods must stay
 * mirrored. readLoop and writeLoop handle lists as a 16-bit count followed by the records back to
 * back. DeepCopy relies on that mirroring by writing into a fresh stream and reading the bytes
 * back into a new instance. PMaterialBack nests a PGoodsSimple list with its own count prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    //LOG结婚信息
    [Serializable]
    public class PMarryLog : BaseProto
    {
        /// <summary>
        /// Fields are serialized in declaration order, and the stream has no names or tags to
        /// realign on. Reordering, adding or retyping a field changes the wire layout, and both
        /// ends must agree on it.
        /// </summary>
        public byte type;
        public uint time;
        public ulong ridA;
        public string nameA;
        public ulong ridB;
        public string nameB;
        
        /// <summary>
        /// Both names start as empty strings, so a freshly constructed log never holds a null name
        /// when it is written or copied.
        /// </summary>
        public PMarryLog()
        {
            nameA = string.Empty;
            nameB = string.Empty;
        }
        
        /// <summary>
        /// Reads start at the stream's current position and advance it past this record. The caller
        /// must position the stream at the record's first byte, and the next record, if any, begins
        /// right after nameB.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.time = proto_util.readUInt(msdata);
            this.ridA = proto_util.readULong(msdata);
            this.nameA = proto_util.readString(msdata);
            this.ridB = proto_util.readULong(msdata);
            this.nameB = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUInt(msdata, this.time);
            proto_util.writeULong(msdata, this.ridA);
            proto_util.writeString(msdata, this.nameA);
            proto_util.writeULong(msdata, this.ridB);
            proto_util.writeString(msdata, this.nameB);
        }
        
        /// <summary>
        /// Reads a 16-bit count, then that many records, and appends them to p without clearing it.
        /// For example, if p already holds one log and the count is 2, p ends with three entries. A
        /// count of zero or below adds nothing because the loop condition fails at once.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMarryLog> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMarryLog();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        /// <summary>
        /// The list length is written as a short, so it must fit in that type for readLoop to
        /// recover it. Items are written in list order, so readLoop rebuilds the same order. A null
        /// p throws on p.Count before anything is written.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMarryLog> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        /// <summary>
        /// MemberwiseClone copies every field. The two names are shared references, but strings are
        /// immutable, so changing a field on the copy does not affect the original.
        /// </summary>
        public PMarryLog ShallowCopy()
        {
            return (PMarryLog)this.MemberwiseClone();
        }
        
        /// <summary>
        /// Serializes this record into a new stream, rewinds it, and reads it into a fresh
        /// instance. The copy matches the source only for fields that both read and write cover.
        /// </summary>
        public PMarryLog DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            // Rewinding is required because write leaves the position at the end of the data.
            // Without it, read would start past everything just written.
            ms.Position = 0;

            PMarryLog target = new PMarryLog();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //祝福信息推送(在线)
    [Serializable]
    public class PMarryPray : BaseProto
    {
        /// <summary>
        /// The wire order is roleId, job, level, name, type, time, isOnline. read and write below
        /// follow that exact sequence.
        /// </summary>
        public ulong roleId;
        public byte job;
        public ushort level;
        public string name;
        public byte type;
        public uint time;
        public bool isOnline;
        
        /// <summary>
        /// Only name needs initializing, since every other field is a value type that defaults to
        /// zero or false.
        /// </summary>
        public PMarryPray()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Consumes one blessing record from the current stream position. The bool is the last
        /// field read, matching its position in write, so the stream ends up just past this record.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.roleId = proto_util.readULong(msdata);
            this.job = proto_util.readUByte(msdata);
            this.level = proto_util.readUShort(msdata);
            this.name = proto_util.readString(msdata);
            this.type = proto_util.readUByte(msdata);
            this.time = proto_util.readUInt(msdata);
            this.isOnline = proto_util.readBool(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, this.roleId);
            proto_util.writeUByte(msdata, this.job);
            proto_util.writeUShort(msdata, this.level);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUInt(msdata, this.time);
            proto_util.writeBool(msdata, this.isOnline);
        }
        
        /// <summary>
        /// Appends to p rather than replacing its contents. Callers that need only the decoded
        /// records should pass an empty list.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMarryPray> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMarryPray();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMarryPray> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMarryPray ShallowCopy()
        {
            return (PMarryPray)this.MemberwiseClone();
        }
        
        /// <summary>
        /// Relies on read and write staying mirrored. Because the new instance's constructor runs
        /// first, name is never null even if read leaves it unchanged.
        /// </summary>
        public PMarryPray DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMarryPray target = new PMarryPray();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //婚礼场次
    [Serializable]
    public class PMarryRoom : BaseProto
    {
        /// <summary>
        /// Holds three numeric fields and no strings, so the default constructor below needs no
        /// body.
        /// </summary>
        public ushort roomId;
        public ushort time;
        public byte state;
        
        public PMarryRoom()
        {
        }
        
        /// <summary>
        /// Reads roomId, then time, then state. Swapping the two ushort reads would still consume
        /// the right number of bytes but would exchange the values silently.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.roomId = proto_util.readUShort(msdata);
            this.time = proto_util.readUShort(msdata);
            this.state = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, this.roomId);
            proto_util.writeUShort(msdata, this.time);
            proto_util.writeUByte(msdata, this.state);
        }
        
        /// <summary>
        /// With a stream holding count 2 followed by two room records, this adds two PMarryRoom
        /// objects to p in stream order.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMarryRoom> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMarryRoom();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMarryRoom> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMarryRoom ShallowCopy()
        {
            return (PMarryRoom)this.MemberwiseClone();
        }
        
        /// <summary>
        /// For a value-only record like this one, DeepCopy gives the same result as ShallowCopy but
        /// costs a stream round trip.
        /// </summary>
        public PMarryRoom DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMarryRoom target = new PMarryRoom();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //材料找回
    [Serializable]
    public class PMaterialBack : BaseProto
    {
        public byte type;
        public byte n;
        public byte state;
        public uint endTime;
        /// <summary>
        /// Created empty in the constructor and filled by read. It is also the only reference-type
        /// field here whose sharing matters for copies.
        /// </summary>
        public List<PGoodsSimple> material;
        
        public PMaterialBack()
        {
            material = new List<PGoodsSimple>();
        }
        
        /// <summary>
        /// Reads the fixed fields first, then the nested goods list with its own count prefix.
        /// Everything after endTime belongs to material until that inner count is exhausted.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.n = proto_util.readUByte(msdata);
            this.state = proto_util.readUByte(msdata);
            this.endTime = proto_util.readUInt(msdata);
            // Appends to the existing list, so calling read twice on the same instance accumulates
            // goods from both records. A fresh instance avoids this because its list starts empty.
            PGoodsSimple.readLoop(msdata,material);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUByte(msdata, this.n);
            proto_util.writeUByte(msdata, this.state);
            proto_util.writeUInt(msdata, this.endTime);
            // Writes the inner count and goods after endTime. In a list of PMaterialBack, each
            // record therefore carries a nested count of its own.
            PGoodsSimple.writeLoop(msdata, material);
        }
        
        public static void readLoop(MemoryStream msdata,List<PMaterialBack> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMaterialBack();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        /// <summary>
        /// A list of two recovery records is written as the outer count 2, then each record's four
        /// fixed fields followed by its own goods count and goods.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMaterialBack> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        /// <summary>
        /// The clone shares the same material list object with this instance, so adding or removing
        /// goods through either one is visible through both. Use DeepCopy for an independent list.
        /// </summary>
        public PMaterialBack ShallowCopy()
        {
            return (PMaterialBack)this.MemberwiseClone();
        }
        
        /// <summary>
        /// Produces its own material list, because the new instance's constructor creates a fresh
        /// list before read fills it from the stream.
        /// </summary>
        public PMaterialBack DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMaterialBack target = new PMaterialBack();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //匹配玩家信息
    [Serializable]
    public class PMdMatchPlayer : BaseProto
    {
        /// <summary>
        /// The wire order is pos, roleId, name, job, with the single string placed between the id
        /// and the trailing byte.
        /// </summary>
        public byte pos;
        public ulong roleId;
        public string name;
        public byte job;
        
        public PMdMatchPlayer()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Field widths must match write exactly. Reading job before name, for instance, would
        /// misread the string's prefix and shift every later byte.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.pos = proto_util.readUByte(msdata);
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.job = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.pos);
            proto_util.writeULong(msdata, this.roleId);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.job);
        }
        
        /// <summary>
        /// Appends the decoded players after any already in p. The count read first decides how
        /// many players are consumed.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMdMatchPlayer> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMdMatchPlayer();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMdMatchPlayer> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMdMatchPlayer ShallowCopy()
        {
            return (PMdMatchPlayer)this.MemberwiseClone();
        }
        
        public PMdMatchPlayer DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMdMatchPlayer target = new PMdMatchPlayer();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //结束比赛所要发送的协议
    [Serializable]
    public class PMdResult : BaseProto
    {
        /// <summary>
        /// Eight fields are serialized in declaration order, with the only string, name, second.
        /// kill, die and coinTimes are single bytes on the wire, so their values are limited to 0
        /// to 255 in this record.
        /// </summary>
        public ulong roleId;
        public string name;
        public byte job;
        public ushort lvl;
        public byte kill;
        public byte die;
        public uint crossCoin;
        public byte coinTimes;
        
        public PMdResult()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Must be kept in step with write below. Any difference in field order or width corrupts
        /// every record that follows in a result list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.job = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.kill = proto_util.readUByte(msdata);
            this.die = proto_util.readUByte(msdata);
            this.crossCoin = proto_util.readUInt(msdata);
            this.coinTimes = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, this.roleId);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.job);
            proto_util.writeUShort(msdata, this.lvl);
            proto_util.writeUByte(msdata, this.kill);
            proto_util.writeUByte(msdata, this.die);
            proto_util.writeUInt(msdata, this.crossCoin);
            proto_util.writeUByte(msdata, this.coinTimes);
        }
        
        /// <summary>
        /// Each result is read fully before the next begins, so one misaligned record also garbles
        /// the ones after it.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMdResult> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMdResult();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMdResult> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMdResult ShallowCopy()
        {
            return (PMdResult)this.MemberwiseClone();
        }
        
        public PMdResult DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMdResult target = new PMdResult();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //药品信息
    [Serializable]
    public class PMedicine : BaseProto
    {
        /// <summary>
        /// Three numeric fields, written in the order type, lvl, exp. The empty constructor leaves
        /// them at zero.
        /// </summary>
        public byte type;
        public ushort lvl;
        public uint exp;
        
        public PMedicine()
        {
        }
        
        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.exp = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// For example, a medicine with type 2, lvl 10 and exp 500 is written as those three values
        /// in that order, and read restores them in the same order.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUShort(msdata, this.lvl);
            proto_util.writeUInt(msdata, this.exp);
        }
        
        public static void readLoop(MemoryStream msdata,List<PMedicine> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMedicine();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMedicine> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMedicine ShallowCopy()
        {
            return (PMedicine)this.MemberwiseClone();
        }
        
        /// <summary>
        /// With the example values above, the copy comes back with type 2, lvl 10 and exp 500 after
        /// the stream round trip.
        /// </summary>
        public PMedicine DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMedicine target = new PMedicine();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //战盟成员伤害排行信息（伤害<=9999万）
    [Serializable]
    public class PMemberDamage : BaseProto
    {
        /// <summary>
        /// The record is id, name and a ulong damage, with no trailing field. Compare PMemberGrade,
        /// which shares this prefix.
        /// </summary>
        public ulong id;
        public string name;
        public ulong damage;
        
        public PMemberDamage()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Reads the id, the name string, then the damage as an unsigned 64-bit value, in that
        /// fixed order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.damage = proto_util.readULong(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, this.id);
            proto_util.writeString(msdata, this.name);
            proto_util.writeULong(msdata, this.damage);
        }
        
        /// <summary>
        /// Each entry consumes exactly id, name and damage. The count prefix alone decides how many
        /// entries are read.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMemberDamage> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMemberDamage();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMemberDamage> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMemberDamage ShallowCopy()
        {
            return (PMemberDamage)this.MemberwiseClone();
        }
        
        public PMemberDamage DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMemberDamage target = new PMemberDamage();
            target.read(ms);
            return target;
        }
    }
}
namespace PCustomDataType
{
    //战盟成员伤害排行信息（伤害=10000万）
    [Serializable]
    public class PMemberGrade : BaseProto
    {
        /// <summary>
        /// This record has the same layout as PMemberDamage followed by one extra grade byte.
        /// </summary>
        public ulong id;
        public string name;
        public ulong damage;
        public byte grade;
        
        public PMemberGrade()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// The extra grade byte is read after damage. Decoding this layout with PMemberDamage.read
        /// would leave that byte unconsumed and shift every following record in a list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.damage = proto_util.readULong(msdata);
            this.grade = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, this.id);
            proto_util.writeString(msdata, this.name);
            proto_util.writeULong(msdata, this.damage);
            proto_util.writeUByte(msdata, this.grade);
        }
        
        /// <summary>
        /// Records in the stream must have been written by PMemberGrade.writeLoop, since each entry
        /// is one byte longer than a PMemberDamage entry.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PMemberGrade> p)
        {
            int loops = proto_util.readShort(msdata);
            for (int i = 0; i < loops; i++)
            {
                var target = new PMemberGrade();
                target.read(msdata);
                p.Add(target);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMemberGrade> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach( var target in p)
            {
                target.write(msdata);
            }
        }
        
        public PMemberGrade ShallowCopy()
        {
            return (PMemberGrade)this.MemberwiseClone();
        }
        
        /// <summary>
        /// The copy keeps grade, because both write and read include it as the last field.
        /// </summary>
        public PMemberGrade DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            write(ms);
            ms.Position = 0;

            PMemberGrade target = new PMemberGrade();
            target.read(ms);
            return target;
        }
    }
}
