/*
 * A top-layer window that shows the tower's claimable spirit points and souls from ClimbTowerMode
 * and claims them with one press.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.ClimbTower
{
    /// <summary>
    /// The tower's stored rewards: the spirit points and souls the floors gave, and the button
    /// that claims them (8_21; ClimbTowerControl shows what was claimed).
    /// </summary>
    public class ClimbTowerRewardView : BaseView<ClimbTowerRewardView>
    {
        private UILabel labSpiritPoint;
        private UILabel labSpiritSoul;
        private Button btnGet;

        public override string url
        {
            get { return "UI/ClimbTower/ClimbTowerRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            labSpiritPoint = FindInChild<UILabel>("spiritPoint");
            labSpiritSoul = FindInChild<UILabel>("spiritSoul");
            btnGet = FindInChild<Button>("btn_get");
            btnGet.onClick = OnGetClick;
            FindInChild<Button>("btn_close").onClick = (GameObject go) => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Filled once per opening from ClimbTowerMode; the labels do not change while the
            // window stays open.
            labSpiritPoint.text = Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse.ToString();
            labSpiritSoul.text = Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse.ToString();
        }

        private void OnGetClick(GameObject go)
        {
            // The request is sent and the window closed at once, without waiting for the reply.
            Singleton<ClimbTowerMode>.Instance.GetTowerReward();
            CloseView();
        }
    }
}
