using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.module.effect
{
    /// <summary>
    /// Creates effects from their asset bundles. A UI effect is placed under the UI root.
    /// </summary>
    public partial class EffectMgr : Singleton<EffectMgr>
    {
        // The copies made, by their asset.
        private readonly Dictionary<string, List<GameObject>> made = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// Loads url (an effect's id alone: UrlUtils' UI effect of that id), puts a copy at position
        /// under the UI root, hands it, with its EffectControler, to callback, then tells
        /// finishCallback that it has played: after its EffectTime's length when it carries one
        /// and does not loop, else at once (the stand-in plays nothing). autoDestroy and
        /// the last three flags change nothing here.
        /// </summary>
        public void CreateUIEffect(string url, Vector3 position, Effect.EffectCallback finishCallback = null, bool autoDestroy = true, Effect.EffectCreateCallback callback = null, bool a = false, bool b = false, bool c = false)
        {
            Create(url, position, ViewTree.go, finishCallback, callback, UrlUtils.GetUIEffectUrl);
        }

        /// <summary>The same for an effect in the scene (a main effect's id, as its callers give it): the copy is put at the scene's root.</summary>
        public void CreateMainEffect(string id, Vector3 position, bool autoDestroy = true, Effect.EffectCallback finishCallback = null, bool a = true, float b = 0f, float c = 0f, Effect.EffectCreateCallback callback = null, bool d = false, bool e = true)
        {
            Create(UrlUtils.GetMainEffectUrl(id), position, null, finishCallback, callback);
        }

        /// <summary>
        /// An effect (an id alone: the main effect's) that follows target: the copy is its child, at
        /// offset. created gets it, then played is told (both take the copy).
        /// </summary>
        public void CreateMainFollowEffect(string url, GameObject target, Vector3 offset, bool autoDestroy = true, Action<GameObject> played = null, Action<GameObject> created = null, bool a = true, bool b = false, bool c = false)
        {
            Create(url, offset, target, null, delegate(GameObject effect)
            {
                effect.transform.localPosition = offset;
                if (created != null)
                {
                    created(effect);
                }
                if (played != null)
                {
                    played(effect);
                }
            }, UrlUtils.GetMainEffectUrl);
        }

        /// <summary>
        /// A skill's effect as its Effect describes it: under Target at Offset, else at
        /// BasePosition plus Offset, scaled by Zoom, turned by EulerAngles; CreatedCallback gets it.
        /// </summary>
        public void CreateSkillEffect(Effect effect, bool a = true, bool b = true)
        {
            Create(effect.URL, effect.BasePosition + effect.Offset, effect.Target, null, delegate(GameObject go)
            {
                if (effect.Target != null)
                {
                    go.transform.localPosition = effect.Offset;
                }
                go.transform.localScale = Vector3.one * effect.Zoom;
                go.transform.eulerAngles = effect.EulerAngles;
                if (effect.CreatedCallback != null)
                {
                    effect.CreatedCallback(go);
                }
            });
        }

        // The story movies made and not yet played, by their key.
        private readonly HashSet<string> playingMovies = new HashSet<string>();

        /// <summary>A story's effect in the scene (a main effect's id) at point.</summary>
        public void CreateStorySceneEffect(string id, Vector3 point)
        {
            Create(UrlUtils.GetMainEffectUrl(id), point, null, null, null);
        }

        /// <summary>A story's movie (a main effect's key) at position; it has stopped once it has played.</summary>
        public void CreateStoryMovieEffect(string key, Vector3 position, Effect.EffectCallback finishCallback)
        {
            playingMovies.Add(key);
            Create(UrlUtils.GetMainEffectUrl(key), position, null, delegate
            {
                playingMovies.Remove(key);
                if (finishCallback != null)
                {
                    finishCallback();
                }
            }, null);
        }

        public bool IsStoryMovieEffectStopped(string key)
        {
            return !playingMovies.Contains(key);
        }

        // Takes away every copy made from url.
        public void RemoveEffect(string url, bool destroy = true)
        {
            List<GameObject> list;
            if (!made.TryGetValue(url, out list))
            {
                return;
            }
            made.Remove(url);
            foreach (GameObject effect in list)
            {
                if (effect != null)
                {
                    Object.Destroy(effect);
                }
            }
        }

        // url is the effect's bundle, or its id ("30063", no folder), whose bundle urlOfId names; the copies are kept under url.
        private void Create(string url, Vector3 position, GameObject parent, Effect.EffectCallback finishCallback, Effect.EffectCreateCallback callback, Func<string, string> urlOfId = null)
        {
            AssetManager.Instance.LoadAsset<GameObject>(urlOfId != null && url.IndexOf('/') < 0 ? urlOfId(url) : url, delegate(GameObject prefab)
            {
                if (prefab == null)
                {
                    return;
                }
                GameObject effect = parent == null ? (GameObject)Object.Instantiate(prefab) : NGUITools.AddChild(parent, prefab);
                effect.transform.position = position;
                List<GameObject> list;
                if (!made.TryGetValue(url, out list))
                {
                    made[url] = list = new List<GameObject>();
                }
                list.Add(effect);
                EffectControler controler = NGUITools.AddMissingComponent<EffectControler>(effect);
                controler.Effect = new Effect { URL = url, PlayedCallback = finishCallback };
                if (callback != null)
                {
                    callback(effect);
                }
                // An effect that carries its length (EffectTime) and does not loop has played after
                // that length; any other at once.
                EffectTime length = effect.GetComponent<EffectTime>();
                if (length != null && !length.loop)
                {
                    vp_Timer.In(length.time, delegate { TellPlayed(controler); });
                }
                else
                {
                    TellPlayed(controler);
                }
            });
        }

        // A callback taken off the effect in the meantime, or an effect destroyed, is not told.
        private static void TellPlayed(EffectControler controler)
        {
            if (controler != null && controler.Effect.PlayedCallback != null)
            {
                controler.Effect.PlayedCallback();
            }
        }
    }
}
