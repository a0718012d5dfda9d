/*
 * Decodes vigour gift information; PVigourGiftInfo.readLoop reads the entries from the stream into
 * list.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//体力礼包信息
public class RoleVigourGiftInfoMsg_3_38 : BaseProto
{
    public List<PCustomDataType.PVigourGiftInfo> list = new List<PCustomDataType.PVigourGiftInfo>();

    public static int getCode()
    {
		
        // 806 is 3 × 256 + 38.
        return 806;
    }
    public void read(MemoryStream msdata)
    {
        PVigourGiftInfo.readLoop(msdata, list);
    }
}
//tolua_end

}
