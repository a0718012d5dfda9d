using UnityEngine;

namespace com.game
{
    // Kept apart so the build takes it only once SDKLoginView compiles.
    public partial class Main
    {
        partial void ShowSDKLogin(bool show)
        {
            if (!show)
            {
                SDKLoginView.Instance.closeView();
                return;
            }
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(SDKLoginView.Instance.url, delegate (GameObject prefab)
            {
                SDKLoginView.Instance.openView(prefab, null);
            });
        }
    }
}
