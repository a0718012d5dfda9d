/*
 * Lets the player change the auction password. Init wires the close and confirm buttons and fills
 * all three alphanumeric inputs with the mode's default password. onConfirm checks the new entry
 * and then sends the current and new password to AuctionControl before closing.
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
    class AuctionPswModify: BaseView<AuctionPswModify>
    {
        public override string url { get {return "UI/Auction/AuctionPswModify.assetbundle"; } }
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
            input1 = FindInChild<UIInput>("inp_1");
            input2 = FindInChild<UIInput>("inp_2");
            input0 = FindInChild<UIInput>("inp_0");
            // Together with the six-character minimum in onConfirm, this limits accepted passwords
            // to six to eight characters.
            input0.characterLimit = input1.characterLimit = input2.characterLimit = 8;
            input0.validation = input1.validation = input2.validation = UIInput.Validation.Alphanumeric;
            input0.value = input1.value = input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
        }

        private void onConfirm(GameObject go)
        {
            string v = input0.value.Trim();
            string n = input1.value.Trim();
            string r = input2.value.Trim();

            // The checks run in order and stop at the first failure, so a mismatch is reported
            // before any length problem. For example, new "abc123" with repeat "abc124" shows only
            // the mismatch error.
            if(n != r)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_100"));
                return;
            }
            if(n.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
                return;
            }
            // The inputs start out holding the default password, so confirming without typing a
            // new one fails either here or at the length check.
            if(n == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
                return;
            }
            // The view closes as soon as the request is sent, without waiting for a reply.
            Singleton<AuctionControl>.Instance.requestModifyPsw(v, n);
            CloseView();
        }

        UIInput input1;
        UIInput input2;
        UIInput input0;
    }
}
