/*
 * Encodes and decodes one dungeon map's id and its two byte counters, enterCount then resetCount,
 * and lists of maps behind a signed 16-bit count.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A dungeon map with the entries and resets used today.
    /// </summary>
    [Serializable]
    public class PDungeonMapInfo : BaseProto
    {
        public uint mapid;
        /// <summary>
        /// enterCount and resetCount are single bytes, so each ranges from 0 to 255.
        /// </summary>
        public byte enterCount;
        public byte resetCount;

        public void read(MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            enterCount = proto_util.readUByte(msdata);
            resetCount = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUByte(msdata, enterCount);
            proto_util.writeUByte(msdata, resetCount);
        }

        public static void readLoop(MemoryStream msdata, List<PDungeonMapInfo> p)
        {
            // Entries are appended in stream order; a count of 0 leaves p as it was.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDungeonMapInfo v = new PDungeonMapInfo();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDungeonMapInfo> p)
        {
            // The short cast caps the prefix at 32767 entries.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PDungeonMapInfo v in p)
            {
                v.write(msdata);
            }
        }
    }
}
