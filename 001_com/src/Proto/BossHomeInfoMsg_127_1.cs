/*
 * Decodes the boss-home layer message: a layer byte followed by a counted list of PBossHome
 * entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 127-1 ] 不破不开层信息
	/// </summary>
    public class BossHomeInfoMsg_127_1 : BaseProto
    {		
    	public byte layer;
    	public List<PCustomDataType.PBossHome> bossInfo;
    
    	/// <summary>
    	/// bossInfo is created here because read passes it to readLoop to be filled.
    	/// </summary>
    	public BossHomeInfoMsg_127_1()
    	{
        			bossInfo = new List<PCustomDataType.PBossHome>();
    				}
    	
    	/// <summary>
    	/// 32513 is 127 × 256 + 1, which matches the [127-1] tag.
    	/// </summary>
    	public static new int getCode()
        {
            return 32513;
        }
		
        public void read(MemoryStream msdata)
        {
			layer = proto_util.readUByte(msdata);
						PCustomDataType.PBossHome.readLoop(msdata, bossInfo);
						        }
		
    }
}
