/*
 * Derives strengthen figures for an equipment slot from the SysStrenthVo table, which is keyed by
 * level: the bonus at the current and next level, per-level silver and item costs, success rate,
 * cap checks and the grade threshold. The table's row count is treated as the top level. Costs,
 * rate and item id for a slot at level N are read from row N+1. Per-slot values are picked from
 * arrays in each row at slot position minus one. OnStren, called by StrengthenControl on each
 * strengthen reply, flags AlchemyMode to recheck tips and raises UPDATE_STREN with the result.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
internal class StrengthenMode : BaseMode<StrengthenMode>
{
    /// <summary>
    /// Update codes for this mode's listeners; OnStren raises UPDATE_STREN with the success flag as
    /// its parameter.
    /// </summary>
    public const int UPDATE_SHOW_TIPS = 10000;
    public const int UPDATE_STREN = 10001;
    /// <summary>
    /// 是否自动购买物品
    /// </summary>
    public bool AutoBuyItem;
    public bool hasStrengthenTask = false;
    public StrengthenMode()
    {
    }



    /// <summary>
    /// 获取强化属性
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public int GetStrenProperty(PGoods pGoods, PEquipPos equipPos)
    {
        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
        uint strenLvl = equipPos == null ? 0u : equipPos.stren;
        // A missing slot or level 0 gives 0. Otherwise the bonus is that level's increment for the
        // slot position; e.g. stren 3 at pos 2 returns row 3's increment[1].
        if (strenLvl == 0)
        {
            return 0;
        }
        int baseAttr = getStrenValue(vo);
        SysStrenthVo strenVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl);
        return ComputeByStrengthFormular(baseAttr, strenLvl, equipPos.pos);
    }

    /// <summary>
    /// 获取下一级强化属性
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public int GetNextStrenProperty(PGoods pGoods, PEquipPos equipPos)
    {
        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
        uint strenLvl = equipPos == null ? 0u : equipPos.stren;
        // The next row is always read, so a null slot counts as level 1 and takes its position
        // from the goods instead of the slot.
        strenLvl++;
        int baseAttr = getStrenValue(vo);
        SysStrenthVo strenVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl);
        return ComputeByStrengthFormular(baseAttr, strenLvl, equipPos == null ? (byte)pGoods.pos : equipPos.pos);
    }

    /// <summary>
    /// 获得装备强化提升值
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public int GetEquipStrenAdd(PGoods pGoods, PEquipPos equipPos)
    {
        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
        int baseAttr = 0;
        // The result depends only on the goods' equipment row; equipPos is not read.
        baseAttr = getStrenValue(vo);
        return baseAttr;
    }

    /// <summary>
    /// 获得装备增加的强化值
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    private int getStrenValue(SysEquipVo vo)
    {
        uint baseAttr = 0;

        // Only the first entry of stren_type picks the attribute; a type not listed below leaves
        // the value at 0.
        switch ((PropertyConst)(int)vo.stren_type[0])
        {
            case PropertyConst.hp:
                baseAttr = vo.hp;
                break;
            case PropertyConst.def_m:
                baseAttr = vo.def_m;
                break;
            case PropertyConst.def_p:
                baseAttr = vo.def_p;
                break;
            case PropertyConst.att_p_max:
                baseAttr = vo.att_p_max;
                break;
            case PropertyConst.att_m_max:
                baseAttr = vo.att_m_max;
                break;
        }

        return (int)baseAttr;
    }

    /// <summary>
    /// 获取强化等级增加值
    /// </summary>
    /// <param name="strenLvl"></param>
    /// <returns></returns>
    private int getStrenIncrement(uint strenLvl, byte pos)
    {
        int result = 0;
        SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl);
        // Positions are 1-based, hence increment[pos - 1]; a level with no table row yields 0.
        if (vo != null)
        {
            return vo.increment[pos - 1];
        }

        return result;
    }

    /// <summary>
    /// 获取下一级强化等级增加值
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public int getNextStrenAdd(PGoods pGoods, PEquipPos equipPos)
    {
        SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
        int baseAttr = getStrenValue(vo);

        uint strenLvl = equipPos == null ? 0u : equipPos.stren;
        int bak = 0;
        // At level 0 nothing is added yet (GetStrenProperty gives 0), so the gain is the whole
        // level-1 increment.
        if (strenLvl == 0)
        {
            bak = 0;
        }
        else
        {
            bak = ComputeByStrengthFormular(baseAttr, strenLvl, equipPos.pos);
        }

        strenLvl++;

        // The gain is the difference between two table increments; e.g. stren 2 at pos 1 returns
        // row 3's increment[0] minus row 2's increment[0].
        int value = ComputeByStrengthFormular(baseAttr, strenLvl, equipPos == null ? (byte)pGoods.pos : equipPos.pos);
        return value - bak;
    }

    /// <param name="baseAttr"></param>
    /// <param name="strenLvl"></param>
    /// <returns></returns>
    private int ComputeByStrengthFormular(int baseAttr, uint strenLvl, byte pos)
    {
        // The bonus is the table increment for the given level and position, looked up by
        // getStrenIncrement.
        return getStrenIncrement(strenLvl, pos);
    }

    /// <summary>
    /// 获取当前强化等级成功率
    /// </summary>
    /// <returns></returns>
    public int GetRate(PEquipPos equipPos)
    {
        int rate = 0;
        // The rate is the success value of the row one above the current level; a capped slot gets
        // 0.
        if (!IsStrenMax(equipPos.stren))
        {
            SysStrenthVo strenVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(equipPos.stren + 1u);
            rate = strenVo.success;
        }
        return rate;
    }

    /// <summary>
    /// 是否强化最大等级
    /// </summary>
    /// <param name="stren"></param>
    /// <returns></returns>
    public bool IsStrenMax(ushort stren)
    {
        Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysStrenthVo>();
        // The row count is the cap; e.g. with 200 rows a slot at stren 200 or above counts as
        // maxed, and callers then skip reading row stren+1.
        return stren >= dic.Count;
    }

    /// <summary>
    /// 是否强化最大等级
    /// </summary>
    /// <param name="stren"></param>
    /// <param name="maxStren"></param>
    /// <returns></returns>
    public bool isCurStrenMax(ushort stren, int maxStren)
    {
        // Compares against a cap the caller supplies instead of the table size.
        return stren >= maxStren;
    }

    /// <summary>
    /// 获取升阶需求
    /// </summary>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public int[][] GetUpCost(PEquipPos equipPos)
    {
        // Grade g needs level (g+1)*150 to advance, the same threshold IsUp checks; e.g. grade 0
        // reads row 150's goods_tu and grade 1 reads row 300.
        int strenLvl = (equipPos.grade + 1) * 150;
        SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)strenLvl);
        return vo.goods_tu;
    }

    /// <summary>
    /// 获取升阶增加属性
    /// </summary>
    /// <returns></returns>
    public Dictionary<PropertyConst, int> GetTargetProperty()
    {
        int all = GetStrengthLvTotal();
        return new Dictionary<PropertyConst, int>();
    }
    /// <summary>
    /// 获取强化金币消耗
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public ulong GetStrenGoldCost(PGoods pGoods, PEquipPos equipPos)
    {
        ulong cost = 0;
        ushort strenLvl = equipPos.stren;
        if (!IsStrenMax(strenLvl))
        {
            SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl + 1u);
            // silver is a string parsed into one cost per slot position, so pos 1 reads index 0; a
            // capped slot costs 0.
            cost = (ulong)(StringUtils.GetStringToInt(vo.silver)[pGoods.pos - 1]);
        }
        return cost;
    }

    /// <summary>
    /// 获取10次强化金币消耗
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public int GetStrenGoldCost10(PGoods pGoods, PEquipPos equipPos)
    {
        // Up to ten levels are summed and fewer near the cap; e.g. three levels below the cap only
        // three rows count, and a capped slot gives 0.
        int cost = 0;
        ushort strenLvl = equipPos.stren;

        // Each step moves one level up until the cap, and each step adds that level's silver
        // entry to cost.
        for (int i = 0; i < 10; ++i)
        {
            if (!IsStrenMax(strenLvl))
            {
                strenLvl++;
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl);
                cost += StringUtils.GetStringToInt(vo.silver)[pGoods.pos - 1];
            }
        }

        return cost;
    }

    /// <summary>
    /// 是否升阶
    /// </summary>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public bool IsUp(PEquipPos equipPos)
    {
        bool up = false;
        // A null slot is never ready; e.g. grade 0 with stren 150 or more returns true, and grade
        // 1 needs 300.
        if (equipPos != null && equipPos.stren >= (equipPos.grade + 1) * 150)
        {
            up = true;
        }
        return up;
    }

    /// <summary>
    /// 获取强化道具消耗
    /// </summary>
    /// <param name="pGoods"></param>
    /// <param name="equipPos"></param>
    /// <returns></returns>
    public ulong GetStrenItemCost(PGoods pGoods, PEquipPos equipPos)
    {
        ulong cost = 0;
        ushort strenLvl = equipPos.stren;
        if (!IsStrenMax(strenLvl))
        {
            SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl + 1u);
            // solid has the same layout as silver: one item count per slot position, read from the
            // next level's row.
            cost = (ulong)StringUtils.GetStringToInt(vo.solid)[pGoods.pos - 1];
        }
        return cost;
    }

    /// <summary>
    /// 获取使用的道具id
    /// </summary>
    /// <param name="strenLvl"></param>
    /// <returns></returns>
    public int getUseId(ushort strenLvl)
    {
        // The item id comes from the next level's row; a capped level gives 0.
        if (!IsStrenMax(strenLvl))
        {
            SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl + 1u);
            return vo.use_id;
        }

        return 0;
    }

    /// <summary>
    /// 获取强化总等级
    /// </summary>
    /// <returns></returns>
    internal int GetStrengthLvTotal()
    {
        List<PEquipPos> posList = Singleton<RoleMode>.Instance.equipPos;
        int sum = 0;
        foreach (PEquipPos pos in posList)
        {
            if( !GoodsConst.IsCommonEquip(pos.pos) )  //不屏蔽神装故要判断只有是常规装备的造化
                continue;

            // The total adds each slot's grade, not its strengthen level.
            sum += pos.grade;
        }
        return sum;
    }

    public void OnStren(bool isOk)
    {
        // The tips flag is set whether or not the strengthen succeeded, and the outcome is passed
        // on to listeners with UPDATE_STREN.
        Singleton<AlchemyMode>.Instance.NeedStrenCheckTips = true;
        DataUpdateWithParam(UPDATE_STREN, isOk);
    }
}
}
