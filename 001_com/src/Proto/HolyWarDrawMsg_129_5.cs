/*
 * Decodes the holy-war lucky draw reply: a result code, a drawCount byte and a counted list of
 * PHolyWarDraw results.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 129-5 ] 圣战幸运抽奖
	/// </summary>
    public class HolyWarDrawMsg_129_5 : BaseProto
    {		
    	public ushort code;
    	public byte drawCount;
    	public List<PCustomDataType.PHolyWarDraw> list;
    
    	public HolyWarDrawMsg_129_5()
    	{
        			list = new List<PCustomDataType.PHolyWarDraw>();
    				}
    	
    	/// <summary>
    	/// 33029 is 129 × 256 + 5.
    	/// </summary>
    	public static new int getCode()
        {
            return 33029;
        }
		
        /// <summary>
        /// The list uses the PHolyWarDraw layout: a short count, then pos, goodsId and num for each
        /// entry.
        /// </summary>
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						drawCount = proto_util.readUByte(msdata);
						PCustomDataType.PHolyWarDraw.readLoop(msdata, list);
						        }
		
    }
}
