/*
 * Decodes one page of the holy-war ranking: the page number, the page total and a counted list of
 * PHolyWarRank rows.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 129-3 ] 圣战排行信息
	/// </summary>
    public class HolyWarRankMsg_129_3 : BaseProto
    {		
    	public byte page;
    	public byte pageSum;
    	public List<PCustomDataType.PHolyWarRank> list;
    
    	/// <summary>
    	/// list must exist before read passes it to readLoop.
    	/// </summary>
    	public HolyWarRankMsg_129_3()
    	{
        			list = new List<PCustomDataType.PHolyWarRank>();
    				}
    	
    	/// <summary>
    	/// 33027 is 129 × 256 + 3.
    	/// </summary>
    	public static new int getCode()
        {
            return 33027;
        }
		
        public void read(MemoryStream msdata)
        {
			page = proto_util.readUByte(msdata);
						pageSum = proto_util.readUByte(msdata);
						PCustomDataType.PHolyWarRank.readLoop(msdata, list);
						        }
		
    }
}
