using com.game.module.test;

namespace Com.Game.Module.ClimbTower
{
    /// <summary>
    /// The tower window: asks the server for the tower's state and shows ClimbTowerMainView, its
    /// floor list, inside it.
    /// </summary>
    public class ClimbTowerView : BaseView<ClimbTowerView>
    {
        public override string url
        {
            get { return "UI/ClimbTower/ClimbTowerView.assetbundle"; }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        protected override void Init()
        {
            Singleton<ClimbTowerMainView>.Instance.gameObject = FindChild("ClimbTowerMainView");
            Singleton<ClimbTowerMainView>.Instance.Init();
        }

        /// <summary>Opens the window; refresh also asks the server for the tower's state again.</summary>
        public void OpenView(bool refresh)
        {
            if (refresh)
            {
                Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
            }
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
            Singleton<ClimbTowerMainView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<ClimbTowerMainView>.Instance.CloseView();
        }
    }
}
