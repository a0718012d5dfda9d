namespace com.game.module.giftlottery
{
    /// <summary>A reply's code: 0 is success, any other is an error code.</summary>
    public enum ResultCode
    {
        SUCCESS
    }
}
