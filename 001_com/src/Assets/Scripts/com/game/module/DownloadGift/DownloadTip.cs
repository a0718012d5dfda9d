/*
 * Shows a download prompt: btn_close and btn_go only close it, while btn_download calls
 * GameDownLoadingManager.StartDownload and then closes.
 */
using com.game.module.test;
using com.game.manager;
using UnityEngine;

namespace Assets.Scripts.com.game.module.DownloadGift
{
    class DownloadTip:BaseView<DownloadTip>
    {
        Button btn_go;
        Button btn_download;

        public override string url
        {
            get
            {
                return "UI/DownloadGift/DownloadTip.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (UnityEngine.GameObject o) =>
            {
                CloseView();
            };
            btn_go = FindInChild<Button>("body/btn_go");
            btn_go.onClick = o =>
            {
                CloseView();
            };
            btn_download = FindInChild<Button>("body/btn_down");
            btn_download.onClick = o =>
            {
                // StartDownload is called before CloseView, so the download is requested even
                // though the view is destroyed on close (isDestroy is true).
                GameDownLoadingManager.instance.StartDownload();
                CloseView();
            };

        }
    }
}
