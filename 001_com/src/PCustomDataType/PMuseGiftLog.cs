/*
 * Holds one gift log entry of a name, goods id, count and hot value, serializing them in that
 * order as a string followed by three uints. Lists travel as a short count followed by the
 * records, and DeepCopy clones through a write-then-read round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PMuseGiftLog : Proto.BaseProto
    {
        public string name;
        public uint goodsId;
        public uint num;
        public uint hot;

        public PMuseGiftLog()
        {
            // name starts empty so no field is null before a read.
            name = string.Empty;
        }

        public void read( MemoryStream msdata )
        {
            // The string comes first, so it must be read before the numeric fields that follow it
            // in write.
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
            // Entries are appended after whatever p already holds; a count of zero leaves p
            // unchanged.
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
}
