/*
 * Shows a quick-purchase dialog for one goods id and reports the chosen quantity through a
 * callback. Open stores the goods, maximum count, unit price, currency and callback, seeds the
 * quantity and auto-buy flag, then opens the base view, and HandleAfterOpenView fills in the name,
 * icons, description and bag count from the data tables. The buyNum property clamps every change
 * to the range 1 to count and refreshes the quantity and total-cost labels. The minus, plus and
 * plus-ten buttons cancel auto-buy. While auto-buy is on, Update counts down five seconds and then
 * buys as if the button had been pressed.
 */
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.utils;
using com.game.data;
using UnityEngine;
using com.game.consts;

namespace Assets.Scripts.com.game.module.FastBuy
{
    class FastBuyView : BaseView<FastBuyView>
    {
        /// <summary>
        /// Receives the quantity to buy, already clamped by buyNum, when the player confirms or the
        /// auto-buy countdown runs out.
        /// </summary>
        public delegate void BuyCallBack(ushort num);

        public ItemContainer item;

        private UILabel labelName;

        private UILabel labelHave;

        private UILabel labelDesc;

        private UILabel labelNeed;

        private UILabel labelPrice;

        private UILabel labelInput;

        private UILabel labelAutoBuy;

        private uint goodsId;

        private uint price;

        private ushort _buyNum;

        /// <summary>
        /// The most the player can buy, and the upper clamp for buyNum; Open narrows the caller's
        /// uint to ushort.
        /// </summary>
        private ushort count;

        private bool _isAutoBuy;

        private FastBuyView.BuyCallBack buyCallBack;

        private StoreShopConst.MoneyType priceType;

        private UISprite iconPrice;

        private UISprite iconNeed;

        /// <summary>
        /// A Time.time deadline for auto-buy; every assignment to IsAutoBuy, true or false, moves
        /// it five seconds past the current time.
        /// </summary>
        private float autoBuyTime;

        public override string url
        {
            get
            {
                return "UI/FastBuy/FastBuyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 140;
            }
        }

        private bool IsAutoBuy
        {
            get
            {
                return _isAutoBuy;
            }
            set
            {
                _isAutoBuy = value;
                // Because every assignment resets the deadline, setInfo's reassignment after
                // opening restarts the countdown at a full five seconds.
                autoBuyTime = Time.time + 5f;
                // The labels may not be found yet when Open assigns this, so the text update is
                // skipped and setInfo repeats the assignment later.
                if (labelAutoBuy != null)
                {
                    if (_isAutoBuy)
                    {
                        labelAutoBuy.text = string.Format(LanguageManager.GetWord("FastBuyView_100"), 5);
                    }
                    else
                    {
                        labelAutoBuy.text = LanguageManager.GetWord("FastBuyView_200");
                    }
                }
            }
        }

        private ushort buyNum
        {
            get
            {
                return _buyNum;
            }
            set
            {
                _buyNum = value;
                // A ushort cannot go negative, so this catches 0: onReduce at 1 yields 0, which is
                // raised back to 1. The upper clamp runs second, so with a count of 0 the result
                // is 0, and onBuy treats that as nothing to buy. Example: with count 7 and buyNum
                // 3, onAddTen gives 13, which is clamped to 7.
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                if (_buyNum > count)
                {
                    _buyNum = count;
                }
                // Only labelInput is tested; labelNeed is found in the same Init and is taken to
                // be present with it.
                if (labelInput != null)
                {
                    labelInput.text = _buyNum + "/" + count;
                    // Total cost is quantity times unit price, e.g. 3 at 20 shows 60.
                    labelNeed.text = (_buyNum * price) + "";
                }
            }
        }

        protected override void Init()
        {
            item = NGUITools.FindChild(gameObject, "window/item").AddComponent<ItemContainer>().initContainer();
            labelName = FindInChild<UILabel>("window/name");
            labelHave = FindInChild<UILabel>("window/hav");
            labelDesc = FindInChild<UILabel>("window/desc");
            labelNeed = FindInChild<UILabel>("window/need/value");
            labelPrice = FindInChild<UILabel>("window/price/value");
            labelInput = FindInChild<UILabel>("window/num/input");
            labelAutoBuy = FindInChild<UILabel>("window/btn_buy/label");
            iconPrice = FindInChild<UISprite>("window/price/icon");
            iconNeed = FindInChild<UISprite>("window/need/icon");
			
            FindInChild<Button>("window/btn_close").onClick = o => CloseView();
            FindInChild<Button>("window/btn_buy").onClick = onBuy;
            FindInChild<Button>("window/num/btn_d").onClick = onReduce;
            FindInChild<Button>("window/num/btn_a").onClick = onAdd;
            FindInChild<Button>("window/num/btn_m").onClick = onAddTen;
        }

