/*
 * Loads the adventure panel and hands its children MainView, InfoView and ChestView to the three
 * sub-view singletons. Init assigns each sub-view's gameObject before calling that sub-view's
 * Init; AdventureShowChestView.Init, for one, looks up children of that object. Init then hides
 * the whole panel until SetMyAdventureInfo activates it. Destroy clears the sub-views together
 * with the panel, and a reconnect closes the adventure view through AdventureControl.
 */
using com.game.module.test;
using UnityEngine;


namespace Com.Game.Module.Adventure
{
    public class AdventureView : BaseView<AdventureView>
    {
        public override string url
        {
            get
            {
                return "UI/Adventure/AdventureView.assetbundle";
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 20;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // Each sub-view is cleared together with the panel, because their objects are children
            // of it.
            Singleton<AdventureMainView>.Instance.Clear();
            Singleton<AdventureInfoView>.Instance.Clear();
            Singleton<AdventureShowChestView>.Instance.Clear();
        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void Init()
        {
            // MainView is opened at once, while InfoView and ChestView are deactivated before
            // their Init and stay hidden until they are used.
            Singleton<AdventureMainView>.Instance.gameObject = FindChild("MainView");
            Singleton<AdventureMainView>.Instance.Init();
            Singleton<AdventureMainView>.Instance.OpenView();
            Singleton<AdventureInfoView>.Instance.gameObject = FindChild("InfoView");
            Singleton<AdventureInfoView>.Instance.gameObject.SetActive(false);
            Singleton<AdventureInfoView>.Instance.Init();
            Singleton<AdventureShowChestView>.Instance.gameObject = FindChild("ChestView");
            Singleton<AdventureShowChestView>.Instance.gameObject.SetActive(false);
            Singleton<AdventureShowChestView>.Instance.Init();
            gameObject.SetActive(false);
        }

        public override void OnReConnect()
        {
            // After a reconnect the panel is closed instead of being refreshed, so it has to be
            // opened again to reload its data.
            Singleton<AdventureControl>.Instance.CloseAdventureView();
        }
    }
}
