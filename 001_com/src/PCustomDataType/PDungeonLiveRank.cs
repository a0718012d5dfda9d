/*
 * Moves one rank entry of pos (byte), name (string) and record (unsigned short) over a
 * MemoryStream. read and write share one field order, lists travel behind a short count, and
 * DeepCopy makes an independent copy by writing to a fresh stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PDungeonLiveRank : BaseProto
    {
        public byte pos;
        public string name;
        /// <summary>
        /// Read and written as an unsigned short, so record spans 0 to 65535.
        /// </summary>
        public ushort record;
        public PDungeonLiveRank()
        {
            name = string.Empty;
        }
        
        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            record = proto_util.readUShort(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, record);
        }

        /// <summary>
        /// p is not cleared, so a second call appends after the old entries; clear p first to
        /// replace a list.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDungeonLiveRank();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDungeonLiveRank ShallowCopy()
        {
            return (PDungeonLiveRank) MemberwiseClone();
        }

        public PDungeonLiveRank DeepCopy()
        {
            // The copy goes through write and read, so it only carries fields that both of them
            // handle.
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDungeonLiveRank();
            tar.read(ms);
            return tar;
        }
    }
}
