namespace com.game.consts
{
    /// <summary>ColorConst's colours called on the text itself ("x".GreenText()).</summary>
    public static class ColorTextExtensions
    {
        public static string GreenText(this string text)
        {
            return ColorConst.GreenText(text);
        }

        public static string Color2Text(this string text)
        {
            return ColorConst.Color2Text(text);
        }
    }
}
