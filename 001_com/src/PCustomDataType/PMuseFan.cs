/*
 * Serializes a fan record and reads or writes lists of fans behind a short count. The record holds
 * a 64-bit id, name, job, customIcon, level and vip, then the weekly and total reputation.
 * ShallowCopy and DeepCopy both return a separate PMuseFan. DeepCopy writes this record to a fresh
 * MemoryStream and reads it back, so it depends on read and write matching field for field.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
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
            // Fans are appended to p in stream order, and a count of zero or below reads none.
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
            // MemberwiseClone copies every field. The only reference fields are the two strings,
            // which are immutable, so changing the original cannot change the clone's values.
            return (PMuseFan)this.MemberwiseClone();
        }

        public PMuseFan DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            // write leaves the position at the end of the stream. Rewinding to 0 lets read start
            // again at the id.
            tmp.Position = 0;
            PMuseFan retval = new PMuseFan();
            retval.read( tmp );
            return retval;
        }
    }
}
