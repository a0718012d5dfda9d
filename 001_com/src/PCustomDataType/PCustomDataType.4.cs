using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    // 英雄自身血量减少
    [Serializable]
    public class PMonHurt : Proto.BaseProto
    {
        public uint id;
        public ulong hurt;

        /// <summary>
        /// Both fields default to zero until read sets them, so a fresh record writes as id 0 with
        /// no damage.
        /// </summary>
        public PMonHurt()
        {
        }

        public void read( MemoryStream msdata )
        {
            id = Proto.proto_util.readUInt( msdata );
            hurt = Proto.proto_util.readULong( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeUInt( msdata, id );
            Proto.proto_util.writeULong( msdata, hurt );
        }

        public static void readLoop( MemoryStream msdata, List<PMonHurt> p )
        {
            // The count comes first as a signed 16-bit value. If it is zero or negative, no
            // records are read, and the records that are read are appended to whatever the list
            // already holds.
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMonHurt p1 = new PMonHurt();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMonHurt> p )
        {
            // The list must hold no more than 32767 entries, the largest count a short carries,
            // and its records must not be null because each one writes itself.
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMonHurt p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMonHurt ShallowCopy()
        {
            // This record has only value fields, so the shallow copy is already fully independent.
            return (PMonHurt)this.MemberwiseClone();
        }

        public PMonHurt DeepCopy()
        {
            // The copy is made by writing this record to a scratch stream and reading it into a
            // new instance. Only what write puts on the wire is carried over, and read and write
            // must keep the same field order for the copy to match.
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            // Rewinding is required because write leaves the position at the end of the data;
            // without it, read would start past the last byte and nothing would be read back.
            tmp.Position = 0;
            PMonHurt retval = new PMonHurt();
            retval.read( tmp );
            return retval;
        }
    }

    // 英雄盾量
    [Serializable]
    public class PMonShield : Proto.BaseProto
    {
        public uint id;
        public uint shield;
        public uint shieldFull;

        public PMonShield()
        {
        }

        /// <summary>
        /// The current shield comes before shieldFull. Swapping them in only one of read or write
        /// would swap the two values without any error.
        /// </summary>
        public void read( MemoryStream msdata )
        {
            id = Proto.proto_util.readUInt( msdata );
            shield = Proto.proto_util.readUInt( msdata );
            shieldFull = Proto.proto_util.readUInt( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeUInt( msdata, id );
            Proto.proto_util.writeUInt( msdata, shield );
            Proto.proto_util.writeUInt( msdata, shieldFull );
        }

        public static void readLoop( MemoryStream msdata, List<PMonShield> p )
        {
            // The count is read the same way as in PMonHurt. Entries are appended to the caller's
            // list, so pass a cleared list to get only this message's records.
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMonShield p1 = new PMonShield();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMonShield> p )
        {
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMonShield p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMonShield ShallowCopy()
        {
            return (PMonShield)this.MemberwiseClone();
        }

        public PMonShield DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMonShield retval = new PMonShield();
            retval.read( tmp );
            return retval;
        }
    }

    /// <summary>
    /// Statue record of a player. It holds the appearance, love, mount and guild details in one
    /// fixed sequence, with three strings and one counted list.
    /// </summary>
    [Serializable]
    public class PMonument : Proto.BaseProto
    {
        public byte type;
        public ulong id;
        public string name;
        public byte sex;
        public ushort level;
        public byte job;
        public uint weapon;
        public List<uint> titleList;
        public byte vip;
        public ulong fightPoint;
        public uint fashion;
        public byte weaponStar;
        public byte fashionStar;
        public uint wing;
        public byte wingAwakeLevel;
        public byte guard;   // 侍从等级
        public byte loveState;
        public ulong loveId;
        public string loveName;
        public uint mountId;
        public byte mountGrade;
        public string guildName;
        public byte guildPosition;
        public ushort stageLevel;
        public uint medal;
        public ushort suitRefine;   // 套装洗练
        public byte rebirthMaskLvl; // 转生遮罩等级

        /// <summary>
        /// The strings start empty and titleList starts as an empty list, so a new record can be
        /// written before anything is assigned.
        /// </summary>
        public PMonument()
        {
            name = string.Empty;
            titleList = new List<uint>();
            loveName = string.Empty;
            guildName = string.Empty;
        }

        /// <summary>
        /// The fields are read in exactly the order write emits them. Adding a field in only one of
        /// the two methods shifts every later field, and the surrounding stream loses alignment
        /// with it.
        /// </summary>
        public void read( MemoryStream msdata )
        {
            type = Proto.proto_util.readUByte( msdata );
            id = Proto.proto_util.readULong( msdata );
            name = Proto.proto_util.readString( msdata );
            sex = Proto.proto_util.readUByte( msdata );
            level = Proto.proto_util.readUShort( msdata );
            job = Proto.proto_util.readUByte( msdata );
            weapon = Proto.proto_util.readUInt( msdata );
            // titleList is filled in place rather than replaced, so it keeps any titles already in
            // it. A record that is read twice collects titles from both reads.
            Proto.proto_util.readLoopUInt( msdata, titleList );
            vip = Proto.proto_util.readUByte( msdata );
            fightPoint = Proto.proto_util.readULong( msdata );
            fashion = Proto.proto_util.readUInt( msdata );
            weaponStar = Proto.proto_util.readUByte( msdata );
            fashionStar = Proto.proto_util.readUByte( msdata );
            wing = Proto.proto_util.readUInt( msdata );
            wingAwakeLevel = Proto.proto_util.readUByte( msdata );
            guard = Proto.proto_util.readUByte( msdata );
            loveState = Proto.proto_util.readUByte( msdata );
            loveId = Proto.proto_util.readULong( msdata );
            // loveName is read even when loveState shows no partner, because the layout has no
            // optional fields and every field is always present.
            loveName = Proto.proto_util.readString( msdata );
            mountId = Proto.proto_util.readUInt( msdata );
            mountGrade = Proto.proto_util.readUByte( msdata );
            guildName = Proto.proto_util.readString( msdata );
            guildPosition = Proto.proto_util.readUByte( msdata );
            stageLevel = Proto.proto_util.readUShort( msdata );
            medal = Proto.proto_util.readUInt( msdata );
            suitRefine = Proto.proto_util.readUShort( msdata );
            rebirthMaskLvl = Proto.proto_util.readUByte( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeUByte( msdata, type );
            Proto.proto_util.writeULong( msdata, id );
            Proto.proto_util.writeString( msdata, name );
            Proto.proto_util.writeUByte( msdata, sex );
            Proto.proto_util.writeUShort( msdata, level );
            Proto.proto_util.writeUByte( msdata, job );
            Proto.proto_util.writeUInt( msdata, weapon );
            // titleList sits between weapon and vip on the wire. It must stay in this position in
            // both write and read, because every field after it is located by reading in sequence.
            Proto.proto_util.writeLoopUInt( msdata, titleList );
            Proto.proto_util.writeUByte( msdata, vip );
            Proto.proto_util.writeULong( msdata, fightPoint );
            Proto.proto_util.writeUInt( msdata, fashion );
            Proto.proto_util.writeUByte( msdata, weaponStar );
            Proto.proto_util.writeUByte( msdata, fashionStar );
            Proto.proto_util.writeUInt( msdata, wing );
            Proto.proto_util.writeUByte( msdata, wingAwakeLevel );
            Proto.proto_util.writeUByte( msdata, guard );
            Proto.proto_util.writeUByte( msdata, loveState );
            Proto.proto_util.writeULong( msdata, loveId );
            Proto.proto_util.writeString( msdata, loveName );
            Proto.proto_util.writeUInt( msdata, mountId );
            Proto.proto_util.writeUByte( msdata, mountGrade );
            Proto.proto_util.writeString( msdata, guildName );
            Proto.proto_util.writeUByte( msdata, guildPosition );
            Proto.proto_util.writeUShort( msdata, stageLevel );
            Proto.proto_util.writeUInt( msdata, medal );
            Proto.proto_util.writeUShort( msdata, suitRefine );
            Proto.proto_util.writeUByte( msdata, rebirthMaskLvl );
        }

        public static void readLoop( MemoryStream msdata, List<PMonument> p )
        {
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMonument p1 = new PMonument();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMonument> p )
        {
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMonument p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMonument ShallowCopy()
        {
            // A memberwise clone shares titleList with this record, so adding or removing a title
            // in either object changes both. Use DeepCopy when the lists must stay separate.
            return (PMonument)this.MemberwiseClone();
        }

        public PMonument DeepCopy()
        {
            // The round trip rebuilds titleList and the three strings as new objects, so the copy
            // shares no list with this record. This depends on read and write listing the same
            // fields in the same order.
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMonument retval = new PMonument();
            retval.read( tmp );
            return retval;
        }
    }

    // 坐骑
    [Serializable]
    public class PMount : Proto.BaseProto
    {
        public uint id;
        public uint mountId;
        public byte state;
        public byte grade;
        public ushort lvl;
        public uint exp;
        public byte star;
        public ulong fightPoint;
        public PBaseAttr attr;
        public List<PKeyValue> talent;
        public List<PKeyValue> talentTmp;
        public byte transLvl;

        /// <summary>
        /// attr and both talent lists are created here because read fills them in place instead of
        /// assigning them. A null attr would fail on read and on write.
        /// </summary>
        public PMount()
        {
            attr = new PBaseAttr();
            talent = new List<PKeyValue>();
            talentTmp = new List<PKeyValue>();
        }

        public void read( MemoryStream msdata )
        {
            id = Proto.proto_util.readUInt( msdata );
            mountId = Proto.proto_util.readUInt( msdata );
            state = Proto.proto_util.readUByte( msdata );
            grade = Proto.proto_util.readUByte( msdata );
            lvl = Proto.proto_util.readUShort( msdata );
            exp = Proto.proto_util.readUInt( msdata );
            star = Proto.proto_util.readUByte( msdata );
            fightPoint = Proto.proto_util.readULong( msdata );
            // The base attributes follow directly after fightPoint and are read by PBaseAttr
            // itself. Their length is whatever that type reads, so transLvl is only found after
            // they have been read.
            attr.read( msdata );

            // The two talent lists are read one after the other, each with its own count. They are
            // appended to the existing lists, so a reused PMount collects the talents from both
            // reads.
            PKeyValue.readLoop( msdata, talent );
            PKeyValue.readLoop( msdata, talentTmp );
            transLvl = Proto.proto_util.readUByte( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeUInt( msdata, id );
            Proto.proto_util.writeUInt( msdata, mountId );
            Proto.proto_util.writeUByte( msdata, state );
            Proto.proto_util.writeUByte( msdata, grade );
            Proto.proto_util.writeUShort( msdata, lvl );
            Proto.proto_util.writeUInt( msdata, exp );
            Proto.proto_util.writeUByte( msdata, star );
            Proto.proto_util.writeULong( msdata, fightPoint );
            attr.write( msdata );

            // The talent list must come before talentTmp, matching read, because both use the same
            // counted format and cannot be told apart on the wire.
            PKeyValue.writeLoop( msdata, talent );
            PKeyValue.writeLoop( msdata, talentTmp );
            Proto.proto_util.writeUByte( msdata, transLvl );
        }

        public static void readLoop( MemoryStream msdata, List<PMount> p )
        {
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMount p1 = new PMount();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMount> p )
        {
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMount p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMount ShallowCopy()
        {
            // The clone shares attr, talent and talentTmp with this record, so changing any of
            // them through the copy also changes the original.
            return (PMount)this.MemberwiseClone();
        }

        public PMount DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMount retval = new PMount();
            retval.read( tmp );
            return retval;
        }
    }

    [Serializable]
    public class PMuseFan : Proto.BaseProto
    {
        public ulong id;
        public string name;
        public byte job;
        public string customIcon;
        public ushort lvl;
        public byte vip;
        public uint weekRepu;
        public uint repu;

        /// <summary>
        /// Both strings start empty so that write always has a value to send for them.
        /// </summary>
        public PMuseFan()
        {
            name = string.Empty;
            customIcon = string.Empty;
        }

        /// <summary>
        /// The id comes first, then name, job and customIcon. The two reputation values close the
        /// record, weekly before total, and write must keep this order.
        /// </summary>
        public void read( MemoryStream msdata )
        {
            id = Proto.proto_util.readULong( msdata );
            name = Proto.proto_util.readString( msdata );
            job = Proto.proto_util.readUByte( msdata );
            customIcon = Proto.proto_util.readString( msdata );
            lvl = Proto.proto_util.readUShort( msdata );
            vip = Proto.proto_util.readUByte( msdata );

            weekRepu = Proto.proto_util.readUInt( msdata );
            repu = Proto.proto_util.readUInt( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeULong( msdata, id );
            Proto.proto_util.writeString( msdata, name );
            Proto.proto_util.writeUByte( msdata, job );
            Proto.proto_util.writeString( msdata, customIcon );
            Proto.proto_util.writeUShort( msdata, lvl );
            Proto.proto_util.writeUByte( msdata, vip );

            Proto.proto_util.writeUInt( msdata, weekRepu );
            Proto.proto_util.writeUInt( msdata, repu );
        }

        public static void readLoop( MemoryStream msdata, List<PMuseFan> p )
        {
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMuseFan p1 = new PMuseFan();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMuseFan> p )
        {
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMuseFan p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMuseFan ShallowCopy()
        {
            return (PMuseFan)this.MemberwiseClone();
        }

        public PMuseFan DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMuseFan retval = new PMuseFan();
            retval.read( tmp );
            return retval;
        }
    }

    /// <summary>
    /// A gift entry is read and written in four steps: the sender's name, then goodsId, num and
    /// hot, each as an unsigned 32-bit value.
    /// </summary>
    [Serializable]
    public class PMuseGiftLog : Proto.BaseProto
    {
        public string name;
        public uint goodsId;
        public uint num;
        public uint hot;

        public PMuseGiftLog()
        {
            name = string.Empty;
        }

        /// <summary>
        /// The name comes first and has a variable length, so the three number fields are found
        /// only after it has been read.
        /// </summary>
        public void read( MemoryStream msdata )
        {
            name = Proto.proto_util.readString( msdata );
            goodsId = Proto.proto_util.readUInt( msdata );
            num = Proto.proto_util.readUInt( msdata );
            hot = Proto.proto_util.readUInt( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeString( msdata, name );
            Proto.proto_util.writeUInt( msdata, goodsId );
            Proto.proto_util.writeUInt( msdata, num );
            Proto.proto_util.writeUInt( msdata, hot );
        }

        public static void readLoop( MemoryStream msdata, List<PMuseGiftLog> p )
        {
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMuseGiftLog p1 = new PMuseGiftLog();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMuseGiftLog> p )
        {
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMuseGiftLog p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMuseGiftLog ShallowCopy()
        {
            return (PMuseGiftLog)this.MemberwiseClone();
        }

        public PMuseGiftLog DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMuseGiftLog retval = new PMuseGiftLog();
            retval.read( tmp );
            return retval;
        }
    }

    /// <summary>
    /// This record carries the same leading id, name, job and customIcon layout as PMuseFan,
    /// followed by its own hot values and knightNum.
    /// </summary>
    [Serializable]
    public class PMuseInfo : Proto.BaseProto
    {
        public ulong id;
        public string name;
        public byte job;
        public string customIcon;
        public byte hotLvl;
        public uint hot;
        public uint hotSum;
        public uint hotWeek;
        public byte knightNum;

        public PMuseInfo()
        {
            name = string.Empty;
            customIcon = string.Empty;
        }

        /// <summary>
        /// hotLvl and knightNum are single bytes, while the three hot counters are 32-bit values.
        /// Changing any of these widths changes the layout for both sides of the stream.
        /// </summary>
        public void read( MemoryStream msdata )
        {
            id = Proto.proto_util.readULong( msdata );
            name = Proto.proto_util.readString( msdata );
            job = Proto.proto_util.readUByte( msdata );
            customIcon = Proto.proto_util.readString( msdata );
            hotLvl = Proto.proto_util.readUByte( msdata );
            hot = Proto.proto_util.readUInt( msdata );
            hotSum = Proto.proto_util.readUInt( msdata );
            hotWeek = Proto.proto_util.readUInt( msdata );
            knightNum = Proto.proto_util.readUByte( msdata );
        }

        public void write( MemoryStream msdata )
        {
            Proto.proto_util.writeULong( msdata, id );
            Proto.proto_util.writeString( msdata, name );
            Proto.proto_util.writeUByte( msdata, job );
            Proto.proto_util.writeString( msdata, customIcon );
            Proto.proto_util.writeUByte( msdata, hotLvl );
            Proto.proto_util.writeUInt( msdata, hot );
            Proto.proto_util.writeUInt( msdata, hotSum );
            Proto.proto_util.writeUInt( msdata, hotWeek );
            Proto.proto_util.writeUByte( msdata, knightNum );
        }

        public static void readLoop( MemoryStream msdata, List<PMuseInfo> p )
        {
            int nCount = Proto.proto_util.readShort( msdata );
            for ( int i = 0; i < nCount; ++i )
            {
                PMuseInfo p1 = new PMuseInfo();
                p1.read( msdata );
                p.Add( p1 );
            }
        }

        public static void writeLoop( MemoryStream msdata, List<PMuseInfo> p )
        {
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMuseInfo p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMuseInfo ShallowCopy()
        {
            return (PMuseInfo)this.MemberwiseClone();
        }

        public PMuseInfo DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMuseInfo retval = new PMuseInfo();
            retval.read( tmp );
            return retval;
        }
    }
}
