/*
 * Converts a log entry to and from bytes in a MemoryStream through Proto.proto_util. The entry is
 * a byte type, a uint time, a ulong role id and a string name, written in that fixed order.
 * readLoop and writeLoop frame a list of entries with a short count, and DeepCopy rebuilds an
 * entry by writing it and reading it back.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneLog : Proto.BaseProto
    {
        public byte type;/// < 留言类型
        public uint time;/// < 留言时间
        public ulong roleId;/// < 留言角色Id
        public string name;/// < 留言角色名

        public PZoneLog()
        {
            name = string.Empty;
        }

        //read
        public void read(System.IO.MemoryStream msdata)
        {
            this.type = Proto.proto_util.readUByte(msdata);
            this.time = Proto.proto_util.readUInt(msdata);
            this.roleId = Proto.proto_util.readULong(msdata);
            // The name is read last, matching write. Moving it would make every later read in the
            // stream start at the wrong place.
            this.name = Proto.proto_util.readString(msdata);
        }

        //write data to memooryStream
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUInt(msdata, this.time);
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeString(msdata, this.name);
        }


        //read loop
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneLog> p)
        {
            // The decoded entries are appended to p without clearing it. To get only the decoded
            // entries, pass an empty list.
            int _nLen = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < _nLen; ++i)
            {
                PZoneLog keyVal = new PZoneLog();
                keyVal.read(msdata);
                p.Add(keyVal);
            }
        }

        //write loop
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneLog> p)
        {
            // The count is cast to short, so the list must hold at most 32767 entries for readLoop
            // to read the same count.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZoneLog keyVal in p)
            {
                keyVal.write(msdata);
            }
        }

//shallowCopy
public PZoneLog ShallowCopy()
{
    // Every field is a value type or an immutable string, so the copy shares nothing that can be
    // changed through the other object.
    return (PZoneLog)this.MemberwiseClone();
}
//deepCopy
public PZoneLog DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// Rewinds the stream to the first written byte so retObj.read decodes from the start.
	tStream.Position = 0;
	PZoneLog retObj = new PZoneLog();
	retObj.read(tStream);
	return retObj;
}
}

}
