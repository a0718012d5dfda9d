/*
 * Decodes the potion purchase reply: a ushort result code and the uint restNum that follows it.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-27 ] 购买药品
	/// </summary>
    public class SkillBuyMpBottleMsg_13_27 : BaseProto
    {		
    	public ushort code;
    	public uint restNum;
    	
    	public SkillBuyMpBottleMsg_13_27()
    	{
        				}
    	
    	/// <summary>
    	/// 3355 is 13 × 256 + 27.
    	/// </summary>
    	public static new int getCode()
        {
            return 3355;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						restNum = proto_util.readUInt(msdata);
						        }
		
    }
}
