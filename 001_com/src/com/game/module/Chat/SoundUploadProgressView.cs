/*
 * Posts sound data to a URL while a slider shows upload progress. OpenView stores the target, data
 * and callback before the base open, and opening starts a coroutine that sends the request,
 * retrying while it reports an error. Update copies the current request's upload progress each
 * frame; when sending ends the view closes and the callback gets the last request, success or
 * failure.
 */
using System.Collections;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    class SoundUploadProgressView : BaseView<SoundUploadProgressView>
    {
        private UISlider slider;
        private WWW request;
        private string wwwurl;
        private byte[] data;
        private byte sendCount = 0;
        private SendOk callBack;

        public delegate void SendOk(WWW request);

        public override string url
        {
            get { return "UI/Chat/SoundUploadProgressView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            slider = FindInChild<UISlider>("slider");
        }

        protected override void HandleAfterOpenView()
        {
            slider.value = 0;
            CoroutineManager.StartCoroutine(IEnumeratorPostSound(), true);
        }

        IEnumerator IEnumeratorPostSound()
        {
            do
            {
                request = new WWW(wwwurl, data);
                yield return request;
                sendCount++;
            } while (sendCount < 3 && !string.IsNullOrEmpty(request.error));

            if (IsOpened)
                CloseView();
            if (callBack != null)
            {
                callBack(request);
            }
        }

        public override void Update()
        {
            if (request != null)
            {
                slider.value = request.uploadProgress;
            }
        }

        /// <summary>
        /// Resetting sendCount gives each open its own three tries.
        /// </summary>
        public void OpenView(string url, byte[] data, SendOk callBack)
        {
            this.wwwurl = url;
            this.data = data;
            this.callBack = callBack;
            this.sendCount = 0;
            base.OpenView();
        }
    }
}
