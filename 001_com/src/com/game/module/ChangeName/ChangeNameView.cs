/*
 * Dialog for entering a new role or pet name, which hands the result to a callback given by
 * whoever opens it. OpenView stores the callback, mode and price before opening.
 * HandleAfterOpenView then uses them to set the titles, the length limit and the price label. The
 * input is cleaned on each change, and OK passes the name on only after the empty and
 * filtered-word checks.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;
using com.game.module.main;
using Com.Game.Utils;
using com.game.Public.Confirm;
using Com.Game.Module.Chat;

namespace com.game.module.ChangeName
{
    class ChangeNameView : BaseView<ChangeNameView>
    {
        private UILabel title1;
        private UILabel title2;
        private UIInput input;
        private Button btn_ok;
        private UILabel lab_Money;
        private UInt64 showMoney;
        private ChangeNameCallBack callback;
        private ChangeNameType type;

        public override string url
        {
            get
            {
                return "UI/ChangeName/ChangeNameView.assetbundle";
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
            get { return ViewLayer.HighLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
                {
                    CloseView();
                };


            title1 = this.FindInChild<UILabel>("title1");
            title2 = this.FindInChild<UILabel>("title2");
            input = this.FindInChild<UIInput>("input");
            input.onChange.Add(new EventDelegate(LimitSpecialChar));
            btn_ok = this.FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;

            lab_Money = this.FindInChild<UILabel>("money");
        }

        /// <summary>
        /// Strips spaces and line breaks on every edit, so "Ab c" becomes "Abc".
        /// </summary>
        private void LimitSpecialChar()
        {
            string str = input.value;
            str = str.Replace(" ", string.Empty);
            str = str.Replace("\n", string.Empty);
            input.value = str;
        }

        /// <summary>
        /// Pet names are limited to 5 characters and role names to 7, and the same limit is shown
        /// in the hint text. The price label appears only when showMoney is non-zero.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(lab_Money, showMoney != 0);
            lab_Money.text = showMoney.ToString();

            int limit = 7;
            if(type == ChangeNameType.pet)
            {
                limit = 5;
                title1.text = LanguageManager.GetWord("ChangeNameControl_400");
            }
            else
            {
                title1.text = LanguageManager.GetWord("ChangeNameView_200");
            }

            input.characterLimit = limit;
            title2.text = string.Format(LanguageManager.GetWord("ChangeNameView_300"), limit);
        }

        /// <summary>
        /// An empty name, or one caught by the chat name filter, shows a message and leaves the
        /// dialog open. Otherwise the name goes to the callback, if one was given.
        /// </summary>
        private void OnOk(GameObject obj)
        {
            if(StringUtils.isEmpty(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("ChangeNameView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            else if (Singleton<ChatView>.Instance.ContainsFilterName(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("RoleCreateView_700"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (callback != null)
                callback(input.value);
        }

        /// <summary>
        /// The fields are set before OpenView because HandleAfterOpenView reads them. showMoney
        /// defaults to 0, which hides the price label.
        /// </summary>
        public void OpenView(ChangeNameCallBack callback, ChangeNameType _type, UInt64 showMoney = 0)
        {
            this.callback = callback;
            this.type = _type;
            this.showMoney = showMoney;

            OpenView();
        }
    }
}
