/*
 * Decodes a list of PBuff entries; read hands the whole body to PBuff.readLoop, which fills list.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleListMsg_3_2 : BaseProto
{

    public List<PCustomDataType.PBuff> list = new List<PCustomDataType.PBuff>();

    public static int getCode()
    {
		
        // 770 is 3 × 256 + 2.
        return 770;
    }
    public void read(MemoryStream msdata)
    {
        PBuff.readLoop(msdata, list);
    }
}
//tolua_end

}
