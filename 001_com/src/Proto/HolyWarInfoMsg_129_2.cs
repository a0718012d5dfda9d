/*
 * Decodes the holy-war info message as four single bytes, read in the order the fields are
 * declared.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 129-2 ] 圣战信息
	/// </summary>
    public class HolyWarInfoMsg_129_2 : BaseProto
    {		
    	public byte drawCount;
    	public byte layer;
    	public byte pos;
    	public byte drawNum;
    	
    	/// <summary>
    	/// 33026 is 129 × 256 + 2, which matches [129-2].
    	/// </summary>
    	public static new int getCode()
        {
            return 33026;
        }
		
        public void read(MemoryStream msdata)
        {
			drawCount = proto_util.readUByte(msdata);
						layer = proto_util.readUByte(msdata);
						pos = proto_util.readUByte(msdata);
						drawNum = proto_util.readUByte(msdata);
						        }
		
    }
}
