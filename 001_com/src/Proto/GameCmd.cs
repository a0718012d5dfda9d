namespace Proto
{
    /// <summary>
    /// The daily gift command id (29_102) that DaysGiftControl registers.
    /// </summary>
    public class GameCmd
    {
        public const uint _29_102 = 7526;
    }
}
