using com.game.manager;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// A window of the game, one instance a type (Singleton). OpenView loads url once (the prefab
    /// goes under ViewTree by viewType), runs Init once, then on every open RegisterUpdateHandler
    /// and HandleAfterOpenView; CloseView runs HandleBeforeCloseView and CancelUpdateHandler,
    /// hides the object and, when isDestroy, clears (a new Instance next) and destroys it. ViewManager lists the open views.
    /// </summary>
    public class BaseView<T> : Singleton<T>, IView where T : new()
    {
        private bool loading;
        private bool opened;
        private GameObject initedFor;

        private GameObject go;

        // A BattleView node's object is set by BattleView.Init, which asks the node's TryOpen (it reads
        // what the node's Init set) before any open: a node's Init runs when its object is set.
        public virtual GameObject gameObject
        {
            get { return this.go; }
            set
            {
                this.go = value;
                if (value != null && this is BattleViewNode && !ReferenceEquals(this.initedFor, value))
                {
                    this.initedFor = value;
                    this.Init();
                }
            }
        }

        public virtual Transform transform
        {
            get { return this.gameObject == null ? null : this.gameObject.transform; }
        }

        public virtual string url
        {
            get { return null; }
        }

        public virtual ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public virtual ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public virtual int panelID
        {
            get { return 0; }
        }

        public virtual bool isDestroy
        {
            get { return false; }
        }

        public virtual bool IsFullUI
        {
            get { return false; }
        }

        public virtual bool IsCloseCantrol
        {
            get { return true; }
        }

        public virtual bool IsShowMoney
        {
            get { return false; }
        }

        public virtual bool waiting
        {
            get { return false; }
            set { }
        }

        public virtual ShowTweenType isShowTween
        {
            get { return ShowTweenType.NONE; }
        }

        public virtual bool IsAdaptive
        {
            get { return false; }
        }

        public virtual bool isFastestAssetBundleLoad
        {
            get { return false; }
        }

        public virtual bool MoneyViewChangePosition
        {
            get { return false; }
        }

        protected virtual bool FirstOpen
        {
            get { return false; }
        }

        public bool IsOpened
        {
            get { return this.opened; }
        }

        public virtual void OpenView()
        {
            this.opened = true;
            ViewManager.Register(this);
            if (this.gameObject != null)
            {
                if (!ReferenceEquals(this.initedFor, this.gameObject))
                {
                    // A sub-view's object, set by its parent view: Init runs on the first open.
                    this.initedFor = this.gameObject;
                    this.Init();
                }
                this.AfterOpen();
            }
            else if (!this.loading)
            {
                this.loading = true;
                AssetManager.Instance.LoadAsset<GameObject>(this.url, this.LoadViewCallBack);
            }
        }

        private void LoadViewCallBack(GameObject prefab)
        {
            this.loading = false;
            GameObject parent = this.viewType == ViewType.CityView ? ViewTree.city : this.viewType == ViewType.BattleView ? ViewTree.battle : ViewTree.go;
            GameObject instance = (GameObject) Object.Instantiate(prefab);
            instance.transform.SetParent((parent ?? ViewTree.go).transform, false);
            this.initedFor = instance;
            this.gameObject = instance;
            this.Init();
            if (this.opened)
            {
                this.AfterOpen();
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        private void AfterOpen()
        {
            this.gameObject.SetActive(true);
            // Once at a time: a view that also registers itself in Init (GoodsView) is not told twice.
            this.CancelUpdateHandler();
            this.RegisterUpdateHandler();
            // A view that shows the money bar opens it with itself (the view may close it again).
            if (this.IsShowMoney)
            {
                Singleton<com.game.module.main.MoneyView>.Instance.OpenView(this.gameObject);
            }
            this.HandleAfterOpenView();
            if (this.IsAdaptive)
            {
                this.SelfAdaptive();
            }
            this.AddOpenTween();
            if (this.showTween != null)
            {
                this.showTween.PlayForward();
            }
            ViewManager.resetAllDepth();
        }

        protected TweenPlay showTween;

        /// <summary>The button a guide step points at, set by the view as it fills its list.</summary>
        public Button guideButton;

        /// <summary>Runs once, the next time the view has refreshed its list (a guide step waits on it).</summary>
        public EventDelegate.Callback updateCallback;

        /// <summary>Whether the view's last action sent its request (a guide step may then close it).</summary>
        public bool IsGuideClose;

        /// <summary>How a tip view places itself (set by the tips before they open).</summary>
        protected Com.Game.Module.Tips.PopupRule popupRule;
        private float clickX;
        private float clickY;

        /// <summary>Where the player clicked (world position): an adaptive view opens beside it.</summary>
        public void SetClickWorldPos(float x, float y)
        {
            this.clickX = x;
            this.clickY = y;
        }

        public virtual float GetPanelWidth()
        {
            return 0f;
        }

        public virtual float GetPanelHeight()
        {
            return 0f;
        }

        /// <summary>Puts the view at the click, half its size off it, so that it stays next to what was clicked.</summary>
        public virtual void SelfAdaptive()
        {
            float x = this.clickX > 0f ? this.clickX - this.GetPanelWidth() / 2f : this.clickX + this.GetPanelWidth() / 2f;
            this.transform.position = new Vector3(x, this.clickY, this.transform.position.z);
        }

        protected virtual void AddOpenTween()
        {
        }

        /// <summary>The side menu of a battle view: folds the container in or out, the arrow turning.</summary>
        public virtual void FunctionMenuSwitch(GameObject container, ref bool isOpen, Button btnLeft)
        {
            isOpen = !isOpen;
            btnLeft.transform.Rotate(new Vector3(0f, 0f, 180f));
            container.SetActive(isOpen);
        }

        // Set before a close, this close also lets the loaded view go, as isDestroy does always.
        protected bool isClearCached;

        public virtual void CloseView()
        {
            if (!this.opened)
            {
                return;
            }
            this.opened = false;
            ViewManager.UnRegister(this);
            if (this.gameObject == null)
            {
                return;
            }
            this.HandleBeforeCloseView();
            this.CancelUpdateHandler();
            if (this.IsShowMoney && Singleton<com.game.module.main.MoneyView>.Instance.Panel == this.gameObject)
            {
                Singleton<com.game.module.main.MoneyView>.Instance.CloseView();
            }
            // A node two views share (RoleView's DragonSpirit) stays shown while the other one is open.
            if (!ViewManager.openViewList.Exists(v => ReferenceEquals(v.gameObject, this.gameObject)))
            {
                this.gameObject.SetActive(false);
            }
            if (this.isDestroy || this.isClearCached)
            {
                this.Clear();
                this.Destroy();
            }
        }

        protected virtual void Init()
        {
        }

        protected virtual void HandleAfterOpenView()
        {
        }

        protected virtual void HandleBeforeCloseView()
        {
        }

        public virtual void RegisterUpdateHandler()
        {
        }

        public virtual void CancelUpdateHandler()
        {
        }

        public virtual void DataUpdated(object sender, int code)
        {
        }

        public virtual void Update()
        {
        }

        public virtual void OnReConnect()
        {
        }

        /// <summary>Drops the view's own state: the next Instance is a new view, whose open starts from it.</summary>
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>Destroys the loaded object and lets its asset go: the next open loads and inits again.</summary>
        public virtual void Destroy()
        {
            this.DestoryHelp();
        }

        /// <summary>Destroys an object, as a MonoBehaviour's Destroy(obj) does (the views call it so).</summary>
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        /// <summary>Copies an object, as a MonoBehaviour's Instantiate(obj) does.</summary>
        public static Object Instantiate(Object obj)
        {
            return Object.Instantiate(obj);
        }

        public virtual void DestoryHelp()
        {
            if (this.gameObject != null)
            {
                Object.Destroy(this.gameObject);
                this.gameObject = null;
                AssetManager.Instance.realReaseUrl(this.url);
            }
        }

        public T1 FindInChild<T1>(string path = null) where T1 : Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return this.gameObject.GetComponent<T1>();
            }
            Transform child = this.transform.Find(path);
            return child == null ? null : child.GetComponent<T1>();
        }

        public T1 FindInChild<T1>(GameObject go, string path) where T1 : Component
        {
            Transform child = go.transform.Find(path);
            return child == null ? null : child.GetComponent<T1>();
        }

        public GameObject FindChild(string path)
        {
            Transform child = this.transform.Find(path);
            return child == null ? null : child.gameObject;
        }

        // The forms with includeInactive: the stand-in's Find reaches inactive children as well.
        public T1 FindInChild<T1>(string path, bool includeInactive) where T1 : Component
        {
            return FindInChild<T1>(path);
        }

        public GameObject FindChild(string path, bool includeInactive)
        {
            return FindChild(path);
        }

        /// <summary>Gives go a widget of the size and colour; with collider it also takes the clicks on that area.</summary>
        protected void SetWidgetDimensions(GameObject go, Color color, Vector2 size, bool collider)
        {
            UIWidget widget = NGUITools.AddMissingComponent<UIWidget>(go);
            widget.color = color;
            widget.width = (int)size.x;
            widget.height = (int)size.y;
            if (collider)
            {
                NGUITools.AddMissingComponent<BoxCollider>(go).size = new Vector3(size.x, size.y, 0f);
            }
        }
    }
}
