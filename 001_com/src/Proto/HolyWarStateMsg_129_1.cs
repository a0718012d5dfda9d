/*
 * Decodes a holy-war state change, which carries a single ushort time value.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 129-1 ] 圣战状态变更
	/// </summary>
    public class HolyWarStateMsg_129_1 : BaseProto
    {		
    	public ushort time;
    	
    	/// <summary>
    	/// 33025 is 129 × 256 + 1.
    	/// </summary>
    	public static new int getCode()
        {
            return 33025;
        }
		
        public void read(MemoryStream msdata)
        {
			time = proto_util.readUShort(msdata);
						        }
		
    }
}
