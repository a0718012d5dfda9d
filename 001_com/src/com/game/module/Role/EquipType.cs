namespace Com.Game.Module.Role
{
    /// <summary>SysEquipVo.type of worn pieces, as GoodsConst.EquipType numbers them (1 common, 2 fashion).</summary>
    public enum EquipType
    {
        TYPE_NORMAL = 1,
        TYPE_FASHION = 2,
    }
}
