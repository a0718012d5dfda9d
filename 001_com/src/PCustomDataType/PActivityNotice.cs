/*
 * Carries a ushort order and three strings, written to a MemoryStream field by field and parsed
 * back in the same order. Lists of these records go through readLoop and writeLoop with a 16-bit
 * count prefix. DeepCopy round-trips the record through a temporary stream.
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
	public class PActivityNotice : BaseProto
	{
	 	public ushort order;
		public string tag;
		public string title;
		public string content;
		
		/// <summary>
		/// The strings start empty rather than null, so a fresh instance holds empty text until
		/// read fills it.
		/// </summary>
		public PActivityNotice()
		{
			tag = string.Empty;
			title = string.Empty;
			content = string.Empty;
		}
		
		public void read(MemoryStream msdata)
		{
			order = proto_util.readUShort(msdata);
			tag = proto_util.readString(msdata);
			title = proto_util.readString(msdata);
			content = proto_util.readString(msdata);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata , order);
			proto_util.writeString(msdata , tag);
			proto_util.writeString(msdata , title);
			proto_util.writeString(msdata , content);
		}
		
		public static void readLoop(MemoryStream msdata, List<PActivityNotice> p) 
		{   
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PActivityNotice tmp = new PActivityNotice();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PActivityNotice> p) 
		{   
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PActivityNotice tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PActivityNotice ShallowCopy()
        {
            return (PActivityNotice)this.MemberwiseClone();
        }

        public PActivityNotice DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                // Rewinding to 0 is required because write leaves the position at the end of the
                // data, where read would find nothing.
                tmpStream.Position = 0;
                PActivityNotice tmp = new PActivityNotice();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
