/*
 * Serialises one record of ids, small level bytes, a 64-bit fightPoint, a list of unsigned skill
 * ids and two lists of PKeyValue pairs. Before reading any field, read asks
 * proto_util.IsChecksumValid and returns at once if it answers false. Otherwise write and read
 * visit the nine fields in the same order, and readLoop and writeLoop frame a list of records with
 * a 16-bit count.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PTrump : BaseProto
    {
        public uint trumpId;
        public byte star;
        public byte grade;
        public byte transLvl;
        public ulong fightPoint;
        public uint talentSkill;
        public List<uint> normalSkills;
        public List<PKeyValue> train;
        public List<PKeyValue> trainTmp;

        /// <summary>
        /// All three lists are created up front because read hands them to readLoopUInt and
        /// PKeyValue.readLoop instead of assigning new lists.
        /// </summary>
        public PTrump()
        {
            normalSkills = new List<uint>();
            train = new List<PKeyValue>();
            trainTmp = new List<PKeyValue>();
        }

        public void read(MemoryStream msdata)
        {
            if (!proto_util.IsChecksumValid(msdata))
            {
                // When the check fails, the instance keeps the values it already had, which for a
                // new one means zeros and empty lists.
                return;
            }
            trumpId = proto_util.readUInt(msdata);
            star = proto_util.readUByte(msdata);
            grade = proto_util.readUByte(msdata);
            transLvl = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
            talentSkill = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, normalSkills);
            PKeyValue.readLoop(msdata, train);
            PKeyValue.readLoop(msdata, trainTmp);
        }

        public PTrump ShallowCopy()
        {
            return (PTrump)MemberwiseClone();
        }

        public PTrump DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrump copy = new PTrump();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeUByte(msdata, star);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUByte(msdata, transLvl);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeUInt(msdata, talentSkill);
            proto_util.writeLoopUInt(msdata, normalSkills);
            PKeyValue.writeLoop(msdata, train);
            PKeyValue.writeLoop(msdata, trainTmp);
        }

        public static void readLoop(MemoryStream msdata, List<PTrump> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrump item = new PTrump();
                // The element is added to p whether or not its read passed the checksum check.
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrump> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrump item in p)
            {
                item.write(msdata);
            }
        }
    }
}
