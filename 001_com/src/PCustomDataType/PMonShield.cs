/*
 * Carries an id with a current and a full shield value as three uints, in the order id, shield,
 * shieldFull, and frames lists with a short count; DeepCopy round-trips through a temporary
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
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

        public void read( MemoryStream msdata )
        {
            // read and write must keep this three-field order, since nothing in the stream names
            // the fields.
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
            // New entries are appended after whatever p already holds.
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
            // All fields are value types, so this copy shares nothing with the original.
            return (PMonShield)this.MemberwiseClone();
        }

        public PMonShield DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            // Rewinds so read starts at the first written byte.
            tmp.Position = 0;
            PMonShield retval = new PMonShield();
            retval.read( tmp );
            return retval;
        }
    }
}
