/*
 * Plain record of four numeric fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysZifuLimitVo
    {
        public uint unikey;
        public int num;
        public int attack_limit;
        public int loss_limit;

    }
}
