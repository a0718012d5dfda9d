/*
 * Holds one cornucopia gift record with id, value, a list of PKeyList entries, a uint list
 * indexGet, two uint day counts and a list of PKeyValue task entries. read and write walk these in
 * the same order, with fixed fields and counted lists mixed together, so each nested list must be
 * read in full before time and back can be read. The static loop helpers put a short count in
 * front of several records, and DeepCopy copies a record by writing it to a temporary stream and
 * reading it back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGiftCornucopiaInfo : Proto.BaseProto 
	{

		#region Protocol Members

		public  uint
		   id ;

		public  uint
		   value ;

		/// <summary>
		/// 索引进度
		/// </summary>
		public  System.Collections.Generic.List<PKeyList> 
		   indexList ;

		public  System.Collections.Generic.List<uint> 
		   indexGet ;

		/// <summary>
		/// 过期天数
		/// </summary>
		public  uint
		   time ;

		/// <summary>
		/// 返利天数
		/// </summary>
		public  uint
		   back ;

		/// <summary>
		/// 任务完成度
		/// </summary>
		public  System.Collections.Generic.List<PKeyValue> 
		   task ;

		#endregion Protocol Members

		#region Constuctors

		public PGiftCornucopiaInfo () 
		{
			// All three lists exist before read because the loop helpers add into them rather than
			// replacing them.
			indexList = new System.Collections.Generic.List<PKeyList>();
			indexGet = new System.Collections.Generic.List<uint>();
			task = new System.Collections.Generic.List<PKeyValue>();

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			id = Proto.proto_util.readUInt(msdata);
			value = Proto.proto_util.readUInt(msdata);
			PKeyList.readLoop (msdata, indexList);
			Proto.proto_util.readLoopUInt (msdata, indexGet); // end bl
			// time and back come after two lists of varying length, so where they sit in the
			// stream depends on how many entries those lists held.
			time = Proto.proto_util.readUInt(msdata);
			back = Proto.proto_util.readUInt(msdata);
			PKeyValue.readLoop (msdata, task);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUInt(msdata, value);
			PKeyList.writeLoop (msdata, indexList);
			Proto.proto_util.writeLoopUInt(msdata, indexGet); // end bl
			Proto.proto_util.writeUInt(msdata, time);
			Proto.proto_util.writeUInt(msdata, back);
			PKeyValue.writeLoop (msdata, task);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGiftCornucopiaInfo> p) 
		{
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGiftCornucopiaInfo tmp = new PGiftCornucopiaInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGiftCornucopiaInfo> p) 
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftCornucopiaInfo it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGiftCornucopiaInfo ShallowCopy()
		{
			// This clone shares indexList, indexGet and task with the original, so a change to any
			// of those lists shows in both.
			return (PGiftCornucopiaInfo)this.MemberwiseClone();
		}

		public  PGiftCornucopiaInfo DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PGiftCornucopiaInfo result = new PGiftCornucopiaInfo();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGiftCornucopiaInfo

} // end of namespace PCustomDataType
