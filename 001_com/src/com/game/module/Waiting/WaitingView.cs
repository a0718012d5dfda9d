/*
 * Shows a waiting overlay with two rings spinning in opposite directions, in one of three modes
 * kept in openType: plain spinner (OpenView, 1), mask-click callback (OpenView2, 2) and tip text
 * (OpenTip, 3). Each open method sets the mode and then calls base.OpenView, after which
 * HandleAfterOpenView shows or hides the rings and tips and records lastOpenTime. While the inner
 * ring is active, Update spins both rings and closes the view once _autoCloseTime seconds have
 * passed since that time. DelayOpenView disables buttons and opens the spinner half a second later
 * only if CloseView has not run in between. CloseView re-enables those buttons.
 */
namespace Com.Game.Module.Waiting
{
    using com.game.module.test;
    using UnityEngine;

    public class WaitingView : BaseView<WaitingView>
    {
        /// <summary>
        /// Run by the second mask click in mode 2, then cleared, so it fires at most once per
        /// OpenView2.
        /// </summary>
        private ClickCallback callback;
        /// <summary>
        /// Seconds after lastOpenTime before Update closes the view: 10 by default, 60 when
        /// OpenView is called with autoClose false. CloseView resets it to 10.
        /// </summary>
        private float _autoCloseTime = 10f;
        private float _currentRotation;
        private string _txt;
        public com.game.manager.AssetBundleLoader loadProcess;
        /// <summary>
        /// Set by DelayOpenView and cleared by CloseView. CheckWaitingShow opens the spinner only
        /// while it is true.
        /// </summary>
        public bool bReceiving;
        /// <summary>
        /// 1 = spinner, 2 = mask callback, 3 = tip. It is read by HandleAfterOpenView and
        /// onMaskClick.
        /// </summary>
        private int openType = 1;
        private float lastOpenTime;
        /// <summary>
        /// Buttons disabled by the latest DelayOpenView call. They are re-enabled and dropped on
        /// close.
        /// </summary>
        public Button[] curButton;
        private GameObject nei;
        private GameObject wai;
        private UILabel tips;
        private UILabel content;
        protected override void Init()
        {
            this.nei = this.FindChild("Waiting_nei");
            this.wai = this.FindChild("Waiting_wai");
            this.content = base.FindInChild<UILabel>("content");
            this.tips = base.FindInChild<UILabel>("tips");
            this.tips.gameObject.SetActive(false);
            UIWidgetContainer script = base.FindInChild<UIWidgetContainer>("mask");
            script.onClick = new UIWidgetContainer.VoidDelegate(this.onMaskClick);
            this._currentRotation = 0f;
        }

        /// <summary>
        /// Acts only in mode 2. The first click reveals the tips label, and a later click runs the
        /// callback once.
        /// </summary>
        private void onMaskClick(GameObject temp)
        {
            if (this.openType == 2)
            {
                if (!this.tips.gameObject.activeSelf)
                {
                    this.tips.gameObject.SetActive(true);
                }
                else if (this.callback != null)
                {
                    this.callback();
                    this.callback = null;
                }
            }
        }

        public override void Update()
        {
            // In mode 2 the inner ring is hidden, so neither spinning nor the auto close runs
            // there.
            if (this.nei.activeInHierarchy)
            {
                // The angle grows 5 degrees per frame, so the spin speed follows the frame rate.
                // Opposite axes turn the rings in opposite directions.
                this._currentRotation += 5f;
                this.nei.transform.rotation = Quaternion.AngleAxis(this._currentRotation, Vector3.forward);
                this.wai.transform.rotation = Quaternion.AngleAxis(this._currentRotation, Vector3.back);
                // Example: opened at 3.0 s with a 10 s limit, the view closes on the first frame
                // after 13.0 s.
                if ((Time.time - this.lastOpenTime) > this._autoCloseTime)
                {
                    this.CloseView();
                }
            }
        }

        public void OpenView2(ClickCallback _callback)
        {
            this.openType = 2;
            this.callback = _callback;
            this._autoCloseTime = 10f;
            base.OpenView();
        }

        public void OpenView(bool autoClose = true, string txt = null)
        {
            this._txt = txt;
            if (autoClose)
            {
                this._autoCloseTime = 10f;
            }
            else
            {
                this._autoCloseTime = 60f;
            }
            this.openType = 1;
            base.OpenView();
        }

        /// <summary>
        /// Without a tip, the localized word WaitingView_100 is shown.
        /// </summary>
        public void OpenTip(string tip = null)
        {
            if (tip == null)
            {
                tip = LanguageManager.GetWord("WaitingView_100");
            }
            this.openType = 3;
            base.OpenView();
            this.tips.text = tip;
        }

        /// <summary>
        /// Re-enables the buttons from any earlier call before taking the new set. If CloseView
        /// runs within the 0.5 s delay, bReceiving is false and the spinner never appears.
        /// </summary>
        public void DelayOpenView(params Button[] button)
        {
            if (this.curButton != null)
            {
                foreach (Button button2 in this.curButton)
                {
                    NGUITools.SetButtonEnabled(button2, true);
                }
            }
            this.curButton = button;
            this.bReceiving = true;
            foreach (Button button3 in this.curButton)
            {
                NGUITools.SetButtonEnabled(button3, false);
            }
            vp_Timer.In(0.5f, new vp_Timer.Callback(this.CheckWaitingShow), null);
        }

        private void CheckWaitingShow()
        {
            if (this.bReceiving)
            {
                this.OpenView(true, null);
            }
        }

        /// <summary>
        /// Clearing bReceiving makes any delayed check that still fires do nothing. Null entries
        /// are skipped when buttons are re-enabled.
        /// </summary>
        public override void CloseView()
        {
            this._autoCloseTime = 10f;
            this.bReceiving = false;
            vp_Timer.CancelAll("CheckWaitingShow");
            if (this.curButton != null)
            {
                foreach (Button button in this.curButton)
                {
                    if (button != null)
                    {
                        NGUITools.SetButtonEnabled(button, true);
                    }
                }
                this.curButton = null;
            }
            base.CloseView();
        }

        /// <summary>
        /// Runs after every open and chooses which parts are visible for the current openType.
        /// Stamping lastOpenTime here starts the auto-close countdown.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.content.text = this._txt;
            if (this.openType == 3)
            {
                this.nei.SetActive(true);
                this.tips.gameObject.SetActive(true);
            }
            else if (this.openType == 2)
            {
                this.nei.SetActive(false);
                this.wai.SetActive(false);
                this.tips.gameObject.SetActive(false);
            }
            else
            {
                this.nei.SetActive(true);
                this.wai.SetActive(true);
                this.tips.gameObject.SetActive(false);
            }
            this.lastOpenTime = Time.time;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Waiting/WaitingView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override bool FirstOpen
        {
            get
            {
                return true;
            }
        }

        public delegate void ClickCallback();
    }
}
