using com.game.module.test;

namespace com.game.module.takePhoto
{
    /// <summary>
    /// The picture picker (album or camera of the device). Opened alone it picks the player's
    /// avatar; opened with a callback it picks a picture saved under fileName and hands its path on.
    /// The stand-in host has no album or camera, so nothing is picked there.
    /// </summary>
    public class AvatarSelectView : BaseView<AvatarSelectView>
    {
        public PhotoCallBackDelegate callback;
        public string fileName;

        public override string url
        {
            get { return "UI/TakePhoto/AvatarSelectView.assetbundle"; }
        }

        public override void OpenView()
        {
            callback = null;
            fileName = null;
            base.OpenView();
        }

        public void OpenView(PhotoCallBackDelegate callback, string fileName)
        {
            base.OpenView();
            this.callback = callback;
            this.fileName = fileName;
        }
    }
}
