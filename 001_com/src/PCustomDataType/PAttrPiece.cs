/*
 * Holds a one-byte type and a ulong val and serializes them in that order. Lists of pieces go
 * through readLoop and writeLoop with a 16-bit count prefix, and DeepCopy round-trips through a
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
	public class PAttrPiece : BaseProto
	{
	 	public byte type;
		public ulong val;
		
		public void read(MemoryStream msdata)
		{
			// The byte is read before the ulong to match write. Swapping either side would misread
			// every field that follows in the stream.
			type = proto_util.readUByte(msdata);
			val = proto_util.readULong(msdata);
		}
		
	    public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata , type);
			proto_util.writeULong(msdata , val);
		}
		
		public static void readLoop(MemoryStream msdata, List<PAttrPiece> p) 
		{   
			int loopCount = proto_util.readShort(msdata);
			for(int i=0; i<loopCount; i++)
			{
				PAttrPiece tmp = new PAttrPiece();
				tmp.read(msdata);
				p.Add(tmp);
			}
			
		}
		
		public static void writeLoop(MemoryStream msdata, List<PAttrPiece> p) 
		{   
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PAttrPiece tmp in p)
			{
			   tmp.write(msdata);
			}
		}

        public PAttrPiece ShallowCopy()
        {
            // Both fields are values, so this copy is independent without going through a stream.
            return (PAttrPiece)this.MemberwiseClone();
        }

        public PAttrPiece DeepCopy()
        {
            using (MemoryStream tmpStream = new MemoryStream())
            {
                this.write(tmpStream);
                tmpStream.Position = 0;
                PAttrPiece tmp = new PAttrPiece();
                tmp.read(tmpStream);
                return tmp;
            }
           
        }
    }

}
