/*
 * Plain record of public fields with no logic; goods is a flat int array and stays null until
 * assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpStar
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int grade;
        public int plus;
        public int plus_every;

    }
}
