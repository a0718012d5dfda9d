/*
 * Decodes the rebirth mask activation reply, which is a lone ushort result code.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 128-2 ] 重生面具激活返回
	/// </summary>
    public class RebirthMaskActiveMsg_128_2 : BaseProto
    {		
    	public ushort code;
    	
    	/// <summary>
    	/// 32770 is 128 × 256 + 2.
    	/// </summary>
    	public static new int getCode()
        {
            return 32770;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						        }
		
    }
}
