/*
 * Converts a comment on a moment to and from bytes in a MemoryStream through Proto.proto_util. A
 * comment is an id, a content string and a time, followed by a counted list of PZoneMomentRole
 * entries. PZoneMoment and PZoneMomentCommentTips use it as a list element through readLoop and
 * writeLoop.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneMomentComment : Proto.BaseProto
    {
	    public uint id; /// < 唯一 id
	    public string content; //评论文本
		public uint time; // 发布时间

		/// <summary>
		/// The constructor sets this list. read appends to it, so reading twice into one comment
		/// doubles the entries.
		/// </summary>
		public System.Collections.Generic.List<PZoneMomentRole> roleName; //角色名字列表

		public PZoneMomentComment()
		{
			content = string.Empty;
			roleName = new System.Collections.Generic.List<PZoneMomentRole>();
		}

		//read
		public void read(System.IO.MemoryStream msdata)
		{
		    this.id = Proto.proto_util.readUInt(msdata);
		    this.content = Proto.proto_util.readString(msdata);
		    this.time = Proto.proto_util.readUInt(msdata);
		    // The role list is the last part of a comment. The list that follows, or the next
		    // comment, begins right after it.
		    PZoneMomentRole.readLoop(msdata, roleName);
		}

		//write data to memooryStream
		public void write(System.IO.MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, this.id);
			Proto.proto_util.writeString(msdata, this.content);
			Proto.proto_util.writeUInt(msdata, this.time);
			PZoneMomentRole.writeLoop(msdata, this.roleName);
		}


		//read loop
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentComment> p)
		{
		    // The comments are appended to p, and a count that is not positive adds nothing.
		    int _nLen = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < _nLen; ++i)
			{
			    PZoneMomentComment keyVal = new PZoneMomentComment();
			    keyVal.read(msdata);
			    p.Add(keyVal);
		    }
		}

		//write loop
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentComment> p)
		{
			// The comment count is written as a short, so at most 32767 comments survive the round
			// trip with the same count.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentComment keyVal in p)
			{
			    keyVal.write(msdata);
			}
		}
//shallowCopy
public PZoneMomentComment ShallowCopy()
{
    // The shallow copy shares roleName with the original.
    return (PZoneMomentComment)this.MemberwiseClone();
}
//deepCopy
public PZoneMomentComment DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// Rewinds the stream to its start so the new comment reads back what was just written.
	tStream.Position = 0;
	PZoneMomentComment retObj = new PZoneMomentComment();
	retObj.read(tStream);
	return retObj;
}

}

}
