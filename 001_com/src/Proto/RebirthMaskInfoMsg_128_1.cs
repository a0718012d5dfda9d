/*
 * Decodes the full rebirth mask list as one counted list of PRebirthMask entries, the same layout
 * the 128-4 update push uses.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 128-1 ] 重生面具信息
	/// </summary>
    public class RebirthMaskInfoMsg_128_1 : BaseProto
    {		
    	public List<PCustomDataType.PRebirthMask> list;
    
    	public RebirthMaskInfoMsg_128_1()
    	{
        			list = new List<PCustomDataType.PRebirthMask>();
    				}
    	
    	/// <summary>
    	/// 32769 is 128 × 256 + 1.
    	/// </summary>
    	public static new int getCode()
        {
            return 32769;
        }
		
        public void read(MemoryStream msdata)
        {
			PCustomDataType.PRebirthMask.readLoop(msdata, list);
						        }
		
    }
}
