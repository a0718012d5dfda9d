using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// Gems inlaid in the worn equipment places (PEquipPos.gemList): their properties, the bonus
    /// of the places' total gem level (SysGemTarget: level, bonus in ten-thousandths) and the red
    /// tip for a place with an open empty slot and a fitting gem in the bag.
    /// </summary>
    public class RuneMode : BaseMode<RuneMode>
    {
        /// <summary>Player level that opens each gem slot of a place (slot 5 is opened by VIP).</summary>
        public static int[] slotUnLockLvl = { 1, 20, 40, 60, 80 };
        /// <summary>Equipment level (right_icon) each slot needs.</summary>
        public static int[] UnLockLvl = { 0, 0, 0, 0, 0, 0 };

        public readonly int UPDATE_GEM = 1;
        public readonly int UPDATE_RED_TIPS = 2;

        public override bool ShowTips
        {
            get
            {
                foreach (PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
                {
                    if (CheckEquiptGemShowTip(pos)) return true;
                }
                return false;
            }
        }

        public void runeUpSuccse()
        {
            DataUpdate(UPDATE_GEM);
            DataUpdate(UPDATE_RED_TIPS);
        }

        public void GemChanged()
        {
            DataUpdate(UPDATE_GEM);
            DataUpdate(UPDATE_RED_TIPS);
        }

        /// <summary>Bag gems whose subtype is one of the kinds the equipment takes.</summary>
        public List<PGoods> GetGemListByPart(int[] gemTypes)
        {
            List<PGoods> list = new List<PGoods>();
            if (gemTypes == null) return list;
            foreach (PGoods goods in Singleton<GoodsMode>.Instance.GemDic.Values)
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                if (vo != null && System.Array.IndexOf(gemTypes, vo.subtype) >= 0) list.Add(goods);
            }
            return list;
        }

        /// <summary>An open slot of the place is empty and the bag holds a gem the worn piece takes.</summary>
        public bool CheckEquiptGemShowTip(PEquipPos pos)
        {
            if (pos == null) return false;
            PGoods equip = GoodsConst.GetEquipByPos(pos.pos);
            SysEquipVo equipVo = equip == null ? null : BaseDataMgr.instance.getEquipVo(equip.goodsId);
            if (equipVo == null) return false;
            for (int i = 0; i < slotUnLockLvl.Length; i++)
            {
                bool open = MeVo.instance.Level >= slotUnLockLvl[i] && equipVo.right_icon >= UnLockLvl[i];
                bool empty = pos.gemList.Count <= i || pos.gemList[i] == 0;
                if (open && empty) return GetGemListByPart(equipVo.gem_type).Count > 0;
            }
            return false;
        }

        /// <summary>Gem level is the item's value.</summary>
        public int getEquipTotalRuneLv(PEquipPos pos)
        {
            int total = 0;
            if (pos == null) return total;
            foreach (uint gemId in pos.gemList)
            {
                SysItemVo vo = gemId == 0 ? null : BaseDataMgr.instance.getGoodsVo(gemId);
                int lv;
                if (vo != null && int.TryParse(vo.value, out lv)) total += lv;
            }
            return total;
        }

        public float getRuneAttrAddRatio(int totalLv)
        {
            SysGemTarget best = null;
            foreach (SysGemTarget vo in BaseDataMgr.instance.GetDataListByType<SysGemTarget>())
            {
                if (vo.lvl <= totalLv && (best == null || vo.lvl > best.lvl)) best = vo;
            }
            return best == null ? 0f : best.attr / 10000f;
        }

        /// <summary>The next total level with a bonus, 0 when none is left.</summary>
        public int getRuneNextLvl(int totalLv)
        {
            uint next = 0;
            foreach (SysGemTarget vo in BaseDataMgr.instance.GetDataListByType<SysGemTarget>())
            {
                if (vo.lvl > totalLv && (next == 0 || vo.lvl < next)) next = vo.lvl;
            }
            return (int)next;
        }

        /// <summary>Each gem's attr "[property,value]" summed, raised by the total level bonus.</summary>
        public Dictionary<PropertyConst, int> getEquiptGemProperDic(PEquipPos pos)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            if (pos == null) return dic;
            foreach (uint gemId in pos.gemList)
            {
                SysItemVo vo = gemId == 0 ? null : BaseDataMgr.instance.getGoodsVo(gemId);
                if (vo == null || string.IsNullOrEmpty(vo.attr)) continue;
                string[] parts = vo.attr.Trim('[', ']').Split(',');
                int key, value;
                if (parts.Length < 2 || !int.TryParse(parts[0], out key) || !int.TryParse(parts[1], out value)) continue;
                int old;
                dic.TryGetValue((PropertyConst)key, out old);
                dic[(PropertyConst)key] = old + value;
            }
            float ratio = getRuneAttrAddRatio(getEquipTotalRuneLv(pos));
            foreach (PropertyConst key in new List<PropertyConst>(dic.Keys))
            {
                dic[key] = (int)(dic[key] * (1f + ratio));
            }
            return dic;
        }

        public uint GetAllEquipGemFightPoint()
        {
            uint fight = 0;
            foreach (PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
            {
                Dictionary<PropertyConst, int> dic = getEquiptGemProperDic(pos);
                if (dic.Count > 0) fight += GoodsConst.CalcFightPoint(dic);
            }
            return fight;
        }
    }
}
