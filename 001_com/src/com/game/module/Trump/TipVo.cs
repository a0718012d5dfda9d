/*
 * Holds tip settings for a pet: a starting level, a time range that defaults to 20 to 30, and two
 * string arrays.
 */
using com.game.consts;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 宠物
    /// </summary>
    internal class TipVo
    {
        public TipVo()
        {
            minTime = 20;
            maxTime = 30;
        }

        public int startLevel;
        public int minTime;
        public int maxTime;
        public string[] petWords;
        public string[] quoteStrings;
    }
}
