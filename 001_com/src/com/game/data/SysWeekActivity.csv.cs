/*
 * Plain record of public fields with no logic; besides unikey and id, it holds one string field
 * for each weekday from monday to sunday.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWeekActivityVo
    {
        public uint unikey;
        public uint id;
        public string monday;
        public string tuesday;
        public string wednesday;
        public string thursday;
        public string friday;
        public string saturday;
        public string sunday;

    }
}
