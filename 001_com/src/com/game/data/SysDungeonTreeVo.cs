using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysDungeonTreeVo
    {
        public uint unikey;
        public int id;  // ID
        public int type;  // TYPE
        public int parentId;  // 父ID
        public string list;  // 随机库
        public string name;  // 名称
        public string icon;  // 图片
        public string anim;  // 特效
        public string remark;  // 描述
        public string allstars;  // 通关星级
        /// <summary>
        /// lvl is uint, unlike the int fields, so subtracting one level from another can wrap below
        /// zero.
        /// </summary>
        public uint lvl;  // 等级
    }
}
