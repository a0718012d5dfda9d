/*
 * Converts a forward entry of a moment to and from bytes in a MemoryStream through
 * Proto.proto_util. The entry holds an id, role id, name, server id and content string, in that
 * fixed order. PZoneMoment stores these in its forwards list through readLoop and writeLoop.
 * DeepCopy round-trips one entry through a new stream.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneMomentForward : Proto.BaseProto
    {
	    public uint id; /// < 唯一 id
	    public ulong roleId; //角色Id
	    public string name; /// < 玩家名字
	    public ushort servId;
		public string content; //动态文本

		public PZoneMomentForward()
		{
		    name = string.Empty;
		    // Both strings start empty rather than null, so a fresh entry has every string field
		    // set.
		    content = string.Empty;
		}

		//read
		public void read(System.IO.MemoryStream msdata)
		{
		    this.id = Proto.proto_util.readUInt(msdata);
		    this.roleId = Proto.proto_util.readULong(msdata);
		    this.name = Proto.proto_util.readString(msdata);
		    // servId comes between name and content here and in write. Moving it would shift where
		    // content is read from.
		    this.servId = Proto.proto_util.readUShort(msdata);
		    this.content = Proto.proto_util.readString(msdata);
		}

		//write data to memooryStream
		public void write(System.IO.MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, this.id);
			Proto.proto_util.writeULong(msdata, this.roleId);
			Proto.proto_util.writeString(msdata, this.name);
			Proto.proto_util.writeUShort(msdata, this.servId);
			Proto.proto_util.writeString(msdata, this.content);
		}


		//read loop
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentForward> p)
		{
		    // The entries are appended to p. A count that is zero or negative adds none.
		    int _nLen = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < _nLen; ++i)
			{
			    PZoneMomentForward keyVal = new PZoneMomentForward();
			    keyVal.read(msdata);
			    p.Add(keyVal);
		    }
		}

		//write loop
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentForward> p)
		{
			// The count is a short, so at most 32767 forwards keep the same length when read back.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentForward keyVal in p)
			{
			    keyVal.write(msdata);
			}
		}

//shallowCopy
public PZoneMomentForward ShallowCopy()
{
    // All fields are value types or immutable strings, so the copy shares nothing that can be
    // changed.
    return (PZoneMomentForward)this.MemberwiseClone();
}
//deepCopy
public PZoneMomentForward DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// Rewinds the stream to its start so read decodes the bytes just written.
	tStream.Position = 0;
	PZoneMomentForward retObj = new PZoneMomentForward();
	retObj.read(tStream);
	return retObj;
}

}

}
