using com.game.module.test;

namespace com.game.module.loading
{
    /// <summary>
    /// Covers the screen while a scene loads. Callers open it before they change the map;
    /// MapControl opens it too when the server switches the map, and closes it once the scene is
    /// loaded.
    /// </summary>
    public class StartLoadingView : BaseView<StartLoadingView>
    {
        public override string url
        {
            get { return "UI/Loading/StartLoadingView.assetbundle"; }
        }

        public override bool waiting
        {
            get { return false; }
        }
    }
}
