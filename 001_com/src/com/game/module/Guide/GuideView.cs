using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide
{
    /// <summary>
    /// The guide's highlight: points at the control a guide step waits for, with the step's tip.
    /// Buttons the main view moved while the guide was up are queued in moveButtons and put in
    /// place when the guide closes.
    /// </summary>
    public class GuideView : BaseView<GuideView>
    {
        private UILabel labTip;
        private GameObject arrow;
        private Transform guideItem;
        private string tip;

        /// <summary>A forced step: nothing but the highlighted control may be used.</summary>
        public bool bForce;

        public Dictionary<GameObject, Vector3> moveButtons = new Dictionary<GameObject, Vector3>();

        public override string url
        {
            get { return "UI/Guide/GuideView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            labTip = FindInChild<UILabel>("tip/label");
            arrow = FindChild("arrow");
        }

        /// <summary>Shows the tip at target (no target: the tip alone).</summary>
        public void OpenGuide(Transform target, string guideTip)
        {
            guideItem = target;
            tip = guideTip;
            OpenView();
        }

        public Transform GetGuideItemTf()
        {
            return guideItem;
        }

        protected override void HandleAfterOpenView()
        {
            labTip.text = tip;
            arrow.SetActive(guideItem != null);
            if (guideItem != null)
            {
                arrow.transform.position = guideItem.position;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            foreach (KeyValuePair<GameObject, Vector3> button in moveButtons)
            {
                button.Key.transform.localPosition = button.Value;
            }
            moveButtons.Clear();
            guideItem = null;
        }
    }
}
