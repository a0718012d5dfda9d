/*
 * Converts a zone moment to and from bytes in a MemoryStream through Proto.proto_util. A moment is
 * a run of scalar and string fields followed by five counted lists: pictures as strings, then
 * roles, comments, forwards and forward details. Each list is encoded by its element type's
 * readLoop or writeLoop, which handle their own counts. Comments hold role lists of their own, so
 * decoding a moment walks a small tree in one pass. DeepCopy relies on that to rebuild every
 * nested list.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneMoment : Proto.BaseProto
    {
	    public uint id; /// < 唯一 id
	    public byte type; //动态类型
	    public ulong roleId; //角色Id

	    public string name; /// < 玩家名字
	    public byte sex; //性别
	    public byte job;/// < 角色职业
	    public ushort servId;

	    public string customIcon; //自定义头像
	    public uint birthday; ///角色生日

		public string content; //动态文本
		public uint time; // 发布时间
		/// <summary>
		/// likeNum, forwardNum and commentNum are fields of their own. They are not computed from
		/// the lengths of like, forwards or comments, so they can differ from them.
		/// </summary>
		public uint likeNum; //被赞总数
		public uint forwardNum; //分享总数
		public uint commentNum; //回复总数
		public System.Collections.Generic.List<string> pictures; //图片列表
		public System.Collections.Generic.List<PZoneMomentRole> like; //被赞玩家
		public System.Collections.Generic.List<PZoneMomentComment> comments; //评论列表
		public System.Collections.Generic.List<PZoneMomentForward> forwards; //转发玩家list
		public System.Collections.Generic.List<PZoneMomentForwardInfo> forwardMoment; //转发动态详情

		/// <summary>
		/// All five lists and all three strings are created here. read appends into the lists in
		/// place and never assigns them, so they must exist first.
		/// </summary>
		public PZoneMoment()
		{
			pictures = new System.Collections.Generic.List<string>();
		    name = string.Empty;
		    customIcon = string.Empty;
		    content = string.Empty;
			like = new System.Collections.Generic.List<PZoneMomentRole>();
			comments = new System.Collections.Generic.List<PZoneMomentComment>();
			forwards = new System.Collections.Generic.List<PZoneMomentForward>();
			forwardMoment = new System.Collections.Generic.List<PZoneMomentForwardInfo>();
		}

		//read
		public void read(System.IO.MemoryStream msdata)
		{
		    this.id = Proto.proto_util.readUInt(msdata);
		    this.type = Proto.proto_util.readUByte(msdata);
		    this.roleId = Proto.proto_util.readULong(msdata);
		    this.name = Proto.proto_util.readString(msdata);
		    this.sex = Proto.proto_util.readUByte(msdata);
		    this.job = Proto.proto_util.readUByte(msdata);
		    // servId is read as a ushort between job and customIcon, matching its place in write.
		    this.servId = Proto.proto_util.readUShort(msdata);
		    this.customIcon = Proto.proto_util.readString(msdata);
		    this.birthday = Proto.proto_util.readUInt(msdata);
		    this.content = Proto.proto_util.readString(msdata);
		    this.time = Proto.proto_util.readUInt(msdata);
		    this.likeNum = Proto.proto_util.readUInt(msdata);
		    this.forwardNum = Proto.proto_util.readUInt(msdata);
		    this.commentNum = Proto.proto_util.readUInt(msdata);
		    // The five lists follow the scalars in a fixed order. If one element is decoded with
		    // the wrong layout, the reads for every later list start at the wrong bytes.
		    Proto.proto_util.readLoopString(msdata, pictures);
		    PZoneMomentRole.readLoop(msdata, this.like);
		    PZoneMomentComment.readLoop(msdata, this.comments);
		    PZoneMomentForward.readLoop(msdata, this.forwards);
		    PZoneMomentForwardInfo.readLoop(msdata, this.forwardMoment);
		}

		//write data to memooryStream
		public void write(System.IO.MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, this.id);
			Proto.proto_util.writeUByte(msdata, this.type);
			Proto.proto_util.writeULong(msdata, this.roleId);
			Proto.proto_util.writeString(msdata, this.name);
			Proto.proto_util.writeUByte(msdata, this.sex);
			Proto.proto_util.writeUByte(msdata, this.job);
			Proto.proto_util.writeUShort(msdata, this.servId);
			Proto.proto_util.writeString(msdata, this.customIcon);
			Proto.proto_util.writeUInt(msdata, this.birthday);
			Proto.proto_util.writeString(msdata, this.content);
			Proto.proto_util.writeUInt(msdata, this.time);
			Proto.proto_util.writeUInt(msdata, this.likeNum);
			Proto.proto_util.writeUInt(msdata, this.forwardNum);
			Proto.proto_util.writeUInt(msdata, this.commentNum);
			// pictures go through the string-list helper in proto_util rather than through an
			// element type's writeLoop.
			Proto.proto_util.writeLoopString(msdata, pictures);
			PZoneMomentRole.writeLoop(msdata, this.like);
			PZoneMomentComment.writeLoop(msdata, this.comments);
			PZoneMomentForward.writeLoop(msdata, this.forwards);
			PZoneMomentForwardInfo.writeLoop(msdata, this.forwardMoment);
		}


		//read loop
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMoment> p)
		{
		    // The moments are appended to p. A negative or zero count appends none.
		    int _nLen = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < _nLen; ++i)
			{
			    PZoneMoment keyVal = new PZoneMoment();
			    keyVal.read(msdata);
			    p.Add(keyVal);
		    }
		}

		//write loop
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMoment> p)
		{
			// The count is stored as a short, which limits a list to 32767 moments if readLoop is
			// to read it back intact.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMoment keyVal in p)
			{
			    keyVal.write(msdata);
			}
		}

//shallowCopy
public PZoneMoment ShallowCopy()
{
    // The copy shares all five lists with the original, so a comment added to one also appears in
    // the other.
    return (PZoneMoment)this.MemberwiseClone();
}
//deepCopy
public PZoneMoment DeepCopy()
{
    // Writing and rereading the whole moment gives new lists at every level, including the role
    // list inside each comment.
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	tStream.Position = 0;
	PZoneMoment retObj = new PZoneMoment();
	retObj.read(tStream);
	return retObj;
}
}

}
