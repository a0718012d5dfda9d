namespace com.game.Public.Message
{
    /// <summary>The reply code of a request that succeeded; any other code names an error (ErrorCodeManager).</summary>
    public static class ErrorCode
    {
        public const int SUCCESS = 0;
    }
}
