using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildListVo{
        public uint unikey;
        public int id;  // ID
        public int type;  // 类型
        public int reorder;  // 排序（0非等级关联开放，1等级关联）
        public string name;  // 栏目名称
        public int[] icon;  // 栏目图片
        public int goods;  // 所需钻石
        public string desc;  // 栏目介绍
        /// <summary>
        /// lvl and time are strings here, not numbers, so they must be parsed before any numeric
        /// comparison.
        /// </summary>
        public string lvl;  // 门派等级
        public string time;  // 时间段
        public int direction;  // 上下左右0上 1下 2左 3 右 4无
    }
}
