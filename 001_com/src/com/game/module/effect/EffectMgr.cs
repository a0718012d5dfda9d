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
        /// Loads url, puts a copy at position under target (null: the UI root), and hands it,
        /// with its EffectControler, to callback. autoDestroy and the last three flags change
        /// nothing here.
        /// </summary>
        public void CreateUIEffect(string url, Vector3 position, GameObject target = null, bool autoDestroy = true, Effect.EffectCreateCallback callback = null, bool a = false, bool b = false, bool c = false)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
            {
                if (prefab == null)
                {
                    return;
                }
                GameObject effect = NGUITools.AddChild(target ?? ViewTree.go, prefab);
                effect.transform.position = position;
                NGUITools.AddMissingComponent<EffectControler>(effect);
                if (callback != null)
                {
                    callback(effect);
                }
            });
        }
    }
}
