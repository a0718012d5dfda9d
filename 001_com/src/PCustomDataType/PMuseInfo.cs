/*
 * Serializes a muse record and reads or writes lists of records behind a short count. The record
 * holds id, name, job and customIcon, then the hot level, three hot counters and knightNum.
 * DeepCopy round-trips the record through a temporary MemoryStream with write then read. The new
 * object's fields equal this one's as long as both methods keep the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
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

        /// <summary>
        /// Both strings start empty, so write on a newly built record sends empty strings rather
        /// than null.
        /// </summary>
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
            // The two strings make each record's length vary, so each record is read in full
            // before the next one starts. Records are appended to p.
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
            // All fields are plain values or immutable strings, so after cloning, changing one
            // object does not change the other.
            return (PMuseInfo)this.MemberwiseClone();
        }

        public PMuseInfo DeepCopy()
        {
            MemoryStream tmp = new MemoryStream();
            this.write( tmp );
            // write leaves the position after the last byte, so the stream is rewound here.
            // Without this, read would start at the end of the stream.
            tmp.Position = 0;
            PMuseInfo retval = new PMuseInfo();
            retval.read( tmp );
            return retval;
        }
    }
}
