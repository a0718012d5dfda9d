namespace Com.Game.Module.GoodsLimitsShop
{
    /// <summary>The open-limit ids of the limited goods shop (UIGuideConst.UI_GOODSLIMITSSHOP).</summary>
    public class OpenLimitCorreEnum
    {
        public const int cell349Goods = 349;
    }
}
