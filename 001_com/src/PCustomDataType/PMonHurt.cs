/*
 * Carries a pair of id and hurt amount, read and written as a uint then a ulong, and frames lists
 * of such pairs with a short count; DeepCopy round-trips through a temporary stream.
 */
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
        /// <summary>
        /// hurt is 64-bit on the wire, so readULong and writeULong must stay paired with it.
        /// </summary>
        public ulong hurt;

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
            // The short count is widened to int; a negative value leaves the loop without reading
            // anything.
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
            Proto.proto_util.writeShort( msdata, (short)p.Count );
            foreach ( PMonHurt p1 in p )
            {
                p1.write( msdata );
            }
        }

        public PMonHurt ShallowCopy()
        {
            // Both fields are value types, so the shallow copy is already fully independent.
            return (PMonHurt)this.MemberwiseClone();
        }

        public PMonHurt DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            tmp.Position = 0;
            PMonHurt retval = new PMonHurt();
            retval.read( tmp );
            return retval;
        }
    }
}
