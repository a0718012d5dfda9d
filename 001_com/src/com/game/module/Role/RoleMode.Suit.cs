using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace Com.Game.Module.Role
{
    public partial class RoleMode
    {
        /// <summary>
        /// The best suit of the worn set: [0] the highest prefix (suit level) whose count of worn
        /// pieces at that level or above reaches the first threshold of its SysSuitVo row, [1]
        /// that count; {0, 0} when none does.
        /// </summary>
        public int[] GetSuitInfo()
        {
            List<PGoods> worn = GetCurEquipSetList();
            for (int level = 255; level > 0; level--)
            {
                int count = worn.FindAll(delegate(PGoods g) { return g.prefix >= level; }).Count;
                if (count == 0) continue;
                SysSuitVo suit = BaseDataMgr.instance.GetDataById<SysSuitVo>((uint)level);
                if (suit != null && suit.suit_att.Length > 0 && count >= suit.suit_att[0][0])
                {
                    return new int[] { level, count };
                }
            }
            return new int[] { 0, 0 };
        }
    }
}
