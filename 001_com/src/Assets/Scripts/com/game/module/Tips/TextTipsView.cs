/*
 * Shows a plain-text tip popup on the top UI layer with an alpha show tween. A caller passes text,
 * a popup rule and a click position to openView, which stores them and opens the view. Init wires
 * the mask and close button to CloseView. After opening, the text is applied, the close button
 * appears only for manual popups, and a one-frame-delayed coroutine pins that button to the
 * background's corner and then runs the base self-adaptive layout, which reads its size from the
 * background sprite.
 */
using System.Collections;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Tips;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.u3d.bases.debug;

namespace Assets.Scripts.com.game.module.Tips
{
    class TextTipsView : BaseView<TextTipsView>
    {
        public override string url
        {
            get { return "UI/Tips/TextTips/TextTipsView.assetbundle"; }
        }

        private ViewLayer _layerType = ViewLayer.TopUILabyer;
        public override ViewLayer layerType
        {
            get { return _layerType; }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }

        public override ShowTweenType isShowTween
        {
            get
            { return ShowTweenType.ALPHA; }
        }

        private UILabel lblContent;
        private Button btnClose;
        private UISprite tipsbg;
        /// <summary>
        /// Holds the text between openView and HandleAfterOpenView; it starts empty, so a view
        /// opened without openView shows no text.
        /// </summary>
        string content = string.Empty;

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) =>
            {
                CloseView();
            };

            lblContent = FindInChild<UILabel>("content");
            btnClose = FindInChild<Button>("btn_close");
            tipsbg = FindInChild<UISprite>("content/background");
            btnClose.onClick += (GameObject go) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            lblContent.text = content;
            // The close button is shown only under B_ManualRule; other rules hide it.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            CoroutineManager.StartCoroutine(DelayAdaptive(), true);
        }

        private IEnumerator DelayAdaptive()
        {
            // Yielding a plain value waits one frame; the view may be closed or destroyed
            // meanwhile, so it is checked before anything is touched.
            yield return 1;
            if (gameObject == null || !IsOpened)
                yield break;
            // Puts the button near the background's top-right corner. UISprite sizes are ints, so
            // halves truncate: width 401, height 200 gives (187, 85, 0).
            btnClose.transform.localPosition = new Vector3(tipsbg.width / 2 - 13,
                tipsbg.height / 2 - 15, 0);
            SelfAdaptive();
        }

        public void openView(string text, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            // The rule and text must be stored before OpenView, because HandleAfterOpenView reads
            // both.
            popupRule = rule;
            content = text;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
