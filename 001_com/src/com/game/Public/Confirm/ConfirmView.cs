/*
 * A dialog's life runs Show, OpenView, LoadView and then CreateView, which copies the prefab and
 * runs Init, UpdateInfo and AdjustButtons in that order. The first dialog loads the prefab through
 * AssetManager and keeps it in a static field for every later dialog. ConfirmMgr fills the public
 * fields before Show. CloseView clears the manager's CurrentConfirmView when it points at this
 * dialog.
 */
using com.game.manager;
using com.game.module;
using UnityEngine;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// A confirm dialog: the message, an OK button and, but for the one-button kinds, a cancel
    /// button. The prefab is loaded once; each dialog is a copy of it under ViewTree.go. OK and
    /// cancel close the dialog, then run their callback.
    /// </summary>
    public class ConfirmView
    {
        /// <summary>
        /// Static, so all dialogs share one loaded prefab; it is null until the first load returns.
        /// </summary>
        protected static GameObject viewPrefab;

        protected static string url
        {
            get { return "UI/Confirm/ConfirmView.assetbundle"; }
        }

        public GameObject gameObject;
        public string cmd;
        public string message;
        public string okText;
        public string cancelText;
        public bool showCancel = true;
        public int num;
        public bool isOpen;
        public ClickCallback okClickedCallback;
        public ClickCallback cancelClickedCallback;
        public UILabel labTips;
        protected Button btnOk;
        protected Button btnCancel;

        protected virtual void Init()
        {
            this.labTips = NGUITools.FindInChild<UILabel>(this.gameObject, "tanchuang1/tips");
            this.btnOk = NGUITools.FindInChild<Button>(this.gameObject, "tanchuang1/btn_queding");
            this.btnCancel = NGUITools.FindInChild<Button>(this.gameObject, "tanchuang1/btn_quxiao");
            // Plain assignment replaces any earlier onClick handler on these buttons.
            this.btnOk.onClick = this.OkOnClick;
            this.btnCancel.onClick = this.CancelOnClick;
        }

        protected virtual void UpdateInfo()
        {
            this.labTips.text = this.message;
            // An empty okText or cancelText leaves the label text the prefab came with.
            if (!string.IsNullOrEmpty(this.okText))
            {
                this.btnOk.label.text = this.okText;
            }
            if (!string.IsNullOrEmpty(this.cancelText))
            {
                this.btnCancel.label.text = this.cancelText;
            }
        }

        /// <summary>One button (OK) stands in the middle; two stand side by side.</summary>
        protected void AdjustButtons()
        {
            this.btnCancel.SetActive(this.showCancel);
        }

        protected virtual void OkOnClick(GameObject go)
        {
            // Closing before the callback lets the callback open another dialog, which becomes
            // current without this close clearing it.
            this.CloseView();
            if (this.okClickedCallback != null)
            {
                this.okClickedCallback();
            }
        }

        protected virtual void CancelOnClick(GameObject go)
        {
            this.CloseView();
            if (this.cancelClickedCallback != null)
            {
                this.cancelClickedCallback();
            }
        }

        protected virtual void OpenView()
        {
            // isOpen turns true before loading starts, so a countdown counts a dialog that is
            // still loading as open.
            this.isOpen = true;
            this.LoadView();
        }

        protected virtual void LoadView()
        {
            if (viewPrefab == null)
            {
                AssetManager.Instance.LoadAsset<GameObject>(url, this.LoadViewCallBack, null, true, true, true);
            }
            else
            {
                this.CreateView();
            }
        }

        protected virtual void LoadViewCallBack(GameObject prefab)
        {
            // The prefab is stored and the view built only if no prefab is cached yet. The layer
            // is set to TopUI on this load path.
            if (viewPrefab == null)
            {
                viewPrefab = prefab;
                this.CreateView();
            }
            this.SetToLayerTopUI();
        }

        protected virtual void CreateView()
        {
            this.gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
            this.gameObject.SetActive(true);
            // Init must run first, because UpdateInfo and AdjustButtons use the label and buttons
            // it finds.
            this.Init();
            this.UpdateInfo();
            this.AdjustButtons();
        }

        public virtual void CloseView()
        {
            // Destroying gameObject and setting it to null makes a second CloseView do nothing
            // beyond clearing isOpen.
            this.isOpen = false;
            if (this.gameObject != null)
            {
                Object.Destroy(this.gameObject);
                this.gameObject = null;
            }
            // The check keeps the closing of an older dialog from clearing a newer one that the
            // manager now points at.
            if (ConfirmMgr.Instance.CurrentConfirmView == this)
            {
                ConfirmMgr.Instance.CurrentConfirmView = null;
            }
        }

        /// <summary>Shows the dialog (ConfirmMgr's way in).</summary>
        public void Show()
        {
            this.OpenView();
        }

        protected void SetToLayerViewport()
        {
            NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Viewport"));
        }

        protected void SetToLayerTopUI()
        {
            NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
        }
    }
}
