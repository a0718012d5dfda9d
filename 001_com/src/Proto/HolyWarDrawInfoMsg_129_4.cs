/*
 * Decodes the holy-war prize pool: a counted list of PKeyValue pairs, then a counted list of
 * PHolyWarDraw log entries, read in that order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 129-4 ] 圣战奖池
	/// </summary>
    public class HolyWarDrawInfoMsg_129_4 : BaseProto
    {		
    	public List<PCustomDataType.PKeyValue> list;
    	public List<PCustomDataType.PHolyWarDraw> log;
    
    	public HolyWarDrawInfoMsg_129_4()
    	{
        			list = new List<PCustomDataType.PKeyValue>();
    			log = new List<PCustomDataType.PHolyWarDraw>();
    				}
    	
    	/// <summary>
    	/// 33028 is 129 × 256 + 4.
    	/// </summary>
    	public static new int getCode()
        {
            return 33028;
        }
		
        /// <summary>
        /// PHolyWarDraw.readLoop adds to log, so if read runs twice on one instance, the earlier
        /// entries stay.
        /// </summary>
        public void read(MemoryStream msdata)
        {
			PCustomDataType.PKeyValue.readLoop(msdata, list);
						PCustomDataType.PHolyWarDraw.readLoop(msdata, log);
						        }
		
    }
}
