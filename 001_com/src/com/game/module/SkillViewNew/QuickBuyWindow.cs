/*
 * Pop-up for buying a quantity of whatever a QuickBuyVo describes; the caller opens it with
 * OpenView(vo, callback), and the callback gets the vo with num and priceTotal filled in when the
 * player confirms. The plus and minus buttons step vo.num by addQuantity, and UpdateCost redraws
 * the count and the total, turning the total red when the player's money of vo.priceType is short.
 * The RoleMode handler added in RegisterUpdateHandler calls UpdateCost again on fortune updates,
 * so the colour follows money changes.
 */
using System;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;

namespace com.game.module.SkillViewNew
{
    public class QuickBuyWindow : BaseView<QuickBuyWindow>
    {
        private Button btn_buy;
        private UILabel lab_value;
        private Button btn_close;
        private Button btn_a;
        private UILabel lab_num;
        private Button btn_d;
        private UILabel lab_title;
        private UILabel lab_desc;
        private UISprite sp_priceIcon;
        
        /// <summary>
        /// Set by OpenView; num and priceTotal are changed here and the vo is then passed to
        /// OnBuyFunc.
        /// </summary>
        private QuickBuyVo vo;
        private Action<QuickBuyVo> OnBuyFunc;

        public override string url
        {
            get { return "UI/Role/QuickBuyWindow.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }
        
        protected override void Init()
        {
            btn_buy = FindInChild<Button>("btn_buy");
            lab_value = FindInChild<UILabel>("need/value");
            btn_close = FindInChild<Button>("btn_close");
            btn_a = FindInChild<Button>("num/btn_a");
            lab_num = FindInChild<UILabel>("num/lab_num");
            btn_d = FindInChild<Button>("num/btn_d");
            lab_title = FindInChild<UILabel>("title/label");
            lab_desc = FindInChild<UILabel>("desc");
            sp_priceIcon = FindInChild<UISprite>("need/icon");

            btn_a.onClick = OnAddBtn;
            btn_d.onClick = OnDelBtn;
            btn_buy.onClick = OnBuyClick;
            btn_close.onClick = e => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            lab_title.text = vo.title;
            lab_desc.text = vo.desc;
            // Diam_Bind_First gets one icon, and every other money type gets the other.
            sp_priceIcon.spriteName =
                vo.priceType == StoreShopConst.MoneyType.Diam_Bind_First ? "icon_bz_1" : "icon_yb_1";
            UpdateCost();
        }

        public void OpenView()
        {
            // This overload opens nothing; only the two-argument OpenView sets the vo and callback
            // that the view reads.
            Debug.LogError("OpenView必须传入QuickBuyVo");
        }

        public void OpenView(QuickBuyVo vo, Action<QuickBuyVo> callback)
        {
            // Both are stored before base.OpenView so HandleAfterOpenView and the buttons find
            // them set.
            OnBuyFunc = callback;
            this.vo = vo;
            
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += OnMoneyUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= OnMoneyUpdate;
        }

        private void OnMoneyUpdate(object sender, int code)
        {
            // Other RoleMode data update codes are ignored.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                UpdateCost();
            }
        }

        private void OnAddBtn(GameObject go)
        {
            // maxNum -1 means no cap: with maxNum 25, num 20 and addQuantity 10, num becomes 30
            // and is clamped to 25.
            vo.num += vo.addQuantity;
            if (vo.num > vo.maxNum && vo.maxNum != -1)
            {
                vo.num = vo.maxNum;
            }
            UpdateCost();
        }

        private void OnDelBtn(GameObject go)
        {
            // Steps down by addQuantity, but by 1 once num is at or below one step: num 25 with a
            // step of 10 gives 15, num 10 gives 9, and num 0 goes to -1 and is clamped to 0.
            var delNum = vo.addQuantity;
            if (vo.num <= vo.addQuantity)
            {
                delNum = 1;
            }
            vo.num -= delNum;
            if (vo.num < 0)
            {
                vo.num = 0;
            }
            UpdateCost();
        }

        private void UpdateCost()
        {
            lab_num.text = vo.num.ToString();
            // Total is num times price cast to ulong; for example, 3 at 20 gives 60, and the label
            // turns red if the player has less than that in priceType money.
            vo.priceTotal = (ulong) (vo.num * vo.price);
            lab_value.text = vo.priceTotal.ToString();
            var currency = MeVo.instance.GetMoneyByType(vo.priceType);
            if (currency < vo.priceTotal)
            {
                lab_value.color = ColorConst.red;
            }
            else
            {
                lab_value.color = ColorConst.WHITE_COLOR;
            }
        }

        private void OnBuyClick(GameObject go)
        {
            // A quantity of zero closes the window without calling the callback.
            if (vo.num == 0)
            {
                CloseView();
                return;
            }

            // No balance check runs here for Diamond; for any other type gold is compared with
            // priceTotal, and a shortfall opens panel 140 and leaves the window open.
            if (vo.priceType == StoreShopConst.MoneyType.Diamond)
            {
            }
            else if (MeVo.instance.gold < vo.priceTotal)
            {
                Singleton<CommonMode>.Instance.OpenPanel(140);
                return;
            }

            // The callback runs before the window closes.
            OnBuyFunc(vo);
            CloseView();
        }
    }
}
