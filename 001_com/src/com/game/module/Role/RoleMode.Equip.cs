using System.Collections.Generic;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.Role
{
    /// <summary>The worn pieces (equipList) by equipment set, place and id.</summary>
    public partial class RoleMode
    {
        /// <summary>The pieces worn in equipment set 'set' (0: the set in use, MeVo.EquipSet).</summary>
        public List<PGoods> GetCurEquipSetList(byte set = 0)
        {
            byte cur = set == 0 ? MeVo.instance.EquipSet : set;
            return equipList.FindAll(delegate(PGoods g) { return g.set == cur; });
        }

        /// <summary>The pieces worn in the set in use.</summary>
        public List<PGoods> getCommonEquipList()
        {
            return GetCurEquipSetList();
        }

        public PGoods getEquipByPos(uint pos, byte set)
        {
            return equipList.Find(delegate(PGoods g) { return g.pos == pos && g.set == set; });
        }

        public PGoods getEquipById(uint id)
        {
            return equipList.Find(delegate(PGoods g) { return g.id == id; });
        }
    }
}
