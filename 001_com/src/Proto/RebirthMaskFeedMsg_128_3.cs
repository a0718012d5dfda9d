/*
 * Decodes the rebirth mask upgrade reply, which is a lone ushort result code.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 128-3 ] 重生面具升级返回
	/// </summary>
    public class RebirthMaskFeedMsg_128_3 : BaseProto
    {		
    	public ushort code;
    	
    	/// <summary>
    	/// 32771 is 128 × 256 + 3.
    	/// </summary>
    	public static new int getCode()
        {
            return 32771;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						        }
		
    }
}
