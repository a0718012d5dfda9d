/*
 * Converts a follow entry to and from bytes in a MemoryStream through Proto.proto_util. The entry
 * holds a role id, name, job, server id, icon string and an isFollowMe byte, always written and
 * read in that order. readLoop and writeLoop frame a list of entries with a short count.
 * ShallowCopy and DeepCopy produce independent copies, since every field is a value type or a
 * string.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneMomentFollow : Proto.BaseProto
    {
	    public ulong roleId; //角色Id
	    public string name; /// < 角色名
	    public byte job;/// < 角色职业
	    public ushort servId;

	    public string customIcon; //自定义头像
	    /// <summary>
	    /// isFollowMe is a whole byte, not a bool, so any value from 0 to 255 comes back from a
	    /// round trip unchanged.
	    /// </summary>
	    public byte isFollowMe; //是否关注我

		public PZoneMomentFollow()
		{
		    // Both strings start empty rather than null, so a fresh entry has every string field
		    // set before any read.
		    name = string.Empty;
		    customIcon = string.Empty;
		}

		//read
		public void read(System.IO.MemoryStream msdata)
		{
		    this.roleId = Proto.proto_util.readULong(msdata);
		    this.name = Proto.proto_util.readString(msdata);
		    this.job = Proto.proto_util.readUByte(msdata);
		    // servId is two bytes wide as a ushort and sits between job and customIcon, matching
		    // write.
		    this.servId = Proto.proto_util.readUShort(msdata);
		    this.customIcon = Proto.proto_util.readString(msdata);
		    // isFollowMe is the last byte of the entry. The next entry in a list starts right
		    // after it.
		    this.isFollowMe = Proto.proto_util.readUByte(msdata);
		}

		//write data to memooryStream
		public void write(System.IO.MemoryStream msdata)
		{
			Proto.proto_util.writeULong(msdata, this.roleId);
			Proto.proto_util.writeString(msdata, this.name);
			Proto.proto_util.writeUByte(msdata, this.job);
			Proto.proto_util.writeUShort(msdata, this.servId);
			Proto.proto_util.writeString(msdata, this.customIcon);
			Proto.proto_util.writeUByte(msdata, this.isFollowMe);
		}


		//read loop
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentFollow> p)
		{
		    // Decoded entries are appended to p, and a count of zero or less leaves p unchanged.
		    int _nLen = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < _nLen; ++i)
			{
			    PZoneMomentFollow keyVal = new PZoneMomentFollow();
			    keyVal.read(msdata);
			    p.Add(keyVal);
		    }
		}

		//write loop
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentFollow> p)
		{
			// Narrowing p.Count to short limits the list to 32767 entries if readLoop is to see
			// the same count.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentFollow keyVal in p)
			{
			    keyVal.write(msdata);
			}
		}

//shallowCopy
public PZoneMomentFollow ShallowCopy()
{
    // No field holds a mutable object, so the shallow copy and the original cannot affect each
    // other.
    return (PZoneMomentFollow)this.MemberwiseClone();
}
//deepCopy
public PZoneMomentFollow DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// Rewinds the stream so the read starts from the first byte written above.
	tStream.Position = 0;
	PZoneMomentFollow retObj = new PZoneMomentFollow();
	retObj.read(tStream);
	return retObj;
}
}

}
