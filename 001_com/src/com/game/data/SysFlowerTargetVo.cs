/*
 * Holds one flower target row, in which att and att_sum stay as raw strings.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFlowerTargetVo
    {
        public uint unikey;
        public int id;  // ID
        public string att;  // 加成
        public string att_sum;  // 加成总和
        public int charm;  // 达到魅力值
    }
}
