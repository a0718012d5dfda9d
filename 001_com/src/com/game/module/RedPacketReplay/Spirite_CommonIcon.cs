namespace com.game.module.RedPacketReplay
{
    /// <summary>Sprites of the CommonIcon atlas, named by item id: INGOT the diamond (900001).</summary>
    public enum Spirite_CommonIcon : uint
    {
        INGOT = 900001
    }
}
