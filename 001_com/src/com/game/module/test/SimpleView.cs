/*
 * Base class for a UI panel that is created once and then shown or hidden. loadView builds the
 * panel at most once, from an asset bundle or from Resources, and parents the new instance under
 * the caller's object or under the ViewTree root chosen by viewType. buildView adopts an existing
 * object instead. Both paths go through InitTempleate, which runs Init once and OnRegiest on every
 * build. Show and Hide flip the visible flag and call the register and remove hooks, and Clear
 * tears the panel down and releases its asset.
 */
using System;
using UnityEngine;

namespace com.game.module.test
{
    public class SimpleView
    {
        public SimpleView()
        {
        }

        public virtual string url
        {
            get
            {
                return null;
            }
        }

        public GameObject parent { get; set; }

        /// <summary>
        /// Setting the view moves it to the Viewport or TopUI layer depending on layerType;
        /// BaseLayer, the default, leaves the object's layer unchanged.
        /// </summary>
        public GameObject view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
                if (this.layerType == ViewLayer.HighLayer || this.layerType == ViewLayer.TopLayer)
                {
                    global::NGUITools.SetLayer(this._view, LayerMask.NameToLayer("Viewport"));
                }
                else if (this.layerType == ViewLayer.TopUILabyer)
                {
                    global::NGUITools.SetLayer(this._view, LayerMask.NameToLayer("TopUI"));
                }
            }
        }

        public virtual ViewLayer layerType
        {
            get
            {
                return ViewLayer.BaseLayer;
            }
        }

        public virtual ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        public virtual bool isAssetbundle
        {
            get
            {
                return true;
            }
        }

        public virtual bool isAsyncLoad
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The isBuild guard makes repeat calls do nothing. Clear does not reset isBuild, so after
        /// Clear this method still returns early.
        /// </summary>
        public void loadView(GameObject parent, Action<GameObject> completeFunc)
        {
            if (!this.isBuild)
            {
                this.isBuild = true;
                this.parent = parent;
                this.completeFunc = completeFunc;
                if (this.isAssetbundle)
                {
                    global::com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(this.url, new global::com.game.manager.LoadAssetFinish<GameObject>(this.OnLoadComplete), null, true, this.isAsyncLoad, false);
                }
                else
                {
                    // When isAssetbundle is false, url is treated as a Resources path and the
                    // prefab is loaded synchronously.
                    this.OnLoadComplete(Resources.Load(this.url) as GameObject);
                }
            }
        }

        public void loadView(GameObject parent)
        {
            this.loadView(parent, null);
        }

        public void loadView()
        {
            this.loadView(null, null);
        }

        public void buildView(GameObject view)
        {
            if (!this.isBuild)
            {
                this.isBuild = true;
                this.view = view;
                this.InitTempleate();
            }
        }

        /// <summary>
        /// An explicit parent takes precedence. Without one, CityView and BattleView go under their
        /// own ViewTree roots and every other view goes under ViewTree.go.
        /// </summary>
        private void OnLoadComplete(GameObject prefab)
        {
            if (this.parent != null)
            {
                this.view = global::NGUITools.AddChild(this.parent, prefab);
            }
            else if (this.viewType == ViewType.CityView)
            {
                this.view = global::NGUITools.AddChild(ViewTree.city, prefab);
            }
            else if (this.viewType == ViewType.BattleView)
            {
                this.view = global::NGUITools.AddChild(ViewTree.battle, prefab);
            }
            else
            {
                this.view = global::NGUITools.AddChild(ViewTree.go, prefab);
            }
            this.InitTempleate();
            // The callback runs after Init and OnRegiest, so it receives a fully set up view.
            if (this.completeFunc != null)
            {
                this.completeFunc(this.view);
            }
            // Visibility is applied again after the callback, so a Hide made before loading
            // finished (visible false) leaves the new view inactive.
            this.view.SetActive(this.visible);
            // Depths are reset only after the new view is attached and its visibility is set.
            ViewManager.resetAllDepth();
        }

        /// <summary>
        /// Init is guarded by isInit, but OnRegiest runs on every call, and visibility is reapplied
        /// from the visible flag.
        /// </summary>
        private void InitTempleate()
        {
            if (!this.isInit)
            {
                this.Init();
                this.isInit = true;
            }
            this.OnRegiest();
            this.view.SetActive(this.visible);
        }

        protected virtual void Init()
        {
        }

        public virtual void Show()
        {
            if (this.view != null)
            {
                this.view.SetActive(true);
            }
            // The flag is set even when the view is not built yet, so a later load shows the view.
            this.visible = true;
            this.OnRegiest();
        }

        public void Hide()
        {
            if (this.view != null)
            {
                this.view.SetActive(false);
            }
            this.visible = false;
            this.OnRemove();
        }

        protected virtual void OnRegiest()
        {
        }

        protected virtual void OnRemove()
        {
        }

        /// <summary>Releases running work on teardown; a panel with none has nothing to release.</summary>
        public virtual void destroy()
        {
        }

        /// <summary>
        /// Resets isInit so Init runs again on the next build. The view is destroyed with
        /// DestroyImmediate, not deferred to the end of the frame.
        /// </summary>
        public virtual void Clear()
        {
            this.OnRemove();
            this.isInit = false;
            global::com.game.manager.AssetManager.Instance.realReaseUrl(this.url);
            if (this.view != null)
            {
                UnityEngine.Object.DestroyImmediate(this.view);
            }
        }

        /// <summary>
        /// With a null or empty path this returns the component on the view root itself. Either
        /// branch needs view to be set.
        /// </summary>
        public T FindInChild<T>(string path = null) where T : Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return this.view.GetComponent<T>();
            }
            return global::NGUITools.FindInChild<T>(this.view, path);
        }

        /// <summary>
        /// Returns null when no child exists at the path.
        /// </summary>
        public GameObject FindChild(string path)
        {
            Transform transform = this.view.transform.Find(path);
            if (transform != null)
            {
                return transform.gameObject;
            }
            return null;
        }

        public bool isInit;

        public bool isBuild;

        private GameObject _view;

        /// <summary>
        /// Defaults to true, so a view that is loaded without a Show or Hide call becomes active.
        /// </summary>
        protected bool visible = true;

        private Action<GameObject> completeFunc;
    }
}
