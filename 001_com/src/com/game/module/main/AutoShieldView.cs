using com.game.module.test;

namespace com.game.module.main
{
    /// <summary>
    /// The screen shield put up while the hero walks by himself to what the player chose; a tap
    /// on it closes it.
    /// </summary>
    public class AutoShieldView : BaseView<AutoShieldView>
    {
        public override string url
        {
            get { return "UI/Main/AutoShieldView.assetbundle"; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        protected override void Init()
        {
            UIWidgetContainer mask = FindInChild<UIWidgetContainer>();
            if (mask != null)
            {
                mask.onClick = go => CloseView();
            }
        }
    }
}
