using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Loads the assets the game names by bundle path ("UI/Login/LoginView.assetbundle"): the
    /// bundle's file is looked up as ClientUpdate looks up its own (persistent data first, then
    /// streaming assets), its main asset is kept under the url and handed to every waiting
    /// callback. retainUrl/releaseUrl count the users of a url; realReaseUrl drops it.
    /// </summary>
    public class AssetManager
    {
        public static readonly AssetManager Instance = new AssetManager();

        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        public bool isInited;

        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private readonly Dictionary<string, int> users = new Dictionary<string, int>();
        private readonly Dictionary<string, List<System.Action<Object>>> waiting = new Dictionary<string, List<System.Action<Object>>>();
        private readonly Dictionary<string, Stack<GameObject>> gCache = new Dictionary<string, Stack<GameObject>>();

        /// <summary>The callback gets the main asset as T, or null when the bundle cannot be read: with async false before this returns, else in a later frame.</summary>
        public void LoadAsset<T>(string url, LoadAssetFinish<T> callback, string tag = null, bool a = true, bool async = true, bool c = false) where T : Object
        {
            System.Action<Object> done = delegate (Object asset)
            {
                if (callback != null)
                {
                    callback(asset as T);
                }
            };
            Object loaded;
            if (this.assets.TryGetValue(url, out loaded))
            {
                done(loaded);
                return;
            }
            List<System.Action<Object>> list;
            if (this.waiting.TryGetValue(url, out list))
            {
                list.Add(done);
                return;
            }
            this.waiting[url] = new List<System.Action<Object>> { done };
            WWW www = new WWW(ClientUpdate.GetLocalAssetBundlePath(url, false));
            while (!async && !www.isDone)
            {
                System.Threading.Thread.Sleep(1); // not async: the caller reads the asset on return
            }
            if (!async)
            {
                this.Loaded(url, www);
            }
            else
            {
                CoroutineManager.StartCoroutine(this.Wait(url, www));
            }
        }

        private IEnumerator Wait(string url, WWW www)
        {
            yield return www;
            this.Loaded(url, www);
        }

        private void Loaded(string url, WWW www)
        {
            Object asset = null;
            if (www.error != null)
            {
                Debug.LogError("asset " + url + ": " + www.error);
            }
            else
            {
                asset = www.assetBundle.mainAsset;
                this.assets[url] = asset;
            }
            www.Dispose();
            List<System.Action<Object>> list = this.waiting[url];
            this.waiting.Remove(url);
            foreach (System.Action<Object> done in list)
            {
                done(asset);
            }
        }

        public void retainUrl(string url)
        {
            int count;
            this.users.TryGetValue(url, out count);
            this.users[url] = count + 1;
        }

        /// <summary>One user less; the asset goes with the last one, or at once when forced.</summary>
        public void releaseUrl(string url, bool force)
        {
            int count;
            this.users.TryGetValue(url, out count);
            if (force || count <= 1)
            {
                this.realReaseUrl(url);
            }
            else
            {
                this.users[url] = count - 1;
            }
        }

        public void realReaseUrl(string url)
        {
            if (url == null)
            {
                return;
            }
            this.users.Remove(url);
            this.assets.Remove(url);
        }

        /// <summary>Keeps an instance made from url for reuse.</summary>
        public void AddGCache(string url, GameObject go)
        {
            Stack<GameObject> stack;
            if (!this.gCache.TryGetValue(url, out stack))
            {
                stack = new Stack<GameObject>();
                this.gCache[url] = stack;
            }
            go.SetActive(false);
            stack.Push(go);
        }

        /// <summary>Takes a kept instance of url, or null.</summary>
        public GameObject TryGetCache(string url)
        {
            Stack<GameObject> stack;
            if (url == null || !this.gCache.TryGetValue(url, out stack) || stack.Count == 0)
            {
                return null;
            }
            return stack.Pop();
        }

        public void RemoveGCache(string url)
        {
            Stack<GameObject> stack;
            if (this.gCache.TryGetValue(url, out stack))
            {
                foreach (GameObject go in stack)
                {
                    Object.Destroy(go);
                }
                this.gCache.Remove(url);
            }
        }
    }
}
