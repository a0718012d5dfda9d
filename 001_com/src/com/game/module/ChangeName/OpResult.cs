namespace com.game.module.ChangeName
{
    /// <summary>A reply's code: 0 is success, any other is an error code.</summary>
    public enum OpResult
    {
        OR_Success
    }
}
