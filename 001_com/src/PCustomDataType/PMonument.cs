/*
 * Holds a character record of identity, gear, a title list, partner, mount and guild data, and
 * serializes it as a long fixed sequence of proto_util fields. read and write list the same 27
 * fields in the same order, including the embedded title list, so any change must be made at the
 * same position in both. readLoop and writeLoop frame a list of records with a short count.
 * DeepCopy clones by writing into a scratch stream and reading it back into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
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

        public PMonument()
        {
            // Every reference field gets a value here: the three strings start empty, and
            // titleList must exist because read hands it to readLoopUInt rather than assigning a
            // new list.
            name = string.Empty;
            titleList = new List<uint>();
            loveName = string.Empty;
            guildName = string.Empty;
        }

        public void read( MemoryStream msdata )
        {
            // Order from here to the end mirrors write field for field; a mismatch misaligns every
            // field after it.
            type = Proto.proto_util.readUByte( msdata );
            id = Proto.proto_util.readULong( msdata );
            name = Proto.proto_util.readString( msdata );
            sex = Proto.proto_util.readUByte( msdata );
            level = Proto.proto_util.readUShort( msdata );
            job = Proto.proto_util.readUByte( msdata );
            weapon = Proto.proto_util.readUInt( msdata );
            // The title list sits between weapon and vip, so its own framing from readLoopUInt
            // decides where vip starts.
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
            // writeLoopUInt must stay in this slot to match readLoopUInt in read.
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
            // Records are appended to p; callers that want only the new ones must pass an empty
            // list.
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
            // The count is cast to short, so only lists of up to 32767 entries keep their count
            // intact.
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMonument p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMonument ShallowCopy()
        {
            // The clone shares titleList with the original, so adding a title to one shows in
            // both; use DeepCopy when the list must be separate.
            return (PMonument)this.MemberwiseClone();
        }

        /// <summary>
        /// The clone gets its own titleList because read fills the list that the new instance's
        /// constructor created.
        /// </summary>
        public PMonument DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            // Rewinding is required; otherwise read would start past the written data.
            tmp.Position = 0;
            PMonument retval = new PMonument();
            retval.read( tmp );
            return retval;
        }
    }
}
