using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.GoldHit
{
    /// <summary>The gold hit's window: OpenFailPannel opens it on its result, won or lost (the hero died).</summary>
    public class GoldHitMainView : BaseView<GoldHitMainView>
    {
        private bool win;

        public override string url
        {
            get { return "UI/GoldHit/GoldHitMainView.assetbundle"; }
        }

        public void OpenFailPannel(bool win)
        {
            this.win = win;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(FindChild("win"), win);
            NGUITools.SetActive(FindChild("fail"), !win);
        }
    }
}
