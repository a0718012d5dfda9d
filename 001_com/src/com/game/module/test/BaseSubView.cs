using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// A part of a window built on an object of it (Go): Show builds it once (init) and shows it
    /// (handleAfterShow), Hide runs handleBeforeHide and hides it.
    /// </summary>
    public class BaseSubView<T> : Singleton<T> where T : new()
    {
        public GameObject Go;

        public void Show(GameObject go)
        {
            if (this.Go == null)
            {
                this.Go = go;
                this.init();
            }
            this.Go.SetActive(true);
            this.handleAfterShow();
        }

        public void Hide()
        {
            this.handleBeforeHide();
            this.Go.SetActive(false);
        }

        private bool opened;

        /// <summary>
        /// Shows or hides a part whose Go the window set: the first show builds it (init); a part
        /// that is not shown is not hidden again.
        /// </summary>
        public void Open(bool show)
        {
            if (!show)
            {
                if (this.Go.activeSelf)
                {
                    this.Hide();
                }
                return;
            }
            if (!this.opened)
            {
                this.opened = true;
                this.init();
            }
            this.Go.SetActive(true);
            this.handleAfterShow();
        }

        protected virtual void init()
        {
        }

        protected virtual void handleAfterShow()
        {
        }

        protected virtual void handleBeforeHide()
        {
        }
    }
}
