namespace com.game.module.Store
{
    /// <summary>
    /// 商店常量类
    /// </summary>
    public class StoreConstVo
    {
       
        
    }

    /// <summary>
    /// 玩家已经选id和数量对象
    /// </summary>
    public class SelectedGoods
    {
        public uint id; //商品id
        public uint num; //商品数量
        public ushort type; // 商品类
        public ushort subType; // 商品子类
    }

    public class LimitGoods
    {
        public uint id; // 商品ID

        public uint sum; // 初始数量（中途不会被改变）

        public byte pos; // 商品位置

        public uint price; // 真实现在价格

        /// <summary>
        /// Remaining quota, which changes over time, unlike sum, the fixed starting amount.
        /// </summary>
        public uint count; // 剩余限额（会中途改变）
    }

    public class GoldGoods
    {
        public uint id; // 商品ID

        public uint remain; // 剩余数量
    }

    // 刷新商店回复消息
    public class RefreshVo
    {
        public byte moneyType; // 钱币类型:0金币，1银币，2绑钻，3钻石，4为金投值

        /// <summary>
        /// Amount is in the currency given by moneyType.
        /// </summary>
        public uint money; // 消费钱币数量

        public ushort num; // 刷新次数
    }
}
