/*
 * Decodes the removal of recovery potions as a counted list of bytes, which
 * proto_util.readLoopUByte fills.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-32 ] 删除恢复药剂
	/// </summary>
    public class SkillDeleteRecoverDrugMsg_13_32 : BaseProto
    {		
    	public List<byte> list;
    
    	public SkillDeleteRecoverDrugMsg_13_32()
    	{
        			list = new List<byte>();
    				}
    	
    	/// <summary>
    	/// 3360 is 13 × 256 + 32.
    	/// </summary>
    	public static new int getCode()
        {
            return 3360;
        }
		
        public void read(MemoryStream msdata)
        {
			proto_util.readLoopUByte(msdata, list);
						        }
		
    }
}
