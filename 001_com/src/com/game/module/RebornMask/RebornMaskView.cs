/*
 * Hosts two sub-panels, reborn and soul, inside one view and switches between them with a pair of
 * toggles. Init binds each sub-view singleton to its child object and wires the toggles so that
 * turning one on opens its panel and closes the other. While the view is open, Update polls
 * RebornMaskMode about once a second to show or hide the notice marker on each tab. On close,
 * cleanup is passed to the soul sub-view.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.RebornMask
{
    class RebornMaskView : BaseView<RebornMaskView>
    {
        private UIToggle ckb_reborn;
        private UIToggle ckb_soul;
        private GameObject hhhd_reborn;
        private GameObject hhhd_soul;
        /// <summary>
        /// Starting at -1 lets the first Update pass the one-second check at once, because
        /// realtimeSinceStartup - (-1) is at least 1.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        public override int panelID => 384;
        public override bool IsShowMoney => true;
        public override ViewLayer layerType => ViewLayer.NoneLayer;
        public override bool isDestroy => false;
        protected override void Init()
        {
            // Sub-view objects are bound before the toggle handlers below open or close them.
            Singleton<RebornMaskRebornView>.Instance.gameObject = FindChild("reborn"); 
            Singleton<RebornMaskSoulView>.Instance.gameObject = FindChild("soul");

            ckb_reborn = FindInChild<UIToggle>("right/Grid/ckb_reborn");
            ckb_reborn.onStateChange = (o) =>
            {
                // Only the switch to on is handled; the switch to off is ignored because the other
                // toggle's on-event does the opening and closing.
                if (o == true)
                {
                    Singleton<RebornMaskRebornView>.Instance.OpenView();
                    Singleton<RebornMaskSoulView>.Instance.CloseView();
                }
            };
            ckb_soul = FindInChild<UIToggle>("right/Grid/ckb_soul");
            ckb_soul.onStateChange = (o) =>
            {
                if (o == true)
                {
                    Singleton<RebornMaskRebornView>.Instance.CloseView();
                    Singleton<RebornMaskSoulView>.Instance.OpenView();
                }
            };
            // Selects the reborn tab by default.
            ckb_reborn.value = true;
 
            hhhd_reborn = FindChild("right/Grid/ckb_reborn/hhhd");
            hhhd_soul = FindChild("right/Grid/ckb_soul/hhhd");
        }

        protected override void HandleAfterOpenView()
        {
            // Only a reborn sub-view already marked open is reopened here, which refreshes it when
            // the parent view opens again.
            if (Singleton<RebornMaskRebornView>.Instance.IsOpened)
            {
                Singleton<RebornMaskRebornView>.Instance.OpenView();
            }
        }

        public override void Update()
        {
            //refresh
            if (Time.realtimeSinceStartup - this.lastUpdateDownCountTime >= 1f)
            {
                // Stamping the time before refreshing limits the tip queries to about one per
                // second of real time.
                this.lastUpdateDownCountTime = Time.realtimeSinceStartup;
                hhhd_reborn.SetActive(Singleton<RebornMaskMode>.Instance.UpdateRebornTips());
                hhhd_soul.SetActive(Singleton<RebornMaskMode>.Instance.UpdateSoulTips());
            }
        }
        protected override void HandleBeforeCloseView()
        {
            // Only the soul sub-view gets a cleanup call on close.
            Singleton<RebornMaskSoulView>.Instance.CloseSomeThing();
        }
    }
}
