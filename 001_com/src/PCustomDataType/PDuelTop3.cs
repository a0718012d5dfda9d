/*
 * Encodes and decodes one ranking entry of eight fields in a fixed order, pos first. Lists of
 * entries go behind a signed 16-bit count, and the class offers shallow and stream-based deep
 * copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// One entry of the duel top three. Nothing here limits a list to three entries, so readLoop
    /// takes as many as the count gives.
    /// </summary>
    [Serializable]
    public class PDuelTop3 : BaseProto
    {
        public byte pos;
        public ulong id;
        public string name;
        public byte win;
        public ushort lvl;
        public byte job;
        public ulong fight;
        public ushort winSeq;
        /// <summary>
        /// Starting name as an empty string keeps write from receiving null on an instance that was
        /// never read.
        /// </summary>
        public PDuelTop3()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Same order as write: pos, id, name, win, lvl, job, fight, winSeq.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            // pos is read first as a single byte; the list is filled in stream order, so pos and
            // list index need not agree.
            pos = proto_util.readUByte(msdata);
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            win = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            fight = proto_util.readULong(msdata);
            winSeq = proto_util.readUShort(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, win);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, job);
            proto_util.writeULong(msdata, fight);
            proto_util.writeUShort(msdata, winSeq);
        }

        public static void readLoop(MemoryStream msdata, List<PDuelTop3> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDuelTop3();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDuelTop3> p)
        {
            // A list above 32767 entries would not fit the short count prefix, so read and write
            // would disagree on its length.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDuelTop3 ShallowCopy()
        {
            return (PDuelTop3) MemberwiseClone();
        }

        /// <summary>
        /// Resetting Position to 0 is needed because write leaves the stream at its end; the new
        /// instance then reads every field back.
        /// </summary>
        public PDuelTop3 DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDuelTop3();
            tar.read(ms);
            return tar;
        }
    }
}
