/*
 * Decodes the potential point purchase reply: a ushort result code and a uint point value.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-24 ] 培养潜力点
	/// </summary>
    public class SkillBuyRefinePointMsg_13_24 : BaseProto
    {		
    	public ushort code;
    	public uint point;
    	
    	public SkillBuyRefinePointMsg_13_24()
    	{
        				}
    	
    	/// <summary>
    	/// 3352 is 13 × 256 + 24.
    	/// </summary>
    	public static new int getCode()
        {
            return 3352;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						point = proto_util.readUInt(msdata);
						        }
		
    }
}
