/*
 * Decodes a skill update as one key-value list filled by PKeyValue.readLoop. skillList is created
 * in the constructor because read passes it in rather than assigning a new one.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 技能更新 输出
    /// </summary>
    public class WingSkillUpdateMsg_51_6 : BaseProto
    {
        public List<PCustomDataType.PKeyValue> skillList;

        public WingSkillUpdateMsg_51_6()
        {
            this.skillList = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 13062;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PKeyValue.readLoop(msdata, this.skillList);
        }
    }
}
