/*
 * Plain record of public fields with no logic. Most multi-valued fields are flat uint arrays, att
 * and rebirth_limit are jagged, and model_ratio is the one signed array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpVo
    {
        public uint unikey;
        public uint id;
        public uint model;
        public uint[] trump_res;
        public uint[] head_pic;
        public int[] model_ratio;
        public uint model_show;
        public string name;
        public uint soul_id;
        /// <summary>
        /// compound_soul, resolve_soul and qlty are bytes, so they cannot hold values above 255.
        /// </summary>
        public byte compound_soul;
        public byte resolve_soul;
        public uint[] normal_skill;
        public uint talent_skill;
        public uint[] speed;
        public uint[][] att;
        public uint[] effect;
        public uint[] rebirth_cost;
        public uint[][] rebirth_limit;
        public int image_size;
        public uint show_angle;
        public byte qlty;

    }
}
