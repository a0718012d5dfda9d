/*
 * Describes one equipment slot: scalar enhancement values followed by four lists (gem ids, polish
 * attributes, inlaid marks and star soul carvings), streamed as a fixed sequence of fields. read
 * and write must call the proto_util helpers and the nested readLoop and writeLoop methods in
 * exactly the same order, because nothing on the wire marks where a field begins; adding a field
 * to only one method shifts every field after it. The constructor creates all four lists, so write
 * never meets a null list and read has a list to append into.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PEquipPos : Proto.BaseProto
    {
        public byte pos;    //位置
        public ushort stren;    //强化等级
        public byte strenRate;  //强化阶
        public byte grade;  //升级等级
        public ushort refine;   //精炼
        public byte refineGrade;    //精炼阶
        public byte luck;   //幸运等级
        public uint luckExp;    //幸运经验
        public List<uint> gemList; //宝石
        public List<PPolish> polishAttrs;    //抛光属性
        public List<PMarks> marks; //道具镶嵌列表
        public ushort starSoulLvl; // 星魂等级
        public uint starSoulExp; // 星魂经验
        public List<PEquipStarSoul> equipStarSoul; //星魂雕刻列表

        public PEquipPos()
        {
            gemList = new List<uint>();
            polishAttrs = new List<PPolish>();
            marks = new List<PMarks>();
            equipStarSoul = new List<PEquipStarSoul>();
        }

        public void read(MemoryStream msdata)
        {
            pos = Proto.proto_util.readUByte(msdata);
            stren = Proto.proto_util.readUShort(msdata);
            strenRate = Proto.proto_util.readUByte(msdata);
            grade = Proto.proto_util.readUByte(msdata);
            refine = Proto.proto_util.readUShort(msdata);
            refineGrade = Proto.proto_util.readUByte(msdata);
            luck = Proto.proto_util.readUByte(msdata);
            luckExp = Proto.proto_util.readUInt(msdata);
            // The nested list readers append to the lists built in the constructor, so a fresh
            // instance ends up holding exactly the entries from the stream.
            Proto.proto_util.readLoopUInt(msdata,  this.gemList);
            PPolish.readLoop(msdata, this.polishAttrs);
            PMarks.readLoop(msdata, this.marks);
            // starSoulLvl and starSoulExp sit between the marks list and the star soul list, so
            // they can only be read after the whole marks list has been consumed.
            starSoulLvl = Proto.proto_util.readUShort(msdata);
            starSoulExp = Proto.proto_util.readUInt(msdata);
            PEquipStarSoul.readLoop(msdata, this.equipStarSoul);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, pos);
            Proto.proto_util.writeUShort(msdata, stren);
            Proto.proto_util.writeUByte(msdata, strenRate);
            Proto.proto_util.writeUByte(msdata, grade);
            Proto.proto_util.writeUShort(msdata, refine);
            Proto.proto_util.writeUByte(msdata, refineGrade);
            Proto.proto_util.writeUByte(msdata, luck);
            Proto.proto_util.writeUInt(msdata, luckExp);
            Proto.proto_util.writeLoopUInt(msdata,  this.gemList);
            PPolish.writeLoop(msdata, this.polishAttrs);
            PMarks.writeLoop(msdata, this.marks);
            Proto.proto_util.writeUShort(msdata, starSoulLvl);
            Proto.proto_util.writeUInt(msdata, starSoulExp);
            PEquipStarSoul.writeLoop(msdata, this.equipStarSoul);
        }

        public static void readLoop(MemoryStream msdata, List<PEquipPos> p)
        {
            int size = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < size; ++i)
            {
                PEquipPos v = new PEquipPos();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PEquipPos> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PEquipPos v in p)
            {
                v.write(msdata);
            }
        }

        public PEquipPos ShallowCopy()
        {
            // MemberwiseClone copies the four list references, so the clone and the original share
            // gemList, polishAttrs, marks and equipStarSoul, and a change to one of those lists
            // shows up in both.
            return (PEquipPos)this.MemberwiseClone();
        }

        public PEquipPos DeepCopy()
        {
            MemoryStream tmpStream = new MemoryStream();
            write(tmpStream);
            tmpStream.Position = 0;
            PEquipPos v = new PEquipPos();
            v.read(tmpStream);
            return v;
        }
    }
}
