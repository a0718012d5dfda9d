/*
 * Shows a prompt that reports the player's current Evil value in red and offers to leave the
 * current copy. Init wires both buttons and fills the label once, when the view is built. OnOk
 * sends the quit request only while Evil is below 200, and closes the view in every case.
 */
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.game.module.Prison
{
    class PrisonMessageView : BaseView<PrisonMessageView>
    {
        private UILabel lab_txt = null;
        private Button btn_ok = null;

        public override string url
        {
            get
            {
                return "UI/Prison/PrisonMessageView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 285;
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
            lab_txt = FindInChild<UILabel>("lab_txt");
            btn_ok = FindInChild<Button>("btn_ok");
            this.btn_ok.onClick = OnOk;
            // OK is clickable only while Evil is below 200. OnOk repeats the same test before
            // quitting, so a click at 200 or more only closes the view.
            this.btn_ok.isEnabled = MeVo.instance.Evil < 200;
            // The localized format string gets the Evil value, already wrapped by
            // ColorConst.RedText, as its first argument.
            this.lab_txt.text = string.Format(LanguageManager.GetWord("PrisonMessageView_100"), ColorConst.RedText(MeVo.instance.Evil.ToString()));
        }

        protected override void HandleAfterOpenView()
        {
            
        }
        void OnOk(GameObject obj)
        {
            if (MeVo.instance.Evil < 200)
            {
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            }
            CloseView();
        }
    }
}
