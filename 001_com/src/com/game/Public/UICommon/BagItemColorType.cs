namespace com.game.Public.UICommon
{
    /// <summary>Quality colour of a bag item's frame, the number the tables give (1 to 7).</summary>
    public enum BagItemColorType
    {
    }
}
