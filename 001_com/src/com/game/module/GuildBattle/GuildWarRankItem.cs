/*
 * Shows one guild's entry in the guild war rank list together with its rewards. Init attaches a
 * hidden item container to the reward slot and to each of three goods slots. SetInfo then fills
 * those containers from a reward config record.
 */
using com.game.data;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;

namespace com.game.module.GuildBattle
{
    public class GuildWarRankItem : SimpleView
    {
        UILabel lab_guildName;
        PGuildWarRank rankVO;
        SysGuildRankRewardVo rewardVo;
        ItemContainer[] items;
        ItemContainer rewardObj;
        public GuildWarRankItem():base()
        {
            items = new ItemContainer[3];
        }

        protected override void Init()
        {
            lab_guildName = FindInChild<UILabel>("name");
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = FindChild("items/" + i).AddComponent<ItemContainer>().initContainer();
                items[i].SetActive(false);
            }
            rewardObj = FindChild("reward").AddComponent<ItemContainer>().initContainer();
            rewardObj.SetActive(false);
        }

        public void SetInfo(PGuildWarRank vo, SysGuildRankRewardVo reward)
        {
            rankVO = vo;
            rewardVo = reward;

            lab_guildName.text = vo.name;
            // goods_extra must yield at least two values, with the goods id first and the count
            // second.
            int[] rewardGoods = StringUtils.GetStringToInt(reward.goods_extra);
            rewardObj.SetActive(true);
            rewardObj.setGoods((uint)rewardGoods[0]);
            rewardObj.setItemCount((uint)rewardGoods[1]);
            rewardObj.updateGoodsSprite(true);

            // goods is read as flat id/count pairs: slot i/2 takes the id at index i and the count
            // at index i+1. For example, four values fill slots 0 and 1. The list must hold no
            // more than three pairs, one for each slot.
            int[] goodsListStr = StringUtils.GetArrayStringToInt(reward.goods);
            for (int i = 0; i < goodsListStr.Length; i += 2)
            {
                
                ItemContainer item = items[i / 2];
                item.setGoods((uint)goodsListStr[i]);
                item.setItemCount((uint)goodsListStr[1 + i]);
                item.updateGoodsSprite(true);
                item.SetActive(true);
            }

        }
    }
}
