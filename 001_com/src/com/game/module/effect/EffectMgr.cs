using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Creates effects from their asset bundles. A UI effect is placed under the UI root.
    /// </summary>
    public class EffectMgr : Singleton<EffectMgr>
    {
        /// <summary>
        /// Loads url, puts a copy at position under the UI root, hands it, with its EffectControler,
        /// to callback, then tells finishCallback that it has played (the stand-in plays nothing,
        /// so at once). autoDestroy and the last three flags change nothing here.
        /// </summary>
        public void CreateUIEffect(string url, Vector3 position, Effect.EffectCallback finishCallback = null, bool autoDestroy = true, Effect.EffectCreateCallback callback = null, bool a = false, bool b = false, bool c = false)
        {
            Create(url, position, ViewTree.go, finishCallback, callback);
        }

        /// <summary>The same for an effect in the scene: the copy is put at the scene's root.</summary>
        public void CreateMainEffect(string url, Vector3 position, bool autoDestroy = true, Effect.EffectCallback finishCallback = null, bool a = true, float b = 0f, float c = 0f, Effect.EffectCreateCallback callback = null, bool d = false, bool e = true)
        {
            Create(url, position, null, finishCallback, callback);
        }

        private void Create(string url, Vector3 position, GameObject parent, Effect.EffectCallback finishCallback, Effect.EffectCreateCallback callback)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
            {
                if (prefab == null)
                {
                    return;
                }
                GameObject effect = parent == null ? (GameObject)Object.Instantiate(prefab) : NGUITools.AddChild(parent, prefab);
                effect.transform.position = position;
                NGUITools.AddMissingComponent<EffectControler>(effect);
                if (callback != null)
                {
                    callback(effect);
                }
                if (finishCallback != null)
                {
                    finishCallback();
                }
            });
        }
    }
}
