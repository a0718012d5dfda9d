namespace com.game.consts
{
    /// <summary>Worn equipment places by name (GoodsConst.POS_*).</summary>
    public enum EquipmentPostionEnum
    {
        Fashion = GoodsConst.POS_FASHION,
    }
}
