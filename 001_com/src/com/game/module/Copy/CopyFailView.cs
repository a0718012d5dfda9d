using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy is lost (time out or death): its button takes the player back to the city.
    /// </summary>
    public class CopyFailView : BaseView<CopyFailView>
    {
        /// <summary>Why the copy was lost.</summary>
        public CopyFailReason reason;

        public override string url
        {
            get { return "UI/Copy/CopyFailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_ok").onClick = (GameObject go) => ReviveReturnCity();
        }

        public void OpenView(CopyFailReason failReason)
        {
            reason = failReason;
            OpenView();
        }

        /// <summary>Leaves the lost copy: the server revives the player in the city.</summary>
        public void ReviveReturnCity()
        {
            CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
