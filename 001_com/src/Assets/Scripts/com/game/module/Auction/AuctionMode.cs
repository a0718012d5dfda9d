/*
 * Keeps the client-side auction house state and the small password dialogs that go with it. The
 * internal Update methods take server results and store lists, page numbers and the buy limit on
 * the singleton AuctionMode. They then raise one of the UPDATE_ codes through DataUpdate, or
 * through DataUpdateWithParam with a SellVo, AttentionVo or SearchVo when the result is a one-off
 * payload rather than stored state. The password views read defaultPsw, LIMIT and strict from
 * AuctionMode to set up their inputs. They check what the player typed and pass an accepted
 * password to AuctionControl before closing.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using System;
using com.game.Public.Confirm;
using System.Linq;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Price summary for one item about to be put up for sale, sent as the UPDATE_SELL_INFO payload
    /// and not stored on the mode.
    /// </summary>
    public class SellVo
    {
        public ushort num;
        public uint minPrice;
        public uint maxPrice;
        public uint avePrice;

        public uint priceLimit;
    }
    /// <summary>
    /// Payload for UPDATE_ATTENTION that describes one item's attention toggle; type takes
    /// AttentionType values.
    /// </summary>
    public class AttentionVo
    {
        public uint itemId;
        public byte type; //type 1:收藏 2：取消收藏
    }
    /// <summary>
    /// Payload for UPDATE_SEARCH that carries the query's parameters together with its results.
    /// </summary>
    public class SearchVo
    {
        public byte type;
        public byte subType;
        public byte filter;
        public byte tag;
        public List<PCustomDataType.PAuctionHouse> items;
    }
    public class AuctionMode : BaseMode<AuctionMode>
    {
        /// <summary>
        /// Update codes raised to listeners; EventCode below gives some of them other names.
        /// </summary>
        public const int UPDATE_AUCTION_INFO = 0;
        public const int UPDATE_MY_STALL = 1;
        public const int UPDATE_SELL_INFO = 2;
        public const int UPDATE_ATTENTION_INFO = 3;
        public const int UPDATE_RECORD_INFO = 4;
        public const int UPDATE_SCREENING_INFO = 5;
        public const int UPDATE_SELL_ID = 6;
        public const int UPDATE_ATTENTION = 7;
        public const int UPDATE_BUY_SUCCESS = 8;
        public const int UPDATE_SELL_SUCCESS = 9;
        public const int UPDATE_SEARCH = 10;
        public const int UPDATE_OFF_STALL = 11;
        public const byte UPDATE_BUY_LIMIT = 12;

        public byte pageCur;
        public byte pageSum;
        public List<PCustomDataType.PAuctionHouse> listAuction;
        public List<PCustomDataType.PAuctionHouse> listMyStall;
        public List<PCustomDataType.PAuctionHouse> listAttention;
        public List<PCustomDataType.PTradeLog> listRecordBuy;
        public List<PCustomDataType.PTradeLog> listRecordSell;
        public List<PCustomDataType.PAuctionHouseType> listTypeInfo;
        public List<PCustomDataType.PAuctionHouseFilter> listScreeningInfo;
        public List<uint> listId;

        /// <summary>
        /// Evaluates to 1,296,000.
        /// </summary>
        public const uint NOT_SELL_TIME = 15 * 60 * 24 * 60;
        public uint buyGoodsId;

        private const byte QUALITY = 26;//品质

        private bool _isSetPsw;
        private string _psw;//密码

        /// <summary>
        /// Read once from LanguageManager and then cached. The password inputs are pre-filled with
        /// it, and the dialogs refuse it as a password.
        /// </summary>
        public string defaultPsw
        {
            get
            {
                return _defaultPsw ?? (_defaultPsw = LanguageManager.GetWord("AuctionMode_100"));
            }
        }
        /// <summary>
        /// Cached in the same way as defaultPsw, and shown as the error when the entered password
        /// equals defaultPsw.
        /// </summary>
        public string pswTip
        {
            get
            {
                return _pswTip ?? (_pswTip = LanguageManager.GetWord("AuctionMode_200"));
            }
        }
        public bool isSetPsw
        {
            get
            {
                return this._isSetPsw;
            }
            set
            {
                this._isSetPsw = value;
            }
        }
        public string psw
        {
            get
            {
                return this._psw;
            }
            set
            {
                this._psw = value;
            }
        }

        /// <summary>
        /// noMoreTipAuctionPswTmp holds the player's pending choice. It is copied into
        /// noMoreTipAuctionPsw only once a buy or a sell succeeds.
        /// </summary>
        public bool noMoreTipAuctionPsw;
        public bool noMoreTipAuctionPswTmp;

        private string _defaultPsw;
        private string _pswTip;
        public const int LIMIT = 8;
        /// <summary>
        /// Used with LIMIT by every password input, so a typed password is letters and digits only,
        /// at most 8 characters long.
        /// </summary>
        public const UIInput.Validation strict = UIInput.Validation.Alphanumeric;

        /// <summary>
        /// Written only by UpdateBuyLimit, which raises UPDATE_BUY_LIMIT right after storing it.
        /// </summary>
        private uint _buyLimit;
        /// <summary>
        /// 剩余可购额度
        /// </summary>
        public uint BuyLimit
        {
            get
            {
                return _buyLimit;
            }
            private set
            {
                _buyLimit = value;
            }
        }
        /// <summary>
        /// 拍卖行背包中寄售的物品，也就是要从背包中选择物品寄售
        /// </summary>
        public List<PCustomDataType.PGoods> GetEquipsSellFromBag()
        {
            // Walks every goods entry in GoodsMode. Entries with bind 1 are skipped at once; the
            // rest are kept only when bind is 0 and the item's config lists at least one
            // auction_type. Equipment is looked up in SysEquipVo and everything else in SysItemVo,
            // and an item missing from SysItemVo is left out.
            List<PCustomDataType.PGoods> equipList = new List<PCustomDataType.PGoods>();

            var iterator = Singleton<GoodsMode>.Instance.AllDic.Values.GetEnumerator();
            while (iterator.MoveNext())
            {
                if (iterator.Current.bind == 1) continue;
                if (GoodsConst.IsEquip(iterator.Current.goodsId))
                {
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(iterator.Current.goodsId);
                    if (iterator.Current.bind == 0 && vo.auction_type != null && vo.auction_type.Length > 0)
                    {
                        equipList.Add(iterator.Current);
                    }
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(iterator.Current.goodsId);
                    if (vo != null && iterator.Current.bind == 0 && vo.auction_type != null && vo.auction_type.Length > 0)
                    {
                        equipList.Add(iterator.Current);
                    }
                }
            }
            // The enumerator is disposed by hand because it is driven with MoveNext instead of
            // foreach.
            iterator.Dispose();
            return equipList;
        }

        internal void UpdateInfo(byte page, byte pageSum, List<PCustomDataType.PAuctionHouse> list)
        {
            // pageCur is clamped to the raw pageSum before pageSum is raised to at least 1. So
            // page 5 of 3 becomes 3 of 3, while page 0 of 0 becomes 0 of 1.
            pageCur = Math.Min(page, pageSum);
            this.pageSum = Math.Max(pageSum, (byte)1);

            // Keeps the caller's list itself, not a copy; the same holds for every list stored
            // below.
            listAuction = list;

            DataUpdate(UPDATE_AUCTION_INFO);
        }
        internal void UpdateMyStallInfo(List<PCustomDataType.PAuctionHouse> list)
        {
            listMyStall = list;

            DataUpdate(UPDATE_MY_STALL);
        }
        internal void UpdateSellInfo(ushort num, uint minPrice, uint maxPrice, uint avePrice,uint priceLimit)
        {
            SellVo vo = new SellVo();
            vo.num = num;
            vo.minPrice = minPrice;
            vo.maxPrice = maxPrice;
            vo.avePrice = avePrice;
            vo.priceLimit = priceLimit;

            DataUpdateWithParam(UPDATE_SELL_INFO, vo);
        }
        internal void UpdateAttentionInfo(List<PCustomDataType.PAuctionHouse> list)
        {
            listAttention = list;

            DataUpdate(UPDATE_ATTENTION_INFO);
        }
        internal void UpdateRecordInfo(List<PCustomDataType.PTradeLog> sellRecord, List<PCustomDataType.PTradeLog> buyRecord)
        {
            listRecordSell = sellRecord;
            listRecordBuy = buyRecord;

            DataUpdate(UPDATE_RECORD_INFO);
        }

        /// <summary>
        /// Empties the lists received in UpdateRecordInfo in place and then notifies, so
        /// UpdateRecordInfo must have stored them first.
        /// </summary>
        internal void ClearRecord()
        {
            listRecordSell.Clear();
            listRecordBuy.Clear();

            DataUpdate(UPDATE_RECORD_INFO);
        }

        internal void UpdateScreeningInfo(List<PCustomDataType.PAuctionHouseType> typeInfo, List<PCustomDataType.PAuctionHouseFilter> screeningInfo)
        {
            listTypeInfo = typeInfo;
            listScreeningInfo = screeningInfo;

            DataUpdate(UPDATE_SCREENING_INFO);
        }
        internal void UpdateSellIds(List<uint> list)
        {
            listId = list;
            DataUpdate(UPDATE_SELL_ID);
        }
        /// <summary>
        /// Overload of the list version above. It reports one item's attention change as a payload
        /// and leaves listAttention as it is.
        /// </summary>
        internal void UpdateAttentionInfo(uint itemId, byte type)
        {
            AttentionVo vo = new AttentionVo();
            vo.itemId = itemId;
            vo.type = type;

            DataUpdateWithParam(UPDATE_ATTENTION, vo);
        }
        internal void BuySuccess()
        {
            // Listeners are notified before the pending no-more-tip choice is made permanent, so
            // during UPDATE_BUY_SUCCESS they still see the earlier noMoreTipAuctionPsw.
            DataUpdate(UPDATE_BUY_SUCCESS);
            if (noMoreTipAuctionPswTmp)
            {
                noMoreTipAuctionPsw = true;
            }
        }
        internal void SellSuccess()
        {
            // Same order as in BuySuccess: listeners run before the flag is promoted.
            DataUpdate(UPDATE_SELL_SUCCESS);
            if (noMoreTipAuctionPswTmp)
            {
                noMoreTipAuctionPsw = true;
            }
        }

        internal void UpdateSearchInfos(byte tag, byte type, byte subType, byte filter, List<PCustomDataType.PAuctionHouse> list)
        {
            SearchVo vo = new SearchVo();
            vo.type = type;
            vo.filter = filter;
            vo.items = list;
            vo.tag = tag;
            vo.subType = subType;
            DataUpdateWithParam(UPDATE_SEARCH, vo);
        }

        internal void OffStallSuccess()
        {
            DataUpdate(UPDATE_OFF_STALL);
        }

        internal void UpdateBuyLimit(uint num)
        {
            BuyLimit = num;
            DataUpdate(UPDATE_BUY_LIMIT);
        }

        public enum AttentionType : byte
        {
            Attention = 1,
            Cancel = 2,
        }

        public enum Tag : int
        {
            Buy = 1,
            Publicity = 2
        }

        public enum GoodsStatus : byte
        {
            Forsale = 1, // 在售
            Off = 2, // 撤架
        }

        public enum Opr : byte
        {
            On = 0, // 寄售
            Off = 1, // 撤架
            OnAgain = 2, // 再次上架
            /// <summary>
            /// Alias with the same value as On, which is 0.
            /// </summary>
            Sell = On,
        }

        /// <summary>The views' names of the update codes.</summary>
        public enum EventCode
        {
            SEARCH = UPDATE_AUCTION_INFO,
            GETSELLINFO = UPDATE_SELL_INFO,
            ATTENTION = UPDATE_ATTENTION_INFO,
            SCREENING = UPDATE_SCREENING_INFO,
            MEPROPERTY = UPDATE_SELL_ID,
            SEARCH_QUERY = UPDATE_SEARCH,
        }
    }
    /// <summary>
    /// Dialog for setting a new auction password. Both inputs start as defaultPsw and accept at
    /// most LIMIT alphanumeric characters, and confirm passes the password to
    /// AuctionControl.requestSetPsw.
    /// </summary>
    class AuctionPasswordSetting : BaseView<AuctionPasswordSetting>
    {
        private UIInput input1;
        private UIInput input2;
        
        public override string url
        {
            get
            {
                return "UI/Auction/AuctionPasswordSetting.assetbundle";
            }
        }

        /// <summary>
        /// The three dialogs here all return true for isDestroy and use MiddleLayer.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };
            FindInChild<Button>("confirm").onClick = (go) =>
            {
                onConfirm(null);
            };
            input1 = FindInChild<UIInput>("inp_1");
            input2 = FindInChild<UIInput>("inp_2");
            input1.value = input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
            input1.characterLimit = input2.characterLimit = AuctionMode.LIMIT;
            input1.validation = input2.validation = AuctionMode.strict;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: the trimmed inputs must match, be at
        /// least 6 characters long, and differ from defaultPsw. With LIMIT at 8, an accepted
        /// password has 6 to 8 characters. The view closes only after the request is sent.
        /// </summary>
        private void onConfirm(GameObject go)
        {
            string input1Val = input1.value.Trim();
            string input2Val = input2.value.Trim();
            if (input1Val != input2Val)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_100")); // 两次输入的密码不一致
                return;
            }
            if (input1Val.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200")); // 密码不能少于6位
                return;
            }
            if (input1Val == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
                return;
            }
            Singleton<AuctionControl>.Instance.requestSetPsw(input1Val);
            CloseView();
        }
    }

    /// <summary>
    /// Dialog for removing the password: one input with the same length and default checks as
    /// setting one, then AuctionControl.requestCancelPsw.
    /// </summary>
    class AuctionPswCancel : BaseView<AuctionPswCancel>
    {
        private UIInput input2;

        
        public override string url
        {
            get
            {
                return "UI/Auction/AuctionPswCancel.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            input2 = FindInChild<UIInput>("inp_2");
            input2.characterLimit = AuctionMode.LIMIT;
            input2.validation = AuctionMode.strict;

            input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
            FindInChild<Button>("confirm").onClick = (go) =>
            {
                onConfirm(null);
            };
        }

        private void onConfirm(GameObject go)
        {
            string input2Val = input2.value.Trim();
            // With only one input there is no match check. A 5-character entry fails here, and an
            // untouched default fails at the next check.
            if (input2Val.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200")); // 密码不能少于6位
                return;
            }
            if (input2Val == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
                return;
            }
            Singleton<AuctionControl>.Instance.requestCancelPsw(input2Val);
            CloseView();
        }
    }

    /// <summary>
    /// Lets the player choose between changing and removing the password; both buttons share one
    /// handler.
    /// </summary>
    class AuctionPswChange : BaseView<AuctionPswChange>
    {
        public override string url
        {
            get
            {
                return "UI/Auction/AuctionPswChange.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        private Button btn1;
        private Button btn2;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            btn1 = FindInChild<Button>("btn_update");
            btn2 = FindInChild<Button>("btn_cancel");
            btn1.onClick = btn2.onClick = onConfirm;
        }

        private void onConfirm(GameObject go)
        {
            // The handler tells the buttons apart by the sender's GameObject. btn_update opens
            // AuctionPswModify, any other sender opens AuctionPswCancel, and this chooser then
            // closes itself.
            if(go == btn1.gameObject)
            {
                Singleton<AuctionPswModify>.Instance.OpenView();
            }
            else
            {
                Singleton<AuctionPswCancel>.Instance.OpenView();
            }
            CloseView();
        }
    }


}
