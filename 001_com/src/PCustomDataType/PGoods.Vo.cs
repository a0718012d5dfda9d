namespace PCustomDataType
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;

    /// <summary>The lookups the views call on a goods item.</summary>
    public partial class PGoods
    {
        /// <summary>The equipment set a worn piece belongs to; the goods message carries none, so 0.</summary>
        public byte set;

        /// <summary>The repository (bag, equipped, gems...) that holds this item.</summary>
        public byte GetGoodsRepos()
        {
            return GoodsConst.GetGoodsRepos(this);
        }

        /// <summary>The equipment row of this item's goodsId.</summary>
        public SysEquipVo GetEquiptVo()
        {
            return BaseDataMgr.instance.getEquipVo(goodsId);
        }
    }
}
