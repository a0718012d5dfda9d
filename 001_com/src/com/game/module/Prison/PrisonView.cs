/*
 * Collects a short text entry from the player and sends it to the server through
 * PrisonControl.Send3_12. Init hooks a change handler that strips spaces and newlines as the
 * player types. HandleAfterOpenView caps the entry at 7 characters. On OK, an empty entry or one
 * the chat filter flags is rejected with a message and the view stays open. Otherwise a waiting
 * view opens before the request is sent and this view closes, and the waiting view is left for
 * other code to close.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using System;
using UnityEngine;

namespace com.game.module.Prison
{
    class PrisonView : BaseView<PrisonView>
    {
        private UIInput input = null;
        private Button btn_ok = null;
        private UILabel lab_title = null;
        public override string url
        {
            get
            {
                return "UI/Prison/PrisonView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 284;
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
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }


        protected override void Init()
        {
            // 关闭按钮
            FindInChild<Button>("btn_close").onClick = (obj) =>
            {
                CloseView();
            };
            input = FindInChild<UIInput>("input");
            input.onChange.Add(new EventDelegate(LimitSpecialChar));
            btn_ok = FindInChild<Button>("btn_ok");
            this.btn_ok.onClick = OnOk;
            lab_title = FindInChild<UILabel>("diban/lab_title");
            // The title text is the name of goods entry 100062 in the base data tables.
            this.lab_title.text = BaseDataMgr.instance.getGoodsVo(100062).name;
        }

        /// <summary>
        /// Rewrites input.value on each change with every space and newline removed, e.g. "a b\nc"
        /// becomes "abc". Tabs and other whitespace are kept.
        /// </summary>
        private void LimitSpecialChar()
        {
            var tmp = input.value;
            tmp = tmp.Replace(" ", string.Empty);
            tmp = tmp.Replace("\n", string.Empty);
            input.value = tmp;
        }
        protected override void HandleAfterOpenView()
        {
            // The cap of 7 characters is set after the view opens, replacing whatever limit the
            // input had before.
            int max = 7;
            input.characterLimit = max;
        }

        private void OnOk(GameObject obj)
        {
            // The empty check comes before the filter check, so an empty entry shows only the
            // first message.
            if (StringUtils.isEmpty(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("ChangeNameView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.ContainsFilterName(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("RoleCreateView_700"), MessageManager.ShowType.NORMAL);
                return;
            }
                //显示等待界面，关闭界面
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
            Singleton<PrisonControl>.Instance.Send3_12(input.value);
            CloseView();

        }
    }
}
