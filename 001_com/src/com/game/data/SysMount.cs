/*
 * Field-only class mixing model, resource and stat fields; att, fixed_att and rebirth_limit are
 * jagged, the rest flat arrays or scalars.
 */
namespace com.game.data
{
    public class SysMount
    {
        public uint unikey;
        public uint id;
        public uint[] model;
        public uint[] mount_res;
        public uint[] head_pic;
        public int[] model_ratio;
        public uint model_show;
        public byte type;
        public string name;
        public uint soul_id;
        public byte compound_soul;
        public byte resolve_soul;
        public uint[][] att;
        public int[] speed;
        public string bone_path;
        public string bone_path1;
        public uint[] effect;
        /// <summary>
        /// isDouble and is_wing are the only bool fields; qlty, type and the two soul flags are
        /// bytes.
        /// </summary>
        public bool isDouble;
        public uint price;
        public bool is_wing;
        public uint[][] fixed_att;
        public uint[] rebirth_cost;
        public uint[][] rebirth_limit;
        public int image_size;
        public byte qlty;
    }
}
