using com.game.module.main;
using com.game.module.test;

namespace com.game.module.map
{
    public partial class MapControl
    {
        /// <summary>
        /// The HUD opens on every scene; the first scene also starts what AppFacde runs once the
        /// player is in the world.
        /// </summary>
        partial void IntoScene(bool first)
        {
            CanChangeBody = true;
            Singleton<MainView>.Instance.OpenView();
            if (first)
            {
                AppFacde.instance.InitAfterIntoScene();
            }
        }
    }
}
