using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.module.RoleReborn;
using PCustomDataType;

/// <summary>
/// What the views show of the game's values: attribute names and values (a percent attribute
/// is kept in ten-thousandths, 1500 reads 15%), levels with their rebirths, the table rows of
/// goods, and a robot turned into a player.
/// </summary>
public static class VoUtils
{
    /// <summary>The attributes whose values are ten-thousandths of a whole.</summary>
    private static readonly HashSet<PropertyConst> PercentAttrs = new HashSet<PropertyConst>
    {
        PropertyConst.hurt_re_p, PropertyConst.hurt_re_m, PropertyConst.hurt_re, PropertyConst.hurt_p,
        PropertyConst.hurt_m, PropertyConst.hurt, PropertyConst.hurt_final, PropertyConst.ratio_fire_wall,
        PropertyConst.ratio_thunder, PropertyConst.ratio_ice_frost, PropertyConst.def_ignore,
        PropertyConst.skill_hurt_rate, PropertyConst.crit_hurt, PropertyConst.hurt_element, PropertyConst.hurt_add,
        PropertyConst.hurt_add_p, PropertyConst.hurt_add_m, PropertyConst.ratio_element, PropertyConst.hurtReFireWall,
        PropertyConst.hurtReThunder, PropertyConst.hurtReIceFrost,
    };

    public static string GetRoleAttr(int type)
    {
        return PlayerConst.getPropertyNameById((PropertyConst)type);
    }

    /// <summary>Percent attributes, and the chances of the status effects (101 to 222).</summary>
    public static bool IsPercent(PropertyConst type)
    {
        return PercentAttrs.Contains(type) || ((int)type >= (int)PropertyConst.slow && (int)type <= (int)PropertyConst.defFatal);
    }

    public static bool isPercentAttr(PropertyConst type)
    {
        return IsPercent(type);
    }

    /// <summary>A value in ten-thousandths as a percent: 1500 gives "15%", 125 gives "1.25%".</summary>
    public static string GetAttrPercent(ulong value)
    {
        return (value / 100f).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "%";
    }

    /// <summary>showType 0 gives the value as it is; any other shows it as a percent.</summary>
    public static string GetAttrValue(uint type, uint showType, uint value)
    {
        return showType == 0 ? value.ToString() : GetAttrPercent(value);
    }

    /// <summary>The value of an attribute in its own unit: a percent attribute as a percent.</summary>
    private static string AttrValueText(PropertyConst type, ulong value)
    {
        return IsPercent(type) ? GetAttrPercent(value) : value.ToString();
    }

    /// <summary>
    /// "name" + split + value. total: the value as it is, else as an addition ("+value");
    /// single: with the name (else the value alone); greenColor: the value in green; color1 and
    /// color2 format the name and the value; mergeName: one name for a min/max attack pair.
    /// </summary>
    public static string RoleAttrFormat(PropertyConst type, ulong value, bool total = true, bool single = true, bool greenColor = false,
        string split = "：", string color1 = "", string color2 = "", bool mergeName = false)
    {
        string valueText = AttrValueText(type, value);
        if (!single)
        {
            return color2 == string.Empty ? valueText : string.Format(color2, valueText);
        }
        if (!total)
        {
            valueText = "+" + valueText;
        }
        if (greenColor)
        {
            valueText = ColorUtils.GetColorText("[09C600]", valueText);
        }
        string name = PlayerConst.getPropertyNameById(type, mergeName) + split;
        if (color1 == string.Empty && color2 == string.Empty)
        {
            return name + valueText;
        }
        return ColorUtils.SetTextColor(name, valueText, color1, color2);
    }

    /// <summary>A role's own value of the attribute.</summary>
    public static string RoleAttrFormat(BaseRoleVo vo, PropertyConst type, bool total)
    {
        return RoleAttrFormat(type, vo.GetAttrValueById(type), total);
    }

    public static string RoleAttrFormat1(int type, string valueText)
    {
        return GetRoleAttr(type) + "：" + valueText;
    }

    public static string RoleAttrFormat2(PropertyConst type, ushort showType, int value)
    {
        return PlayerConst.getPropertyNameById(type) + "+" + GetAttrValue((uint)type, showType, (uint)value);
    }

    /// <summary>An attribute row such as a mount's fixed attribute: {attribute, value}.</summary>
    public static string GetAttrStr(uint[] attr)
    {
        return RoleAttrFormat((PropertyConst)attr[0], attr[attr.Length - 1]);
    }

