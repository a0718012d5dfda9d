/*
 * Carries one recharge tier with a ushort id, a uint need and a byte state, and writes or reads
 * them in that order on a MemoryStream. readLoop and writeLoop handle a list of tiers with a short
 * count in front, and DeepCopy copies a tier by writing it to a temporary stream and reading it
 * back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGiftRecharge : Proto.BaseProto 
	{

		#region Protocol Members

		public  ushort
		   id ;

		/// <summary>
		/// 需要钻石数
		/// </summary>
		public  uint
		   need ;

		/// <summary>
		/// 0-进度 1-领取 2-已领取
		/// </summary>
		public  byte
		   state ;

		#endregion Protocol Members

		#region Constuctors

		public PGiftRecharge () 
		{

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			// id is read as an unsigned short to match writeUShort in write; the widths on both
			// sides must agree, or need and state are read from the wrong bytes.
			id = Proto.proto_util.readUShort(msdata);
			need = Proto.proto_util.readUInt(msdata);
			state = Proto.proto_util.readUByte(msdata);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeUShort(msdata, id);
			Proto.proto_util.writeUInt(msdata, need);
			Proto.proto_util.writeUByte(msdata, state);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGiftRecharge> p) 
		{
			// For example, a count of 3 reads three tiers, each laid out the same way, and adds
			// them to p in order.
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGiftRecharge tmp = new PGiftRecharge();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGiftRecharge> p) 
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftRecharge it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGiftRecharge ShallowCopy()
		{
			// Only value-type fields, so the clone is already separate from the original.
			return (PGiftRecharge)this.MemberwiseClone();
		}

		public  PGiftRecharge DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PGiftRecharge result = new PGiftRecharge();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGiftRecharge

} // end of namespace PCustomDataType
