namespace Assets.Scripts.com.game.module.Shop
{
    /// <summary>The goods kinds ShopView tells apart: zhuangbei, equipment (2, as the goods kinds of the messages).</summary>
    public class PropConsts
    {
        public enum GoodsType
        {
            zhuangbei = 2
        }
    }
}
