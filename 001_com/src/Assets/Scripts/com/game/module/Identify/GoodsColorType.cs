/// <summary>Quality colours of goods as the tables number them (1 white ... 4 purple).</summary>
public enum GoodsColorType
{
    goods_color_purple = 4,
}
