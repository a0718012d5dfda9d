/*
 * Decodes the vault operation reply, which carries only a ushort result code.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 126-2 ] 仓库操作返回
	/// </summary>
    public class GuildVaultSignMsg_126_2 : BaseProto
    {		
    	public ushort code;
    	
    	/// <summary>
    	/// 32258 is 126 × 256 + 2.
    	/// </summary>
    	public static new int getCode()
        {
            return 32258;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						        }
		
    }
}
