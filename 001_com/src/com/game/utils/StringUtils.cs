namespace com.game.utils
{
    /// <summary>
    /// Text helpers of the views.
    /// </summary>
    public static class StringUtils
    {
        // Null or "" (blanks are text).
        public static bool isEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }
    }
}
