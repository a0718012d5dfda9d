/*
 * Holds one ranking row with position, id, name, camp, score and gem level, and reads or writes it
 * field by field in that order on a MemoryStream. The static loop methods handle a list of rows
 * with a short count in front, and DeepCopy gets a separate copy by writing to a temporary stream
 * and reading it back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGemRank : Proto.BaseProto 
	{

		#region Protocol Members

		public  ushort
		   pos ;

		public  ulong
		   id ;

		public  string  
		   name ;

		public  byte
		   camp ;

		public  uint
		   score ;

		public  byte
		   gemLvl ;

		#endregion Protocol Members

		#region Constuctors

		public PGemRank () 
		{
			name = string.Empty;

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			// pos comes first in the stream; read and write must keep this same order, or every
			// later field is read at the wrong place.
			pos = Proto.proto_util.readUShort(msdata);
			id = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			camp = Proto.proto_util.readUByte(msdata);
			score = Proto.proto_util.readUInt(msdata);
			gemLvl = Proto.proto_util.readUByte(msdata);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeUShort(msdata, pos);
			Proto.proto_util.writeULong(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, camp);
			Proto.proto_util.writeUInt(msdata, score);
			Proto.proto_util.writeUByte(msdata, gemLvl);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGemRank> p) 
		{
			// Rows are added in stream order, so the list keeps whatever order the writer used.
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGemRank tmp = new PGemRank();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGemRank> p) 
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGemRank it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGemRank ShallowCopy()
		{
			// All fields are value types or a string, and strings cannot be changed in place, so
			// this clone shares nothing changeable with the original.
			return (PGemRank)this.MemberwiseClone();
		}

		public  PGemRank DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PGemRank result = new PGemRank();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGemRank

} // end of namespace PCustomDataType
