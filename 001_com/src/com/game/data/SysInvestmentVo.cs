/*
 * Field-only class with group and order ints; need and goods stay unparsed strings, while price is
 * a jagged int array.
 */
namespace com.game.data
{
    public class SysInvestmentVo
    {
        public uint unikey;
        public int id;
        public int group;
        public int order;
        public uint type;
        public string need;
        public string goods;
        public int vip_limit;
        public int[][] price;
        public string title;
        public string remark;
        public string desc_a;
        public string desc_b;
    }
}
