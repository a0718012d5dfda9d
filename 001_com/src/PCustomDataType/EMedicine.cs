namespace PCustomDataType
{
    /// <summary>PMedicine.type, in the order of GoodsConst.MEDICINE_TYPE_* and the medicine table's columns.</summary>
    public enum EMedicine : byte
    {
        Attack = 1,
        HP = 2,
        Defense = 3,
        MagicDefense = 4,
    }
}
