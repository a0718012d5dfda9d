/*
 * Describes one gift item with type, id, num, trumpId, star, bind and elemType, all fixed-size
 * integer fields, and serializes them in the order they are declared to and from a MemoryStream.
 * Lists of gifts go through readLoop and writeLoop with a short count in front, and DeepCopy
 * copies one gift by writing it to a temporary stream and reading it back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGift : Proto.BaseProto 
	{

		#region Protocol Members

		public  byte
		   type ;

		public  uint
		   id ;

		public  uint
		   num ;

		public  uint
		   trumpId ;

		public  byte
		   star ;

		public  byte
		   bind ;

		public  byte
		   elemType ;

		#endregion Protocol Members

		#region Constuctors

		/// <summary>
		/// No setup is needed since every field is a value type and starts at zero.
		/// </summary>
		public PGift () 
		{

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			// Each byte and uint read must match the writeUByte or writeUInt call at the same
			// place in write; a width that differs makes every later field come out wrong.
			type = Proto.proto_util.readUByte(msdata);
			id = Proto.proto_util.readUInt(msdata);
			num = Proto.proto_util.readUInt(msdata);
			trumpId = Proto.proto_util.readUInt(msdata);
			star = Proto.proto_util.readUByte(msdata);
			bind = Proto.proto_util.readUByte(msdata);
			elemType = Proto.proto_util.readUByte(msdata);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUInt(msdata, num);
			Proto.proto_util.writeUInt(msdata, trumpId);
			Proto.proto_util.writeUByte(msdata, star);
			Proto.proto_util.writeUByte(msdata, bind);
			Proto.proto_util.writeUByte(msdata, elemType);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGift> p) 
		{
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGift tmp = new PGift();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGift> p) 
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGift it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGift ShallowCopy()
		{
			// With only value-type fields, this clone is as separate as DeepCopy and needs no
			// stream round trip.
			return (PGift)this.MemberwiseClone();
		}

		public  PGift DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PGift result = new PGift();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGift

} // end of namespace PCustomDataType