        public void Open(uint goodsId, uint count, uint price, StoreShopConst.MoneyType type, BuyCallBack buyCallBack, byte autoBuyCount = 0)
        {
            this.goodsId = goodsId;
            // count must be stored before buyNum below, because the buyNum setter clamps against
            // it.
            this.count = (ushort)count;
            this.price = price;
            this.priceType = type;
            this.buyCallBack = buyCallBack;
            // Goes through the clamp, so an autoBuyCount of 0 still starts the quantity at 1.
            this.buyNum = autoBuyCount;
            // Any nonzero autoBuyCount turns on the five-second auto-purchase.
            IsAutoBuy = autoBuyCount > 0;
            // Calls the base directly because this class's own parameterless OpenView override
            // does nothing, which makes Open the path that shows the view.
            base.OpenView();
        }

        public override void OpenView()
        {
        }

        private void setInfo()
        {
            // Reassigning both properties to their current values pushes the stored state into
            // labels that now exist.
            buyNum = _buyNum;
            IsAutoBuy = _isAutoBuy;
           
            item.setGoods(goodsId, 0, false , 0);
            item.setItemCount(1, true);
            item.updateGoodsSprite(true);
            string name;
            string desc;
            int color;
            // Equipment and ordinary items live in different data tables, so the name, description
            // and quality color come from whichever table applies.
            if (GoodsConst.IsEquip(goodsId))
            {
                SysEquipVo equip = BaseDataMgr.instance.getEquipVo(goodsId);
                name = equip.name;
                desc = equip.desc;
                color = equip.color;
            }
            else
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                name = item.name;
                desc = item.desc;
                color = item.color;
            }
            labelName.text = name;
            // color is 1-based, hence the minus one when indexing ColorUtils.colors.
            labelName.color = ColorUtils.colors[color - 1];
            labelPrice.text = price + "";
            string moneyIconName = StoreShopConst.getMoneyIconByMoneyType(priceType); 
            iconPrice.spriteName = iconNeed.spriteName = moneyIconName;
            // The bag count sits between two localized words, and each part is wrapped in NGUI
            // [rrggbb]...[-] color tags.
            labelHave.text = string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_100"))
                + string.Format("[09C600]{0}[-]", Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1).ToString())
                + string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            labelDesc.text = desc;
        }

        protected override void HandleAfterOpenView()
        {
            setInfo();
        }

        private void onBuy(GameObject go)
        {
            // Switched off first so that Update stops counting and cannot call onBuy again.
            IsAutoBuy = false;

            CloseView();
            // CloseView runs before the callback; a null callback or a quantity of 0 (possible
            // only when count is 0) skips the purchase.
            if (buyCallBack != null && _buyNum != 0)
            {
                buyCallBack(_buyNum);
            }
        }

        private void onAdd(GameObject go)
        {
            buyNum++;
            // Any manual change to the quantity cancels the auto-purchase.
            IsAutoBuy = false;
        }

        private void onReduce(GameObject go)
        {
            buyNum--;
			IsAutoBuy = false;
        }

        private void onAddTen(GameObject go)
        {
            buyNum += 10;
            IsAutoBuy = false;
        }

        public override void Update()
        {
            if (IsAutoBuy)
            {
                float lastTime = autoBuyTime - Time.time;
                // Unity's object truth test: bails out if the label was never found or has been
                // destroyed.
                if (!labelAutoBuy)
                {
                    return;
                }
                if (lastTime > 0)
                {
                    // The cast truncates and adding one rounds up, so 4.3 seconds left shows 5 and
                    // 0.2 shows 1.
                    labelAutoBuy.text = string.Format(LanguageManager.GetWord("FastBuyView_100"), (uint)lastTime + 1);
                }
                else
                {
                    // The countdown has run out, so the current quantity is bought exactly as a
                    // click would buy it; the null argument is not read.
                    onBuy(null);
                }

            }
        }
    }
}
