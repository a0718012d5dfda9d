/*
 * Shows a retry prompt for a wild boss map inside the shared confirm dialog bundle. OpenView
 * stores an error code and a map id, HandleAfterOpenView builds the message from them, and the
 * retry button changes scene to that map.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.map;

namespace com.game.module.WildBoss
{
    class WildBossRetryView : BaseView<WildBossRetryView>
    {
        private Button btnCancel;
        private Button btnClose;
        private Button btnRetry;
        private UILabel txtLabel;
        private ushort errorCode;
        private uint mapId;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Confirm/ConfirmView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btnCancel = this.FindInChild<Button>("tanchuang1/btn_quxiao");
            btnClose = this.FindInChild<Button>("tanchuang1/btn_close");
            btnRetry = this.FindInChild<Button>("tanchuang1/btn_queding");
            txtLabel = this.FindInChild<UILabel>("tanchuang1/tip");

            btnCancel.label.text = LanguageManager.GetWord("WildBossRetryView_100");
            btnRetry.label.text = LanguageManager.GetWord("WildBossRetryView_200");

            // Cancel and close share one handler, which only closes the view.
            btnCancel.onClick = btnClose.onClick = delegate (GameObject go)
            {
                CloseView();
            };
            btnRetry.onClick = delegate (GameObject e)
            {
                // The button stays disabled for half a second, so a second click in that time does
                // nothing; the timer re-enables it only if the view is still open and its object
                // still exists.
                NGUITools.SetButtonEnabled(btnRetry, false);
                vp_Timer.In(0.5f, delegate ()
                {
                    if (IsOpened && gameObject != null)
                        NGUITools.SetButtonEnabled(btnRetry, true);
                });
                Singleton<MapMode>.Instance.changeScene(mapId);
                CloseView();
            };
        }

        public void OpenView(ushort _errorCode, uint _mapId)
        {
            // Both fields must be set before base.OpenView, because HandleAfterOpenView and the
            // retry handler read them.
            errorCode = _errorCode;
            mapId = _mapId;

            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Error code 5800 selects the _300 text and any other code selects _400; the _500 text
            // is appended in both cases.
            txtLabel.text = (errorCode == 5800 ? LanguageManager.GetWord("WildBossRetryView_300") : LanguageManager.GetWord("WildBossRetryView_400")) + LanguageManager.GetWord("WildBossRetryView_500");
        }
    }
}
