/*
 * Decodes the rebirth mask wear reply: a result code, then the level put on and the level taken
 * off, each one byte.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 128-5 ] 重生面具穿戴
	/// </summary>
    public class RebirthMaskPutOnMsg_128_5 : BaseProto
    {		
    	public ushort code;
    	public byte putonLvl;
    	public byte takeoffLvl;
    	
    	/// <summary>
    	/// 32773 is 128 × 256 + 5.
    	/// </summary>
    	public static new int getCode()
        {
            return 32773;
        }
		
        public void read(MemoryStream msdata)
        {
			code = proto_util.readUShort(msdata);
						putonLvl = proto_util.readUByte(msdata);
						takeoffLvl = proto_util.readUByte(msdata);
						        }
		
    }
}
