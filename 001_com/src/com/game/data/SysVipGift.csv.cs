/*
 * Plain record of public fields with no logic; height_show is the one signed array, next to the
 * uint arrays reward and model.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysVipGiftVo
    {
        public uint unikey;
        public uint level;
        public uint[] reward;
        public uint[] model;
        public uint model_type;
        public string pic_left;
        public string pic_right;
        public int[] height_show;
        public uint model_size;

    }
}
