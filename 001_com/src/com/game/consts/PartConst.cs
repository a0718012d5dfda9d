namespace com.game.consts
{
    /// <summary>Worn equipment places (SysEquipVo.pos): the weapon and the two places with no show button.</summary>
    public enum PartConst
    {
        PART_ARM = GoodsConst.POS_WEAPON,
        PART_TIANJIANG = 13,
        PART_TIANBING = 14,
    }

    /// <summary>Equipment quality colours, 1 the lowest.</summary>
    public enum GoodsOrColor
    {
        WHITE = 1,
    }
}
