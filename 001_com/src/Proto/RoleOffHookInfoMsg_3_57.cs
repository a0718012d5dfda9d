/*
 * Decodes the offline hook summary: four unsigned integers, four unsigned shorts, a reminder flag,
 * and then two key-value lists. Each value is taken from the stream in the order written, so the
 * lists begin only after isRemind has been read.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleOffHookInfoMsg_3_57 : BaseProto
{
    public uint hookTime;
    public uint remainTime;
    public uint exp;
    public uint expBase;
    public ushort lvlPre;
    public ushort expPre;
    public ushort lvlNext;
    public ushort expNext;
    public bool isRemind;
    public List<PCustomDataType.PKeyValue> expAdd = new List<PCustomDataType.PKeyValue>();
    public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();

    public static int getCode()
    {
		
        // 825 is 3 × 256 + 57; RoleOffHookRewardMsg_3_57 returns the same value.
        return 825;
    }
    public void read(MemoryStream msdata)
    {
        hookTime = proto_util.readUInt(msdata);
        remainTime = proto_util.readUInt(msdata);
        exp = proto_util.readUInt(msdata);
        expBase = proto_util.readUInt(msdata);
        lvlPre = proto_util.readUShort(msdata);
        expPre = proto_util.readUShort(msdata);
        lvlNext = proto_util.readUShort(msdata);
        expNext = proto_util.readUShort(msdata);
        isRemind = proto_util.readBool(msdata);
        // expAdd is read in full before goods, so the goods entries start where the expAdd entries
        // end.
        PKeyValue.readLoop(msdata, expAdd);
        PKeyValue.readLoop(msdata, goods);
    }
}
//tolua_end

}
