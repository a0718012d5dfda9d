/*
 * Plain record of three public fields with no logic; reward is a string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWorldbossRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;

    }
}
