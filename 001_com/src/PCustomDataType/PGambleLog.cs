/*
 * Pairs a name with a list of PGoodsSimple entries and streams both to and from a MemoryStream,
 * name first and goods second. PGamble.read and write call readLoop and writeLoop here to handle a
 * counted run of these logs inside a PGamble.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PGambleLog : Proto.BaseProto 
	{

		#region Protocol Members

		public  string  
		   name ;

		public  System.Collections.Generic.List<PGoodsSimple> 
		   list ;

		#endregion Protocol Members

		#region Constuctors

		public PGambleLog () 
		{
			name = string.Empty;
			// Starts empty so PGoodsSimple.readLoop has a list to add into.
			list = new System.Collections.Generic.List<PGoodsSimple>();

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			name = Proto.proto_util.readString(msdata);
			PGoodsSimple.readLoop (msdata, list);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeString(msdata, name);
			PGoodsSimple.writeLoop (msdata, list);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGambleLog> p) 
		{
			// For example, a stored count of 2 builds two logs, each reading its own name and then
			// its own goods run before the next one starts.
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PGambleLog tmp = new PGambleLog();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PGambleLog> p) 
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGambleLog it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PGambleLog ShallowCopy()
		{
			// The copy shares the list field with the original.
			return (PGambleLog)this.MemberwiseClone();
		}

		public  PGambleLog DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			tmpStream.Position = 0;
			PGambleLog result = new PGambleLog();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PGambleLog

} // end of namespace PCustomDataType
