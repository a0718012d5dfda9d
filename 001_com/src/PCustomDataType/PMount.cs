/*
 * Holds one mount's scalar fields plus an attribute block and two talent lists, and serializes
 * them in a fixed order through proto_util. The attribute block goes through PBaseAttr's own read
 * and write, and each talent list through PKeyValue.readLoop and writeLoop. read and write walk
 * the fields in identical order, list helpers frame many mounts with a short count, and DeepCopy
 * clones via a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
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

        public PMount()
        {
            // attr, talent and talentTmp must exist before read, which reads into them rather than
            // replacing them.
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
            // attr reads its own fields from the same stream, so its layout sits inside this
            // record between fightPoint and talent.
            attr.read( msdata );

            PKeyValue.readLoop( msdata, talent );
            // talent comes before talentTmp in both directions; swapping either side would load
            // each list with the other's entries.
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
            // The shallow clone shares attr and both talent lists with the original; only DeepCopy
            // separates them.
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
}
