/*
 * Two uint values, id and hpRate, are written to and read from a MemoryStream in that order.
 * readLoop and writeLoop handle lists behind a 16-bit count, and DeepCopy round-trips through a
 * temporary stream.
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
	public class PAdventurePet : BaseProto
	{
	 	/// <summary>
	 	/// There is no constructor, so both fields start at 0 until read fills them.
	 	/// </summary>
	 	public uint id;
		public uint hpRate;
		
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			hpRate = proto_util.readUInt(msdata);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata , id);
			proto_util.writeUInt(msdata , hpRate);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAdventurePet> p) 
		{   
			// Records are appended, so p keeps any entries it held before the call.
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PAdventurePet tmp = new PAdventurePet();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PAdventurePet> p) 
		{   
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PAdventurePet tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PAdventurePet ShallowCopy()
        {
            return (PAdventurePet)this.MemberwiseClone();
        }

        public PAdventurePet DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                tmpStream.Position = 0;
                PAdventurePet tmp = new PAdventurePet();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
