namespace com.game.Public.Message
{
    /// <summary>The code of a server reply that succeeded (any other code goes to ErrorCodeManager).</summary>
    public class ErrorCodeType
    {
        public const ushort GlobalReturn_OK = 0;
    }
}
