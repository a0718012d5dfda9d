namespace Com.Game.Module.Equip
{
    /// <summary>Where goods are counted: Bag is the whole bag, whatever the bind (GoodsMode's bind -1).</summary>
    public enum ResType
    {
        Bag = -1,
    }
}
