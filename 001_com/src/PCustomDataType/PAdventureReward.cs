/*
 * Pairs a goodsId with a num as two uints and serializes them in that order. Lists of pairs carry
 * a 16-bit count prefix through readLoop and writeLoop, and DeepCopy builds a copy by writing to
 * and reading from a temporary stream.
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
	public class PAdventureReward : BaseProto
	{
	 	public uint goodsId;
		public uint num;
		
		public void read(MemoryStream msdata)
		{
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata , goodsId);
			proto_util.writeUInt(msdata , num);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAdventureReward> p) 
		{   
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PAdventureReward tmp = new PAdventureReward();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PAdventureReward> p) 
		{   
			// p.Count is cast to short, so only counts up to 32767 fit the prefix that readLoop
			// reads back.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PAdventureReward tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PAdventureReward ShallowCopy()
        {
            // Both fields are value types, so for this class the shallow copy is already
            // independent of its source.
            return (PAdventureReward)this.MemberwiseClone();
        }

        public PAdventureReward DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                tmpStream.Position = 0;
                PAdventureReward tmp = new PAdventureReward();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
