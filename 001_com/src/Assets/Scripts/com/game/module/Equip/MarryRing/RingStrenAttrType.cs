namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>What each entry of a ring's ringStrenAttr holds: the strengthening added to its base attribute, then to its special one.</summary>
    public enum RingStrenAttrType
    {
        ringBaseAttrAdd = 0,
        ringSpecialAttrAdd = 1,
    }
}
