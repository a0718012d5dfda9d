/*
 * Serializes a role entry: a ulong roleId, name, job byte, lvl and guildName, then a list of
 * PTrumpSnapshot and a list of PGoodsSimple. Strings go through proto_util's string read and
 * write. The two nested lists hand off to their element types' loop helpers, so the byte layout
 * here also depends on those types. PZifuLog embeds a whole PZifuAttack, so changing the field
 * order here also changes that record's layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PZifuAttack : BaseProto
    {
        public ulong roleId;

        public string name;

        public byte job;

        public ushort lvl;

        public string guildName;

        public List<PTrumpSnapshot> trumpList;

        public List<PGoodsSimple> reward;


        public PZifuAttack()
        {
            // Strings start empty rather than null, and both lists are created here, so a fresh
            // instance has no null members before read or write.
            name = string.Empty;
            guildName = string.Empty;
            trumpList = new List<PTrumpSnapshot>();
            reward = new List<PGoodsSimple>();
        }


        public void read(MemoryStream msdata)
        {


            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            guildName = proto_util.readString(msdata);
            // The nested lists come after guildName, and write emits them in the same position.
            PTrumpSnapshot.readLoop(msdata, trumpList);
            PGoodsSimple.readLoop(msdata, reward);

        }

        public void write(MemoryStream msdata)
        {

            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeString(msdata, guildName);
            PTrumpSnapshot.writeLoop(msdata, trumpList);
            PGoodsSimple.writeLoop(msdata, reward);
        }

        public static void readLoop(MemoryStream msdata, List<PZifuAttack> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PZifuAttack t = new PZifuAttack();
                t.read(msdata);
                p.Add(t);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PZifuAttack> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZifuAttack t in p)
            {
                t.write(msdata);
            }
        }

        public PZifuAttack ShallowCopy()
        {
            // The clone shares name, guildName and both lists with the original. The strings
            // cannot change, but list edits show through both objects.
            return (PZifuAttack)this.MemberwiseClone();
        }

        public PZifuAttack DeepCopy()
        {
            // The copy goes through serialization, so nested PTrumpSnapshot and PGoodsSimple
            // entries are rebuilt by their own read methods rather than shared.
            MemoryStream _tempStream = new MemoryStream();
            this.write(_tempStream);

            _tempStream.Position = 0;

            PZifuAttack _result = new PZifuAttack();
            _result.read(_tempStream);

            return _result;
        }
    }
}
