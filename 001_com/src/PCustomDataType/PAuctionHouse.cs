/*
 * Describes a record with ids, price, status, remainTime, attentionNum, isAttention, transLvl,
 * transExp, durability, a list of PEquipAppraise entries and two trailing bytes, and serializes it
 * field by field. read and write must stay in step. The appraise list sits in the middle, so its
 * count prefix and entries come before elemType and prefix in the stream. readLoop and writeLoop
 * frame lists with a 16-bit count. DeepCopy uses write and then read to get a copy with its own
 * appraise list.
 */
using System.IO;
using System.Collections.Generic;
using System;
using Proto;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PAuctionHouse : BaseProto
	{
	 	public uint id;
		public uint goodsId;
		public uint price;
		public byte status;
		public uint remainTime;
		public uint attentionNum;
		public bool isAttention;
		public byte transLvl;
		public byte transExp;
		public ushort durability;
		public List<PEquipAppraise> appraiseAttr;
		public byte elemType;
		public byte prefix;
		
		/// <summary>
		/// appraiseAttr must exist before read runs, because PEquipAppraise.readLoop fills the list
		/// passed to it.
		/// </summary>
		public PAuctionHouse()
		{
			appraiseAttr = new List<PEquipAppraise>();
		}
		
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
			price = proto_util.readUInt(msdata);
			status = proto_util.readUByte(msdata);
			remainTime = proto_util.readUInt(msdata);
			attentionNum = proto_util.readUInt(msdata);
			isAttention = proto_util.readBool(msdata);
			transLvl = proto_util.readUByte(msdata);
			transExp = proto_util.readUByte(msdata);
			durability = proto_util.readUShort(msdata);
			// The nested list's length comes from its own prefix, so elemType is reached only
			// after every appraise entry has been consumed.
			PEquipAppraise.readLoop(msdata , appraiseAttr);
			elemType = proto_util.readUByte(msdata);
			prefix = proto_util.readUByte(msdata);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata , id);
			proto_util.writeUInt(msdata , goodsId);
			proto_util.writeUInt(msdata , price);
			proto_util.writeUByte(msdata , status);
			proto_util.writeUInt(msdata , remainTime);
			proto_util.writeUInt(msdata , attentionNum);
			proto_util.writeBool(msdata , isAttention);
			proto_util.writeUByte(msdata , transLvl);
			proto_util.writeUByte(msdata , transExp);
			proto_util.writeUShort(msdata , durability);
			PEquipAppraise.writeLoop(msdata , appraiseAttr);
			proto_util.writeUByte(msdata , elemType);
			proto_util.writeUByte(msdata , prefix);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAuctionHouse> p) 
		{   
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PAuctionHouse tmp = new PAuctionHouse();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PAuctionHouse> p) 
		{   
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PAuctionHouse tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PAuctionHouse ShallowCopy()
        {
            // The clone shares appraiseAttr with this instance, so edits to that list show in
            // both.
            return (PAuctionHouse)this.MemberwiseClone();
        }

        public PAuctionHouse DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                tmpStream.Position = 0;
                PAuctionHouse tmp = new PAuctionHouse();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
