namespace com.game.consts
{
    /// <summary>The elements by number, as TrumpTitleConstant counts them (gold first); VIPView passes one as a trump's grade.</summary>
    public static class ELEMENT_TYPE
    {
        public const byte JIN = 1;
    }
}
