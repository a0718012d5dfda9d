/*
 * Plain record of public fields with no logic; besides unikey and the int fields, each field is a
 * string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTeamDungeonVo
    {
        public uint unikey;
        public int id;
        public string mon;
        public string reward_show;
        public string first_reward;
        public int group;
        public string group_name;

    }
}