    /// <summary>How many attribute points one point of training gives: the `factor` of the
    /// attribute's SysMountFactorVo row (its id the attribute), 1 for an attribute with no row.</summary>
    public static float GetFactor(uint type)
    {
        SysMountFactorVo row = BaseDataMgr.instance.GetDataListByType<SysMountFactorVo>().Find(vo => vo.id == type);
        return row == null ? 1f : row.factor;
    }

    public static string GetStringValue(ulong value)
    {
        return value.ToString();
    }

    public static string GetHpStringValue(ulong value)
    {
        return value.ToString();
    }

    /// <summary>
    /// A level with its rebirths. split: {rebirths, level in the cycle}; else {"rebirths + word
    /// + level", level in the cycle}.
    /// </summary>
    public static string[] GetLevelString(uint level, bool split = false)
    {
        RoleRebornMode reborn = com.game.module.test.Singleton<RoleRebornMode>.Instance;
        int lv = reborn.GetLv((int)level);
        string first = split ? reborn.GetReborn((int)level).ToString() : reborn.GetRebornAndLv(level);
        return new string[] { first, lv.ToString() };
    }

    /// <summary>The physical jobs attack with the body, the fox (JOB_YAOHU) with magic.</summary>
    public static AttType getAttType(int job)
    {
        return job == (int)PlayerConst.PlayerJobConst.JOB_YAOHU ? AttType.mag : AttType.phy;
    }

    public static SysEquipVo GetEquiptVo(PGoods goods)
    {
        return goods == null ? null : BaseDataMgr.instance.getEquipVo(goods.goodsId);
    }

    public static string GetEquipNameShow(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        if (vo != null)
        {
            return vo.name;
        }
        SysItemVo item = goods == null ? null : BaseDataMgr.instance.getGoodsVo(goods.goodsId);
        return item == null ? string.Empty : item.name;
    }

    /// <summary>Equipment of no job (0) fits every job.</summary>
    public static bool IsJobCanEquip(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo != null && (vo.job == 0 || vo.job == MeVo.instance.job);
    }

    public static uint GetEquiptSkillID(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo == null ? 0 : (uint)vo.equip_skill;
    }

    /// <summary>The highest suit that lists the equipment and that its star reaches.</summary>
    public static SysSuitVo GetSuitVo(PGoods goods)
    {
        SysSuitVo best = null;
        if (goods == null)
        {
            return null;
        }
        foreach (SysSuitVo suit in BaseDataMgr.instance.GetDataListByType<SysSuitVo>())
        {
            if (suit.star > goods.star || (best != null && suit.star <= best.star) || suit.goods == null)
            {
                continue;
            }
            foreach (int[] row in suit.goods)
            {
                if (System.Array.IndexOf(row, (int)goods.goodsId) >= 0)
                {
                    best = suit;
                    break;
                }
            }
        }
        return best;
    }

    public static byte GetGoodsSubType(uint goodsId)
    {
        SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
        if (vo != null)
        {
            return (byte)vo.subtype;
        }
        SysEquipVo equip = BaseDataMgr.instance.getEquipVo(goodsId);
        return equip == null ? (byte)0 : (byte)equip.subtype;
    }

    /// <summary>Buffs of the real-time kind (PBuff.type 5, BuffMode) last across maps.</summary>
    public static bool IsGlobalBuff(this PBuff buff)
    {
        return buff != null && buff.type == 5;
    }

    public static string GetMoneyType(int moneyType)
    {
        return StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)moneyType);
    }

    /// <summary>The money a price is paid in: diamonds where it asks for any, else gold.</summary>
    public static string GetName(SysPriceVo vo)
    {
        bool diam = vo.diam != null && vo.diam.Length > 0 && vo.diam[0] > 0;
        return StoreShopConst.getMoneyNameByMoneyType(diam ? StoreShopConst.MoneyType.Diamond : StoreShopConst.MoneyType.Gold);
    }

    /// <summary>A robot (a mirror of a player) as a player of the scene.</summary>
    public static PlayerVo ToPlayerVo(PRobot robot)
    {
        PlayerVo vo = new PlayerVo();
        vo.Id = robot.userid;
        vo.Name = robot.name;
        vo.job = robot.job;
        vo.Level = robot.lvl;
        vo.vip = robot.vip;
        vo.sex = robot.sex;
        vo.fightPoint = robot.fightpoint;
        vo.isMachine = true;
        if (robot.attr != null)
        {
            vo.setAttrByPBase(robot.attr);
        }
        // Where he stands (tiles, as 4_4's), his look by his job and the skills he fights with.
        vo.X = robot.x * 0.62225395f;
        vo.Y = robot.y * 0.62225395f;
        vo.SysRoleBaseInfo = BaseDataMgr.instance.GetSysRoleBaseInfo(robot.job);
        vo.SetSkillList(robot.skills);
        return vo;
    }
}
