/*
 * Pairs one PZoneMoment with a list of PZoneMomentComment entries and converts the pair to and
 * from bytes in a MemoryStream. It has no scalar fields of its own: its bytes are a moment's
 * encoding directly followed by a counted comment list. Unlike the other types in this group, it
 * does not derive from Proto.BaseProto.
 */
using System.IO;
namespace PCustomDataType
{
    [System.Serializable]
    public class PZoneMomentCommentTips
    {
	    public PZoneMoment moment;
		public System.Collections.Generic.List<PZoneMomentComment> comments;

		public PZoneMomentCommentTips()
		{
			// read decodes into this existing moment rather than assigning a new one. A null
			// moment would make both read and write throw NullReferenceException.
			moment = new PZoneMoment();
			comments = new System.Collections.Generic.List<PZoneMomentComment>();
		}

		//read
		public void read(System.IO.MemoryStream msdata)
		{
		    this.moment.read(msdata);
		    // The comment list starts right after the moment's last list, forwardMoment.
		    PZoneMomentComment.readLoop(msdata, this.comments);
		}

		//write data to memooryStream
		public void write(System.IO.MemoryStream msdata)
		{
			this.moment.write(msdata);
			PZoneMomentComment.writeLoop(msdata, this.comments);
		}


		//read loop
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentCommentTips> p)
		{
		    // A zero or negative count appends nothing to p.
		    int _nLen = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < _nLen; ++i)
			{
			    PZoneMomentCommentTips keyVal = new PZoneMomentCommentTips();
			    keyVal.read(msdata);
			    p.Add(keyVal);
		    }
		}

		//write loop
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PZoneMomentCommentTips> p)
		{
			// The number of entries is written as a short, so p.Count must be at most 32767.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentCommentTips keyVal in p)
			{
			    keyVal.write(msdata);
			}
		}
//shallowCopy
public PZoneMomentCommentTips ShallowCopy()
{
    // The shallow copy points at the same moment and comments objects as the original.
    return (PZoneMomentCommentTips)this.MemberwiseClone();
}
//deepCopy
public PZoneMomentCommentTips DeepCopy()
{
    MemoryStream tStream = new MemoryStream();
    this.write(tStream);
	// Rewinds the stream to its start before reading back the moment and its comments.
	tStream.Position = 0;
	PZoneMomentCommentTips retObj = new PZoneMomentCommentTips();
	retObj.read(tStream);
	return retObj;
}

}

}
