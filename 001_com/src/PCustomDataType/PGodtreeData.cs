/*
 * Holds an id, a time value and a list of PGodtreeLvl entries, and serializes them in that order
 * to and from a MemoryStream, handing the list to the PGodtreeLvl loop helpers. Lists of these
 * records use readLoop and writeLoop with a short count in front, and DeepCopy copies a record by
 * writing it to a temporary stream and reading it back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGodtreeData : Proto.BaseProto 
	{

		#region Protocol Members

		public  ushort
		   id ;

		public  uint
		   time ;

		public  System.Collections.Generic.List<PGodtreeLvl> 
		   list ;

		#endregion Protocol Members

		#region Constuctors

		public PGodtreeData () 
		{
			// Created up front since PGodtreeLvl.readLoop adds to it.
			list = new System.Collections.Generic.List<PGodtreeLvl>();

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			id = Proto.proto_util.readUShort(msdata);
			time = Proto.proto_util.readUInt(msdata);
			PGodtreeLvl.readLoop (msdata, list);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeUShort(msdata, id);
			Proto.proto_util.writeUInt(msdata, time);
			PGodtreeLvl.writeLoop (msdata, list);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGodtreeData> p) 
		{
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGodtreeData tmp = new PGodtreeData();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGodtreeData> p) 
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGodtreeData it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGodtreeData ShallowCopy()
		{
			// The clone shares list with the original, so adding a level to one changes the other.
			return (PGodtreeData)this.MemberwiseClone();
		}

		public  PGodtreeData DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			// Rewind before reading, or read would start past the data just written.
			tmpStream.Position = 0;
			PGodtreeData result = new PGodtreeData();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGodtreeData

} // end of namespace PCustomDataType
