/*
 * Decodes the holy-war scene panel: time, score and passNum. score is a single byte placed between
 * two ushorts.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 129-6 ] 圣战界面信息
	/// </summary>
    public class HolyWarSceneInfoMsg_129_6 : BaseProto
    {		
    	public ushort time;
    	public byte score;
    	public ushort passNum;
    	
    	/// <summary>
    	/// 33030 is 129 × 256 + 6.
    	/// </summary>
    	public static new int getCode()
        {
            return 33030;
        }
		
        public void read(MemoryStream msdata)
        {
			time = proto_util.readUShort(msdata);
						score = proto_util.readUByte(msdata);
						passNum = proto_util.readUShort(msdata);
						        }
		
    }
}
