/*
 * Pairs a reward name with a price id and goods id, and turns a reward amount into a crystal cost
 * by dividing it by the first diam entry of a price table row.
 */
using System;
using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Utils;
using com.game.manager;
using com.u3d.bases.display.character;
using com.game.module.effect;
using com.game.module.fight;

namespace Com.Game.Module.Copy
{
    public class RewardConfigVo
    {
        public string rewardName = string.Empty;
        public uint priceID;
        public uint goodsID;

        public RewardConfigVo(string rewardName, uint priceID, uint goodsID)
        {
            this.rewardName = rewardName;
            this.priceID = priceID;
            this.goodsID = goodsID;
        }
        /// <summary>
        /// 获取双倍价格  需要消耗水晶数
        /// </summary>
        /// <parm name="rewardGetAll"> 可获得资源总数</parm>
        public uint GetDoublePrice(uint rewardGetAll)
        {
            SysPriceVo priceRate = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            // For 4703 the rate comes from row 4702, and halves round away from zero: 250 over a
            // rate of 100 gives 2.5, so the result is 3.
            if (priceID == 4703)
            {
                priceRate = BaseDataMgr.instance.GetDataById<SysPriceVo>(4702);
                return (uint)(Math.Round(rewardGetAll / (float)priceRate.diam[0], MidpointRounding.AwayFromZero));
            }
            // Default Math.Round rounds halves to even, so the same 250 over 100 gives 2.
            return (uint)Math.Round(rewardGetAll / (float)priceRate.diam[0]);
        }
    }
}
