/*
 * Describes one star soul carving with a nested list of PEquipAppraise smelt attributes, and
 * serializes it as a fixed run of fields. PEquipPos embeds a list of these through readLoop and
 * writeLoop, which frame the list with a short count. DeepCopy gives a copy with its own smeltAttr
 * list, while ShallowCopy shares that list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PEquipStarSoul : Proto.BaseProto
    {
        public uint id; // 雕刻星魂ID
        public uint goodsId; // 星魂物品id
        public byte pos; //位置
        public byte smeltLvl; //锻造等级
        public List<PEquipAppraise> smeltAttr; //锻造评价属性
        public uint proAdd; //属性加成
        public byte carveColor; // 雕刻颜色
        public PEquipStarSoul()
        {
            smeltAttr = new List<PEquipAppraise>();
        }

        public void read(MemoryStream msdata)
        {
            id = Proto.proto_util.readUInt(msdata);
            goodsId = Proto.proto_util.readUInt(msdata);
            pos = Proto.proto_util.readUByte(msdata);
            smeltLvl = Proto.proto_util.readUByte(msdata);
            // The smeltAttr list sits in the middle of the record, so proAdd and carveColor are
            // read only after all of its entries; a wrong count here would misread both fields and
            // every later record.
            PEquipAppraise.readLoop(msdata, this.smeltAttr);
            proAdd = Proto.proto_util.readUInt(msdata);
            carveColor = Proto.proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUInt(msdata, goodsId);
            Proto.proto_util.writeUByte(msdata, pos);
            Proto.proto_util.writeUByte(msdata, smeltLvl);
            PEquipAppraise.writeLoop(msdata, this.smeltAttr);
            Proto.proto_util.writeUInt(msdata, proAdd);
            Proto.proto_util.writeUByte(msdata, carveColor);
        }

        public static void readLoop(MemoryStream msdata, List<PEquipStarSoul> p)
        {
            // A count of zero or less leaves p untouched, since the loop body never runs.
            int size = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < size; ++i)
            {
                PEquipStarSoul v = new PEquipStarSoul();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PEquipStarSoul> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PEquipStarSoul v in p)
            {
                v.write(msdata);
            }
        }

        public PEquipStarSoul ShallowCopy()
        {
            return (PEquipStarSoul)this.MemberwiseClone();
        }

        public PEquipStarSoul DeepCopy()
        {
            MemoryStream tmpStream = new MemoryStream();
            write(tmpStream);
            // The position is reset to the start so that read sees the bytes that write just
            // produced.
            tmpStream.Position = 0;
            PEquipStarSoul v = new PEquipStarSoul();
            v.read(tmpStream);
            return v;
        }
    }
}
