/*
 * Shows a single image from a local file path in a popup, fitted to at most 500 units on each
 * side. OpenView shows the waiting view and starts a coroutine load; if the file cannot be read,
 * the image is fetched through AliyunHelper and loaded again. Only a successful load calls the
 * base OpenView, whose Init binds the texture and closes the waiting view. Closing the view
 * destroys the texture.
 */
namespace com.game.module.Community
{
    using com.game.module.test;
    using Com.Game.Module.Waiting;
    using System;
    using System.Collections;
    using UnityEngine;

    internal class CommunityShowTextureView : BaseView<CommunityShowTextureView>
    {
        private Texture texture;

        public override string url =>
            "UI/Community/CommunityShowTextureView.assetbundle";

        public override bool isDestroy =>
            true;

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        /// <summary>
        /// Loads the texture with WWW inside a coroutine. On failure it runs errorCallBack if one
        /// was given, otherwise it closes the waiting view and logs the error. The WWW is disposed
        /// on both paths.
        /// </summary>
        private IEnumerator LoadTexture(string url, Action errorCallBack = null)
        {
            WWW texture = new WWW(url);
            yield return texture;
            if ((texture.error != null) || (texture.texture == null))
            {
                if (errorCallBack != null)
                {
                    errorCallBack();
                }
                else
                {
                    Singleton<WaitingView>.Instance.CloseView();
                    Debug.LogError(texture.error);
                }
            }
            else
            {
                texture.texture.filterMode = FilterMode.Bilinear;
                this.texture = texture.texture;
                // The texture is stored before the view opens, so Init finds it.
                base.OpenView();
            }
            texture.Dispose();
        }

        public void LoadFilePath(string url, Action errorCallBack = null)
        {
            CoroutineManager.StartCoroutine(this.LoadTexture("file://" + url, errorCallBack), true);
        }

        public void OnDownloadAvatarResult(string path)
        {
            this.LoadFilePath(path, null);
        }

        public void OpenView(string path)
        {
            Singleton<WaitingView>.Instance.OpenView(false, null);
            // If the local load fails, the object is downloaded to the same path and loaded again.
            // The retry has no error callback, so a second failure is logged and the waiting view is closed.
            this.LoadFilePath(path, delegate {
                AliyunHelper.Instance.AsyncGetObject(path, (AliyunHelper.EtagCallback) (parm => this.OnDownloadAvatarResult(path)), 0, 0);
            });
        }

        /// <summary>
        /// Detaches and destroys the loaded texture, then asks Unity to unload assets that are no
        /// longer referenced.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (this.texture != null)
            {
                UITexture texture = base.FindInChild<UITexture>("texture");
                texture.mainTexture = null;
                UnityEngine.Object.Destroy(this.texture);
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// If the view opens without a loaded texture, it closes at once. Otherwise the image is
        /// shown at native size and scaled to fit 500: 1000x400 (ratio 2.5) becomes 500x200, while
        /// 400x1000 (ratio 0.4) passes the width check and becomes 200x500.
        /// </summary>
        protected override void Init()
        {
            Singleton<WaitingView>.Instance.CloseView();
            if (this.texture == null)
            {
                this.CloseView();
            }
            else
            {
                base.FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject o) {
                    this.CloseView();
                };
                UITexture texture = base.FindInChild<UITexture>("texture");
                texture.mainTexture = this.texture;
                texture.MakePixelPerfect();
                float aspectRatio = texture.aspectRatio;
                if (texture.width > 500)
                {
                    texture.width = 500;
                    texture.height = (int) (500f / aspectRatio);
                }
                if (texture.height > 500)
                {
                    texture.height = 500;
                    texture.width = (int) (500f * aspectRatio);
                }
            }
        }
    }
}
