/*
 * Holds one quick-buy offer as plain public fields, which the constructor fills.
 */
namespace com.game.module.SkillViewNew
{
    public class QuickBuyVo
    {
        public string title;
        public int addQuantity;
        public int num;
        public int price;
        /// <summary>
        /// The constructor never sets this, so it stays zero until a caller assigns it.
        /// </summary>
        public ulong priceTotal;
        public int maxNum;
        public com.game.consts.StoreShopConst.MoneyType priceType;
        public string desc;

        /// <summary>
        /// Omitted arguments default to addQuantity 1, maxNum -1, Gold money type and an empty
        /// description.
        /// </summary>
        public QuickBuyVo(string title, int price, int num, int addQuantity = 1, int maxNum = -1, com.game.consts.StoreShopConst.MoneyType type = com.game.consts.StoreShopConst.MoneyType.Gold, string desc = "")
        {
            this.title = string.Empty;
            this.addQuantity = 1;
            this.title = title;
            this.price = price;
            this.num = num;
            this.addQuantity = addQuantity;
            this.maxNum = maxNum;
            this.priceType = type;
            this.desc = desc;
        }
    }
}
