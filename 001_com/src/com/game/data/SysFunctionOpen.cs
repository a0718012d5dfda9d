using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFunctionOpen
    {
        public uint unikey;
        public int id;  // id
        /// <summary>
        /// level is signed, so zero or negative values pass the type.
        /// </summary>
        public int level;  // 开放等级
        public string desc;  // 描述
        public int hid;  // 开发隐藏0 开发 1 隐藏 2等级不足开启
    }
}
