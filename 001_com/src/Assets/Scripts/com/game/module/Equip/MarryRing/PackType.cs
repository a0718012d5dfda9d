namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>The store a goods message is about (GoodsConst.REPOS_EQUIP, REPOS_MARRAYRING).</summary>
    public enum PackType : byte
    {
        EQUIP = 2,
        MarryRing = 10,
    }
}
