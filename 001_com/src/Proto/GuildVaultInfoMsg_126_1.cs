/*
 * Decodes the guild vault info message: the state, time and count, then two PGuildVault records
 * that are read into the boxes the constructor creates.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 126-1 ] 仓库信息
	/// </summary>
    public class GuildVaultInfoMsg_126_1 : BaseProto
    {		
    	public byte state;
    	public uint time;
    	public byte count;
    	public PCustomDataType.PGuildVault myBox;
    	public PCustomDataType.PGuildVault youBox;
    
    	/// <summary>
    	/// Both boxes must exist before read is called, because read fills them and does not create
    	/// them.
    	/// </summary>
    	public GuildVaultInfoMsg_126_1()
    	{
        			myBox = new PCustomDataType.PGuildVault();
    			youBox = new PCustomDataType.PGuildVault();
    				}
    	
    	/// <summary>
    	/// 32257 is 126 × 256 + 1, which matches [126-1].
    	/// </summary>
    	public static new int getCode()
        {
            return 32257;
        }
		
        public void read(MemoryStream msdata)
        {
			state = proto_util.readUByte(msdata);
						time = proto_util.readUInt(msdata);
						count = proto_util.readUByte(msdata);
						myBox.read(msdata);
						youBox.read(msdata);
						        }
		
    }
}
