using UnityEngine;

namespace com.game.manager
{
    /// <summary>A bundle loaded for one url, kept until it is unloaded.</summary>
    public class AssetBundleLoader
    {
        public string url;
        public AssetBundle assetBundle;

        public void UnloadAssetBundle(bool unloadAllLoadedObjects)
        {
            if (this.assetBundle != null)
            {
                this.assetBundle.Unload(unloadAllLoadedObjects);
                this.assetBundle = null;
            }
        }
    }
}
