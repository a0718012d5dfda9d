/*
 * Shows a one-off goal description over a UI effect, then fades it out and closes it.
 * showTargetView stores the text, opens the view and plays the effect named by type. When the
 * effect calls back, copyTargetDescPlayedCallback fades the panel to transparent and closes the
 * view. Each later open restores full opacity.
 */
using com.game.module.effect;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.CopyTarget
{
    public class CopyTargetView : BaseView<CopyTargetView>
    {
        private UILabel lblCopyTargetDescription; 
        private string _description;

        public override string url
        {
            get
            {
                return "UI/CopyTarget/CopyTargetDescView.assetbundle";
            }
        }

        protected override void Init()
        {
            lblCopyTargetDescription = FindInChild<UILabel>("copy_target_description");
            // Shifts the view 50 units below where it was placed.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50);
        }

        public void setDescription(string description)
        {
            _description = description;
        }

        protected override void HandleAfterOpenView()
        {
            lblCopyTargetDescription.text = _description;
            // Restores full opacity, because the fade in copyTargetDescPlayedCallback leaves the
            // panel at alpha 0 from the previous showing.
            gameObject.GetComponent<UIPanel>().alpha = 1;
        }

        public void showTargetView(string type, string desc)
        {
            // The text is stored before OpenView so it is already in place when
            // HandleAfterOpenView copies it to the label.
            setDescription(desc);
            OpenView();
            EffectMgr.Instance.CreateUIEffect(type, Vector3.zero, Singleton<CopyTargetView>.Instance.copyTargetDescPlayedCallback);
        }

        public void copyTargetDescPlayedCallback()
        {
            // Fades the panel to alpha 0 over 0.3 seconds and closes the view only when the fade
            // finishes.
            var tr = TweenAlpha.Begin(gameObject, 0.3f, 0f);
            EventDelegate.Add(tr.onFinished, () =>
            {
                Singleton<CopyTargetView>.Instance.CloseView();
            });
        }
    }
}
