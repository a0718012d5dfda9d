/*
 * Shows the current activity notice. Init wires the close button first, then fills the title and
 * scrollable content labels from the notice that ActivityMode returns.
 */
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using Com.Game.Module;
using com.game.data;
using com.game.utils;

namespace Com.Game.Module.Activity
{
    public class ActivityNoticeView : BaseView<ActivityNoticeView>
    {
        private PCustomDataType.PActivityNotice activityInfo;

        public override string url
        {
            get { return "UI/Activity/ActivityNoticeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {

            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };
            activityInfo = Singleton<ActivityMode>.Instance.GetActivityNotice();
            // With no notice the labels keep their prefab text, but the close button is already
            // wired, so the view can still be closed.
            if (activityInfo == null)
                return;
            FindInChild<UILabel>("scrollview/txt").text = activityInfo.content;
            FindInChild<UILabel>("titel").text = activityInfo.title;
        }
    }


}
