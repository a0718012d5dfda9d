using com.game.vo;

namespace com.game.data
{
    /// <summary>
    /// 怪物表数据结构
    /// </summary>
    public class ConvoyVo
    {
        //唯一键(10,11,公会boss；12,动物的资金 )
        public uint unikey;
        //怪物序列
        public uint id;
        //名字
        public string name;
        //名字颜色
        public uint color;
        //血量
        public uint[] cost;
        //名声奖励
        public uint fame;
        //金币奖励
        public uint gold;
        //模型资源ID
        public uint model;
        //是否在当前关卡预加载（0：否；1：是）
        public uint print;
        //模型大小倍数,2倍,3倍
        public uint model_radio;
        //血量值*伤害值
        public uint hp;
        //掉落伤害
        public uint hurt;
        //出生点
        public uint[] born_pos;
    }
}
