/*
 * Decodes a pushed rebirth mask upgrade as a counted list of PRebirthMask entries, laid out the
 * same way as the 128-1 info message.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 128-4 ] 重生面具升级推送
	/// </summary>
    public class RebirthMaskUpdateMsg_128_4 : BaseProto
    {		
    	public List<PCustomDataType.PRebirthMask> list;
    
    	public RebirthMaskUpdateMsg_128_4()
    	{
        			list = new List<PCustomDataType.PRebirthMask>();
    				}
    	
    	/// <summary>
    	/// 32772 is 128 × 256 + 4, which matches [128-4].
    	/// </summary>
    	public static new int getCode()
        {
            return 32772;
        }
		
        public void read(MemoryStream msdata)
        {
			PCustomDataType.PRebirthMask.readLoop(msdata, list);
						        }
		
    }
}
