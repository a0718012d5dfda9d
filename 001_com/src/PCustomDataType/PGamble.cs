/*
 * Holds one entry with id, type, money type, price, expire, two uint reward lists and a list of
 * PGambleLog records, and serializes it to and from a MemoryStream. write puts out the scalar
 * fields first, then the two uint lists through the proto_util loop helpers, then the logs through
 * PGambleLog.writeLoop, and read takes them back in exactly that order. readLoop and writeLoop put
 * a short count in front of several entries, and DeepCopy makes its copy by writing to a temporary
 * stream and reading it back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGamble : Proto.BaseProto 
	{

		#region Protocol Members

		public  uint
		   id ;

		public  byte
		   type ;

		public  byte
		   moneyType ;

		public  uint
		   price ;

		public  uint
		   expire ;

		public  System.Collections.Generic.List<uint> 
		   treasureReward ;

		public  System.Collections.Generic.List<uint> 
		   lastReward ;

		public  System.Collections.Generic.List<PGambleLog> 
		   log ;

		#endregion Protocol Members

		#region Constuctors

		public PGamble () 
		{
			// The lists are created here because read adds to them rather than replacing them, so
			// a second read on the same instance would add to the entries already there.
			treasureReward = new System.Collections.Generic.List<uint>();
			lastReward = new System.Collections.Generic.List<uint>();
			log = new System.Collections.Generic.List<PGambleLog>();

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			id = Proto.proto_util.readUInt(msdata);
			type = Proto.proto_util.readUByte(msdata);
			moneyType = Proto.proto_util.readUByte(msdata);
			price = Proto.proto_util.readUInt(msdata);
			expire = Proto.proto_util.readUInt(msdata);
			Proto.proto_util.readLoopUInt (msdata, treasureReward); // end bl
			Proto.proto_util.readLoopUInt (msdata, lastReward); // end bl
			// Reads a counted run of log records, each with its own nested goods list, and this is
			// the last part of the entry in the stream.
			PGambleLog.readLoop (msdata, log);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, moneyType);
			Proto.proto_util.writeUInt(msdata, price);
			Proto.proto_util.writeUInt(msdata, expire);
			Proto.proto_util.writeLoopUInt(msdata, treasureReward); // end bl
			Proto.proto_util.writeLoopUInt(msdata, lastReward); // end bl
			PGambleLog.writeLoop (msdata, log);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGamble> p) 
		{
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGamble tmp = new PGamble();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGamble> p) 
		{
			// The count is cast to short, so p must fit in that range for a reader to see the
			// right number of entries.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGamble it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGamble ShallowCopy()
		{
			// The clone shares the same three List instances with the original, so an edit to a
			// list on either side shows on both; DeepCopy gives separate lists.
			return (PGamble)this.MemberwiseClone();
		}

		public  PGamble DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PGamble result = new PGamble();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGamble

} // end of namespace PCustomDataType
