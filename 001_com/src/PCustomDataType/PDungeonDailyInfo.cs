/*
 * Carries one dungeon entry of mapid (uint), grade and enterCount (bytes) over a MemoryStream.
 * read and write keep one field order, readLoop and writeLoop put a list behind a short count, and
 * DeepCopy makes a copy by writing to a fresh stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PDungeonDailyInfo : BaseProto
    {
        /// <summary>
        /// No constructor is needed because every field is a value type, so a new instance simply
        /// holds zeros.
        /// </summary>
        public uint mapid;
        public byte grade;
        public byte enterCount;
        public void read(MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            enterCount = proto_util.readUByte(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUByte(msdata, enterCount);
        }

        public static void readLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDungeonDailyInfo();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
        {
            // The count is cast to short, so a list must hold at most 32767 entries for its count
            // to fit.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDungeonDailyInfo ShallowCopy()
        {
            return (PDungeonDailyInfo) MemberwiseClone();
        }

        public PDungeonDailyInfo DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDungeonDailyInfo();
            tar.read(ms);
            return tar;
        }
    }
}
