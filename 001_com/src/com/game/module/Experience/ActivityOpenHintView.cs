/*
 * Shows a pop-up announcing a daily activity, with the activity's name, item icon and a
 * colour-based frame, and offers a button that leads to it. OpenTheView copies the fields from a
 * SysDailyActivityVo and opens the view only when the map view is not open and a current map is
 * loaded. After opening, the text and icon are set and a 10-second timer closes the view; closing
 * cancels that timer. The go button closes all views, then either shows a message when the current
 * map is an instance map or opens the page for the activity id.
 */
using UnityEngine;
using com.game.module.StarMaze;
using com.game.vo;
using com.game.utils;
using Assets.Scripts.com.game.module;
using com.game.module.test;
using com.game.data;
using Assets.Scripts.com.game.module.Map;
using com.game.Public.Message;

namespace com.game.module.Experience
{
    public class ActivityOpenHintView : BaseView<ActivityOpenHintView>
    {
        private Button btn_close;
        private Button btn_go;
        private Button btn_return;

        private UILabel title_name;
        private UISprite icon;
        private UISprite effect_background;

        private string ActivityName = string.Empty;
        private string ActivityDesc = string.Empty;
        private int ActivityId = 0;
        private int IconId;
        private int color;

        public override string url { get { return "UI/ActivityOpen/ActivityOpenHintView.assetbundle"; } }

        public override ViewLayer layerType
        {
            get
            {
                return test.ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.btn_close = FindInChild<Button>("btn_close");
            this.btn_go = FindInChild<Button>("btn_queding");
            this.title_name = FindInChild<UILabel>("title/label");
            this.icon = FindInChild<UISprite>("icon");
            this.effect_background = FindInChild<UISprite>("icon/effectBackground");

            this.btn_close.onClick = (GameObject e) => { CloseView(); };
            this.btn_go.onClick = OnGoClick;
        }

        public void OpenTheView(SysDailyActivityVo vo)
        {
            // In either of these cases the call returns without opening, and the stored fields
            // keep their earlier values.
            if (Singleton<MapView>.Instance.IsOpened)
                return;
            if (MapParser.Instance.MapVo == null)
                return;
            ActivityName = vo.name;
            ActivityId = vo.id;
            IconId = vo.icon;
            color = vo.color;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            SetNameAndDesc();
            // The pop-up closes itself after 10 seconds unless it is closed first.
            vp_Timer.In(10.0f, CloseView);
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancels vp_Timer events by the name CloseView, the method the 10-second timer was
            // given, so a later timer cannot close a reopened view.
            vp_Timer.CancelAll("CloseView");
        }

        /// <summary>
        /// 设置名字和描述
        /// </summary>
        private void SetNameAndDesc()
        {
            title_name.text = ActivityName;
            icon.SetItemIcon(IconId);
            // The frame sprite name is the colour's frame name with "1" appended.
            effect_background.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(color) + "1";
        }

        private void OnGoClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            // Inside an instance map the activity is not opened; a message is shown instead.
            if (MapParser.Instance.MapVo.type == (int)SysMapVo.EType.Instance)
            {
                ViewManager.CloseAllView(false);
                MessageManager.Show(LanguageManager.GetWord("ActivityOpenHintView_100"));
                return;
            }
            // Id 158 opens the star maze activity view; every other id is passed to
            // ExperienceMode.OpenExperieItem.
            if (ActivityId == 158)
            {
                Singleton<StarMazeActivityView>.Instance.OpenView();
            }
            else if (ActivityId == 181)
            {
                Singleton<ExperienceMode>.Instance.OpenExperieItem(181);
            }
            else
                Singleton<ExperienceMode>.Instance.OpenExperieItem(ActivityId);
        }
    }
}
