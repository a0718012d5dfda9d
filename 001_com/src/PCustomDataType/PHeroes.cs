namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One place of the arena's ranking, as the arena window lists its rivals: the rank, the role
    /// (a robot has no name) and its fight point, in the order of PRobot's fields.
    /// </summary>
    [Serializable]
    public class PHeroes : BaseProto
    {
        public ushort pos;
        public ulong roleId;
        public string name = string.Empty;
        public byte sex;
        public ulong fightpoint;

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            fightpoint = proto_util.readULong(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, pos);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, sex);
            proto_util.writeULong(msdata, fightpoint);
        }

        public static void readLoop(MemoryStream msdata, List<PHeroes> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PHeroes v = new PHeroes();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PHeroes> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PHeroes v in p)
            {
                v.write(msdata);
            }
        }
    }
}
