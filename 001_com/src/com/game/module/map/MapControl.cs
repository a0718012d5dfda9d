using com.game.module.loading;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.game.module.map
{
    /// <summary>
    /// The map switch: the server's 4_1 names the map, the scene is loaded behind the loading
    /// view, the server is told (4_3), and the scene is entered (MapControl.2.cs: the HUD, and
    /// after the first scene AppFacde.InitAfterIntoScene).
    /// </summary>
    public partial class MapControl : BaseControl<MapControl>
    {
        // Each story trigger plays once until its story re-arms it.
        public static bool CanPlayMonsterHpChangeStory = true;
        public static bool CanPlayHeroHpChangeStory = true;

        // The scene's cameras, made with the first scene.
        public MyCamera MyCamera { get; private set; }

        protected override void NetListener()
        {
            AppNet.main.addCMD(1025, new NetMsgCallback(ReceiveMapSwitch));
        }

        private void ReceiveMapSwitch(INetData data)
        {
            MapSwitchMsg_4_1 msg = new MapSwitchMsg_4_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Singleton<MapMode>.Instance.IsChangingScene = false;
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MapMode>.Instance.IsChangingScene = true;
            MeVo.instance.mapId = msg.mapid;
            if (!Singleton<StartLoadingView>.Instance.IsOpened)
            {
                Singleton<StartLoadingView>.Instance.OpenView();
            }
            // The scene of a map is named by its id.
            SceneManager.LoadScene(msg.mapid.ToString());
            SceneLoaded();
        }

        private void SceneLoaded()
        {
            Singleton<StartLoadingView>.Instance.CloseView();
            AppNet.gameNet.send(Module_4.write_4_3());
            MapMode mode = Singleton<MapMode>.Instance;
            bool first = mode.IsFirstInToScene;
            if (MyCamera == null)
            {
                MyCamera = new GameObject("MyCamera").AddComponent<MyCamera>();
            }
            mode.IsFirstInToScene = false;
            mode.IsChangingScene = false;
            IntoScene(first);
            if (mode.changeMapFunc != null)
            {
                EventDelegate.Callback callback = mode.changeMapFunc;
                mode.changeMapFunc = null;
                callback();
            }
        }

        // MapControl.2.cs: what entering a scene opens and starts.
        partial void IntoScene(bool first);
    }
}
