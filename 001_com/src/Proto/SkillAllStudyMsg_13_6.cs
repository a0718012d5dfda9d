/*
 * Decodes the one-click skill learning reply: a result code followed by a counted list of uint
 * skill ids.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-6 ] 技能一键学习返回
	/// </summary>
    public class SkillAllStudyMsg_13_6
    {		
    	public ushort code;
    	public List<uint> skillids;
    
    	/// <summary>
    	/// skillids is created here so that read can fill it through readLoopUInt.
    	/// </summary>
    	public SkillAllStudyMsg_13_6()
    	{
        			skillids = new List<uint>();
    				}
    	
    	/// <summary>
    	/// 3334 is 13 × 256 + 6.
    	/// </summary>
    	public static new int getCode()
        {
            return 3334;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						proto_util.readLoopUInt(msdata, skillids);
						        }
		
    }
}
