using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// The lottery (module 33): the free draws and their cooldowns, the soul chest of the Down tab,
    /// the draw prices of the price table, the draw tickets in the bag, the rank, the score and its
    /// exchange shop. Draws go out through LuckDrawControl.
    /// </summary>
    public class LuckDrawMode : BaseMode<LuckDrawMode>
    {
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_TODAYID = 2;
        public readonly int UPDATE_ZHENBAOQUAN = 3;
        public readonly int UPDATE_UPDATE_LUCKDRAW_TYPE = 4;
        public readonly int UPDATE_RANK = 5;
        public readonly int UPDATE_EXCHANGE_SHOP = 6;
        public readonly int UPDATE_CHOUJIANG_SCORE = 7;
        public readonly int UPDATE_TIPS = 8;

        /// <summary>The free draw ticket items: one draw and ten draws, Equip and Elf.</summary>
        private const uint EquipOnceTicket = 100237;
        private const uint EquipTenTicket = 100235;
        private const uint ElfOnceTicket = 100236;
        private const uint ElfTenTicket = 100234;

        public ChoujiangInfoMsg_33_1 data = new ChoujiangInfoMsg_33_1();
        /// <summary>Server time when data came; its cooldowns count down from there.</summary>
        private int infoTime;
        public PSoulChest DownInfo = new PSoulChest();
        public PSoulChest TrumpInfo = new PSoulChest();
        public bool CanDown;
        public bool IsJumpAnima;
        public List<PDrawRank> RankList = new List<PDrawRank>();
        public uint Time_End;
        public uint Consume_Money;
        public uint Wing_Id;
        public string Player_Name = string.Empty;
        public List<PBetExchangeItem> listExchangeInfo = new List<PBetExchangeItem>();
        public uint ChoujiangScore;

        private LuckDrawTypeEnum luckDrawType;

        public LuckDrawMode()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += (sender, code) => DataUpdate(UPDATE_ZHENBAOQUAN);
        }

        public LuckDrawTypeEnum LuckDrawType
        {
            get { return luckDrawType; }
            set
            {
                luckDrawType = value;
                DataUpdate(UPDATE_UPDATE_LUCKDRAW_TYPE);
            }
        }

        /// <summary>The end of the diamond discount: the Equip ten draw costs a fifth until then.</summary>
        public uint specialPriceCd
        {
            get { return data.diamDiscountsDeadline; }
        }

        public uint GoldFreeCd { get { return Left(data.goldFreeCd); } }
        public uint DiamFreeCd { get { return Left(data.diamFreeCd); } }
        public uint ElfFreeCd { get { return Left(data.elfFreeCd); } }
        public uint ImpressFreeTimeCd { get { return Left(data.imprintFreeCd); } }

        private uint Left(uint cd)
        {
            int left = (int)cd - (ServerTime.Instance.Timestamp - infoTime);
            return left > 0 ? (uint)left : 0;
        }

        public uint DiamonNeedsForTheth { get { return Price(PriceConst.LuckDrawTenthByDiam); } }
        public uint DiamondNeedsForEquipTenth { get { return Price(PriceConst.LuckDrawTenthByEquip); } }
        public uint DiamondNeedForElfTen { get { return Price(PriceConst.LuckDrawTenthByElf); } }
        public uint DiamondNeedForImpressTen { get { return Price(PriceConst.LuckDrawTenthByImpress); } }
        public uint DiamondNeedForDownTen { get { return DownInfo.seqPrice; } }

        private uint Price(uint id)
        {
            return BaseDataMgr.instance.GetSysPriceVos(id).diam[0];
        }

        public int equipzhenbaoquan { get { return Singleton<GoodsMode>.Instance.getGoodsCountInBag(EquipOnceTicket); } }
        public int equiptenzhenbaoquan { get { return Singleton<GoodsMode>.Instance.getGoodsCountInBag(EquipTenTicket); } }
        public int elfzhenbaoquan { get { return Singleton<GoodsMode>.Instance.getGoodsCountInBag(ElfOnceTicket); } }
        public int elftenzhenbaoquan { get { return Singleton<GoodsMode>.Instance.getGoodsCountInBag(ElfTenTicket); } }

        /// <summary>A free draw is ready or a draw ticket is held.</summary>
        public override bool ShowTips
        {
            get
            {
                return (GoldFreeCd <= 0 && data.goldFreeTimes > 0) || DiamFreeCd <= 0
                    || (ElfFreeCd <= 0 && data.elfFreeTimes > 0) || ImpressFreeTimeCd <= 0
                    || equipzhenbaoquan > 0 || equiptenzhenbaoquan > 0 || elfzhenbaoquan > 0 || elftenzhenbaoquan > 0;
            }
        }

        public void StartTips()
        {
            DataUpdate(UPDATE_TIPS);
        }

        /// <summary>An equipment reward of price grade 22 or more is shown on its own.</summary>
        public bool isShowSpecial(uint id)
        {
            SysEquipVo equip = BaseDataMgr.instance.getEquipVo(id);
            return equip != null && equip.goods_price >= 22;
        }

        /// <summary>
        /// One draw of a tab: Diam draws with gold (server type 0), Equip with diamonds (1), Elf
        /// with elf coins (2), Impress the soul or seal pool (9); free and once draw one, ten draw
        /// ten; the Down tab opens today's soul chest.
        /// </summary>
        public void LuckDraw(LuckDrawTypeEnum type)
        {
            LuckDrawType = type;
            switch (type)
            {
                case LuckDrawTypeEnum.DownOnce:
                case LuckDrawTypeEnum.DownTen:
                    Singleton<LuckDrawControl>.Instance.OpenSoulChest(DownInfo.id, type == LuckDrawTypeEnum.DownOnce);
                    return;
            }
            byte serverType = 9;
            switch (type)
            {
                case LuckDrawTypeEnum.DiamFree:
                case LuckDrawTypeEnum.DiamOnce:
                case LuckDrawTypeEnum.DiamTen:
                    serverType = 0;
                    break;
                case LuckDrawTypeEnum.EquipFree:
                case LuckDrawTypeEnum.EquipOnce:
                case LuckDrawTypeEnum.EquipTen:
                    serverType = 1;
                    break;
                case LuckDrawTypeEnum.ElfFree:
                case LuckDrawTypeEnum.ElfOnce:
                case LuckDrawTypeEnum.ElfTen:
                    serverType = 2;
                    break;
            }
            bool ten = type == LuckDrawTypeEnum.DiamTen || type == LuckDrawTypeEnum.EquipTen
                || type == LuckDrawTypeEnum.ElfTen || type == LuckDrawTypeEnum.ImpressTen;
            Singleton<LuckDrawControl>.Instance.Draw(serverType, (byte)(ten ? 1 : 0));
        }

        /// <summary>Draws the soul chest once more (the price of row LuckDrawHunXiaPrice).</summary>
        public void BuyHunXia()
        {
            LuckDraw(LuckDrawTypeEnum.DownOnce);
        }

        public void GetHunxiaInfo()
        {
            Singleton<LuckDrawControl>.Instance.GetSoulChestInfo();
        }

        public void GetExchangeShopInfos()
        {
            Singleton<LuckDrawControl>.Instance.GetExchangeShop();
        }

        public void exchange(ushort id, uint goodsId)
        {
            Singleton<LuckDrawControl>.Instance.Exchange(id, goodsId);
        }

        public void UpdateInfo(ChoujiangInfoMsg_33_1 msg)
        {
            data = msg;
            infoTime = ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>Today's soul chest is the first of the list that is open now.</summary>
        public void UpdateSoulChests(List<PSoulChest> list)
        {
            int now = ServerTime.Instance.Timestamp;
            PSoulChest today = list.Find(chest => chest.startTime <= now && now < chest.endTime);
            CanDown = today != null;
            DownInfo = today ?? new PSoulChest();
            DataUpdate(UPDATE_TODAYID);
        }

        public void UpdateRank(ChoujiangRankMsg_33_5 msg)
        {
            Time_End = msg.sec;
            Consume_Money = msg.diam;
            Wing_Id = msg.wing;
            Player_Name = msg.oldFirst;
            RankList = msg.rankList;
            DataUpdate(UPDATE_RANK);
        }

        public void UpdateScore(uint score)
        {
            ChoujiangScore = score;
            DataUpdate(UPDATE_CHOUJIANG_SCORE);
        }

        public void UpdateExchangeShop(List<PBetExchangeItem> list)
        {
            listExchangeInfo = list;
            DataUpdate(UPDATE_EXCHANGE_SHOP);
        }
    }
}
