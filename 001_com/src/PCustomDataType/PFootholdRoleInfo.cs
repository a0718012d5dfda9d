/*
 * Carries one role record of id, name, job, level and fight value, and converts it to and from a
 * MemoryStream through the Proto.proto_util helpers. read and write handle the fields in the same
 * fixed order, and readLoop and writeLoop put a short count in front of a run of records. DeepCopy
 * depends on that match between read and write, since it writes into a temporary stream and reads
 * the result back.
 */
using System ;
using System.IO ;
using System.Collections.Generic ;

namespace PCustomDataType
{

	[System.Serializable]
	public class PFootholdRoleInfo  
	{

		#region Protocol Members

		public  ulong
		   id ;

		public  string  
		   name ;

		public  byte
		   job ;

		public  byte
		   lvl ;

		public  uint
		   fight ;

		#endregion Protocol Members

		#region Constuctors

		public PFootholdRoleInfo () 
		{
			// Gives a new instance a non-null name before any read fills it.
			name = string.Empty;

		} // end  ctor


		#endregion  Constructors

		#region Instance Methods

		public void read(System.IO.MemoryStream msdata) 
		{
			id = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			job = Proto.proto_util.readUByte(msdata);
			lvl = Proto.proto_util.readUByte(msdata);
			fight = Proto.proto_util.readUInt(msdata);
		} // end read ()

		public void write(System.IO.MemoryStream msdata) 
		{
			Proto.proto_util.writeULong(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeUByte(msdata, lvl);
			Proto.proto_util.writeUInt(msdata, fight);
		} // end write ()



		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PFootholdRoleInfo> p) 
		{
			// A count of zero or less leaves p unchanged; entries are added after whatever p
			// already holds, so the list is not cleared first.
			int counter = Proto.proto_util.readShort(msdata);
			for (int i=0; i<counter; ++i) 
			{
				PFootholdRoleInfo tmp = new PFootholdRoleInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}

		} // end

		public static  void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PFootholdRoleInfo> p) 
		{
			// The length is stored as a short, so the list must stay within that range for
			// readLoop to get the same count back; a null p throws here before anything is
			// written.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFootholdRoleInfo it in p)
			{
				it.write(msdata);
			}

		} // end

		public  PFootholdRoleInfo ShallowCopy()
		{
			return (PFootholdRoleInfo)this.MemberwiseClone();
		}

		public  PFootholdRoleInfo DeepCopy()
		{
			MemoryStream tmpStream = new MemoryStream();
			this.write(tmpStream);
			// Rewinds to the start; without this the read would begin at the end of what was just
			// written and find no data.
			tmpStream.Position = 0;
			PFootholdRoleInfo result = new PFootholdRoleInfo();
			result.read(tmpStream);
			return result;
		}
		#endregion Instance Methods

	} // end of PFootholdRoleInfo

} // end of namespace PCustomDataType
