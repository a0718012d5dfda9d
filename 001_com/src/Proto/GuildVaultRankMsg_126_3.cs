/*
 * Decodes the vault damage ranking: the receiver's own pos and hurt, then a counted list of
 * PGuildVaultRank rows.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 126-3 ] 仓库伤害排行
	/// </summary>
    public class GuildVaultRankMsg_126_3 : BaseProto
    {		
    	public byte pos;
    	public uint hurt;
    	public List<PCustomDataType.PGuildVaultRank> list;
    
    	/// <summary>
    	/// list is created here because read hands it to readLoop to fill.
    	/// </summary>
    	public GuildVaultRankMsg_126_3()
    	{
        			list = new List<PCustomDataType.PGuildVaultRank>();
    				}
    	
    	/// <summary>
    	/// 32259 is 126 × 256 + 3, which matches [126-3].
    	/// </summary>
    	public static new int getCode()
        {
            return 32259;
        }
		
        public void read(MemoryStream msdata)
        {
			pos = proto_util.readUByte(msdata);
						hurt = proto_util.readUInt(msdata);
						PCustomDataType.PGuildVaultRank.readLoop(msdata, list);
						        }
		
    }
}
