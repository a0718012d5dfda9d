/*
 * Decodes the offline hook reward: hook time, remaining time, level and experience, then the goods
 * list, read in that order. It declares no base class.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleOffHookRewardMsg_3_57
{
    public uint hookTime;
    public uint remainTime;
    public ushort lvl;
    public uint exp;
    public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();

    public static int getCode()
    {
		
        // The same value as RoleOffHookInfoMsg_3_57 returns, 3 × 256 + 57.
        return 825;
    }
    public void read(MemoryStream msdata)
    {
		
        hookTime = proto_util.readUInt(msdata);
		
        remainTime = proto_util.readUInt(msdata);
		
        lvl = proto_util.readUShort(msdata);
		
        exp = proto_util.readUInt(msdata);
        PKeyValue.readLoop(msdata, goods);
    }
}
//tolua_end

}
