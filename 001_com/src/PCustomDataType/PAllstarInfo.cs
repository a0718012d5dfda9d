/*
 * Stores a groupid and a byte list and serializes them in that order; the list goes through
 * proto_util's byte loop helpers. Record lists use readLoop and writeLoop with a 16-bit count
 * prefix, and DeepCopy round-trips through a temporary stream.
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
	public class PAllstarInfo : BaseProto
	{
	 	public uint groupid;
		public List<byte> info;
		
		/// <summary>
		/// info is created here so that read can fill the list in place.
		/// </summary>
		public PAllstarInfo()
		{
			info = new List<byte>();
		}
		
		public void read(MemoryStream msdata)
		{
			groupid = proto_util.readUInt(msdata);
			proto_util.readLoopUByte(msdata, info);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata , groupid);
			proto_util.writeLoopUByte(msdata, info);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAllstarInfo> p) 
		{   
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PAllstarInfo tmp = new PAllstarInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PAllstarInfo> p) 
		{   
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PAllstarInfo tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PAllstarInfo ShallowCopy()
        {
            // The clone shares the info list with this instance. Use DeepCopy when the bytes must
            // change independently.
            return (PAllstarInfo)this.MemberwiseClone();
        }

        public PAllstarInfo DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                tmpStream.Position = 0;
                PAllstarInfo tmp = new PAllstarInfo();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
