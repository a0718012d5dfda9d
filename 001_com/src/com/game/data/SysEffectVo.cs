using System;
using XLua;

namespace com.game.data
{
    [Hotfix]
    [Serializable]
    public class SysEffectVo
    {
        public uint unikey;
        public int id;  // ID
        public string name;  // 名称
        /// <summary>
        /// The three effect phases are stored as separate raw strings: start, keep and end.
        /// </summary>
        public string effect_start;  // 启动期
        public string effect_keep;  // 持续期
        public string effect_end;  // 结束期
        public int skill_id;  // 技能
        public int type;  // 类型
        /// <summary>
        /// Sizes are signed ints, so the type admits zero or negative values.
        /// </summary>
        public int width;  // 特效宽
        public int height;  // 特效高
        public int environ_eff_level;  // 场景阶段转换
        public bool mul_language;  // 是否需要启动持续区分方向
        public int effect_type;  // 技能是否区分近程流派特效
        public int link;  // 连接类型
        public int frameCount;  // 动画帧数
    }
}
