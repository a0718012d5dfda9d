/*
 * Converts a zone message to and from bytes in a MemoryStream through Proto.proto_util. The
 * message holds an id, a role id, the name, job, sex and birthday of the role, a time, and three
 * strings: icon, message text and reply name. read and write walk the fields in one fixed order,
 * since nothing in the bytes marks where a field begins. readLoop and writeLoop frame a list of
 * messages with a short count, and DeepCopy round-trips a message through a new stream.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneMessage : Proto.BaseProto
    {
        public uint id; /// < 唯一 id
        public ulong roleId;
        public string name; /// < 留言角色名字
        public byte job; /// < 留言角色职业
        public byte sex; /// < 留言角色性别
        public uint birthday; /// < 生日
        public uint time; /// < 留言时间

        public string customIcon; /// < 自定义头像
        public string message; //留言内容
        public string replyName; //回复留言角色名字

        /// <summary>
        /// All four strings start empty rather than null, so a message built here and never read
        /// still has every string field set.
        /// </summary>
        public PZoneMessage()
        {
            name = string.Empty;
            customIcon = string.Empty;
            message = string.Empty;
            replyName = string.Empty;
        }

        //read
        public void read(System.IO.MemoryStream msdata)
        {
            // This order must mirror write exactly. For example, swapping the reads of job and sex
            // would still decode without error, because both are bytes, but each would hold the
            // other's value.
            this.id = Proto.proto_util.readUInt(msdata);
            this.roleId = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
            this.sex = Proto.proto_util.readUByte(msdata);
            this.birthday = Proto.proto_util.readUInt(msdata);
            // birthday and time are both uint and lie next to each other, so confusing their order
            // would also go unnoticed while decoding.
            this.time = Proto.proto_util.readUInt(msdata);
            this.customIcon = Proto.proto_util.readString(msdata);
            this.message = Proto.proto_util.readString(msdata);
            // replyName is the last field. Once it is read, the stream stands at the start of
            // whatever follows this message.
            this.replyName = Proto.proto_util.readString(msdata);
        }

        //write data to memooryStream
        public void write(System.IO.MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.id);
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUByte(msdata, this.job);
            Proto.proto_util.writeUByte(msdata, this.sex);
            Proto.proto_util.writeUInt(msdata, this.birthday);
            Proto.proto_util.writeUInt(msdata, this.time);
            Proto.proto_util.writeString(msdata, this.customIcon);
            Proto.proto_util.writeString(msdata, this.message);
            Proto.proto_util.writeString(msdata, this.replyName);
        }


        //read loop
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMessage> p)
        {
            // A zero or negative count leaves p unchanged. Otherwise that many new messages are
            // appended after the existing items.
            int _nLen = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < _nLen; ++i)
            {
                PZoneMessage keyVal = new PZoneMessage();
                keyVal.read(msdata);
                p.Add(keyVal);
            }
        }

        //write loop
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMessage> p)
        {
            // p.Count is narrowed to short here, so lists longer than 32767 do not keep their
            // length on the way back through readLoop.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZoneMessage keyVal in p)
            {
                keyVal.write(msdata);
            }
        }

//shallowCopy
public PZoneMessage ShallowCopy()
{
    // The fields are value types and immutable strings, so this copy is as independent as DeepCopy
    // without using a stream.
    return (PZoneMessage)this.MemberwiseClone();
}
//deepCopy
public PZoneMessage DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// Rewinds the stream so the read starts at the first written byte rather than at the end.
	tStream.Position = 0;
	PZoneMessage retObj = new PZoneMessage();
	retObj.read(tStream);
	return retObj;
}
}

}
