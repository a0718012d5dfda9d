using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFightAwakeVo
	{
        public uint unikey;
        public uint id;  // ID
        public uint model;
        public uint res;  // 形象资源
        public uint route;
        public string name;  // 名称
        public uint icon;  // 战灵图片
        /// <summary>
        /// color is a byte, so quality codes range from 0 to 255.
        /// </summary>
        public byte color;  // 品质
        /// <summary>
        /// att is a three-level uint array; passive_skill and rewards are two-level int arrays.
        /// </summary>
        public uint[][][] att;  // 到达等级增加属性
        public uint skill;  // 技能id
        public int[][] passive_skill;  // 是否有被动技能
        public string add_desc;  // 增加战斗力描述
        public uint speed;  // 旋转速度
        public uint model_radio;  // 模型缩放系数
        public uint show_angle;  // 视角
        public uint condition;  // 奖金池需求条件描述
        public string condition_desc;  // 奖金池需求条件描述2
        /// <summary>
        /// price is unsigned, while goods and bless_value are signed.
        /// </summary>
        public uint[] price;  // 消耗灵气
        public int[] goods;  // 打坐赐福加成
        public bool clear;  // 失败后是否清除
        public int[] bless_value;  // 赐福增加值
        public uint level_2;  // 下一形象
        public int[][] rewards;
        public int show_effect;
	}
}
