using System.Collections.Generic;
using System.Reflection;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// The UI atlases by name. An atlas is loaded the first time it is asked for, from the bundle
    /// that AtlasUrl names beside it (the constant X and its XURL), or the common atlas that
    /// ClientUpdate names, at once (not async); when it holds no UIAtlas it is null.
    /// </summary>
    public class AtlasManager : Singleton<AtlasManager>
    {
        private readonly Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

        public UIAtlas GetAtlas(string name)
        {
            UIAtlas atlas;
            if (this.atlases.TryGetValue(name, out atlas))
            {
                return atlas;
            }
            string url = GetUrl(name);
            if (url != null)
            {
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject go)
                {
                    this.atlases[name] = go == null ? null : go.GetComponent<UIAtlas>();
                }, null, true, false);
                this.atlases.TryGetValue(name, out atlas);
            }
            return atlas;
        }

        private static string GetUrl(string name)
        {
            if (name == "common")
            {
                return ClientUpdate.commonAssetFileName;
            }
            foreach (FieldInfo field in typeof(AtlasUrl).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (name.Equals(field.GetValue(null)))
                {
                    FieldInfo urlField = typeof(AtlasUrl).GetField(field.Name + "URL", BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                    return urlField == null ? null : (string)urlField.GetValue(null);
                }
            }
            return null;
        }
    }
}
