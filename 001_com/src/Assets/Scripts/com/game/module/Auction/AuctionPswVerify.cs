/*
 * Asks the player for the auction password before an action continues. A caller opens it through
 * OpenView(callBack). On a valid confirm, the password and the state of the toggle under notTips
 * are stored in AuctionMode, the callback runs, and the view closes.
 */
using com.game.module.test;
using UnityEngine;
using com.game.utils;
using PCustomDataType;
using System;
using com.game.manager;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Auction;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswVerify: BaseView<AuctionPswVerify>
    {
        public override string url { get {return "UI/Auction/AuctionPswVerify.assetbundle"; } }
        public override bool isDestroy
        {
            get{
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get{
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o)=>{CloseView();};
            FindInChild<Button>("confirm").onClick = onConfirm;
            input2 = FindInChild<UIInput>("inp_2");
            input2.characterLimit = 8;
            input2.validation = UIInput.Validation.Alphanumeric;
            input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
        }

        private void onConfirm(GameObject go)
        {
            string o = input2.value.Trim();
            // These are the same rules the modify view uses: at least six characters and not the
            // default password. Nothing is stored when either check fails.
            if(o.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
                return;
            }
            if(o == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
                return;
            }
            // These values are stored before the callback runs, so the callback can read the
            // entered password and the toggle value from AuctionMode.
            Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = FindInChild<UIToggle>("notTips/ckb_danxuan_gou").value;
            Singleton<AuctionMode>.Instance.psw = o;
            if(callBack != null)
            {
                callBack();
            }
            CloseView();
        }
        /// <summary>
        /// Stores the callback first, so it is already in place when the base OpenView shows the
        /// view and the confirm button can invoke it.
        /// </summary>
        public void OpenView(EventDelegate.Callback callBack)
        {
            this.callBack = callBack;
            OpenView();
        }

        UIInput input2;
        EventDelegate.Callback callBack;
    }
}
