/*
 * Decodes a change to another unit's MP: the ulong rid, an op byte and a ushort mp amount.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-19 ] 改变对方的mp
	/// </summary>
    public class SkillChangeOtherMpMsg_13_19 : BaseProto
    {		
    	public ulong rid;
    	public byte op;
    	public ushort mp;
    	
    	public SkillChangeOtherMpMsg_13_19()
    	{
        				}
    	
    	/// <summary>
    	/// 3347 is 13 × 256 + 19, which matches [13-19].
    	/// </summary>
    	public static new int getCode()
        {
            return 3347;
        }
		
        public void read(MemoryStream msdata)
        {
			rid = proto_util.readULong(msdata);
						op = proto_util.readUByte(msdata);
						mp = proto_util.readUShort(msdata);
						        }
		
    }
}
