using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// The story's screen: the talk, aside and subtitle windows and the two emotion sprites that
    /// the story actions fill while a story plays; a click on the talk or aside window goes on.
    /// </summary>
    public class StoryView : BaseView<StoryView>
    {
        public GameObject TalkWindow;
        public UILabel TalkName;
        public UILabel TalkText;
        public GameObject AsideWindow;
        public UILabel AsideText;
        public GameObject SubtitleWindow;
        public UILabel SubtitleText;
        public UISprite LeftEmotionSprite;
        public UISprite RightEmotionSprite;

        public override string url
        {
            get { return "UI/Story/StoryView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            TalkWindow = FindChild("talk");
            TalkName = FindInChild<UILabel>("talk/name");
            TalkText = FindInChild<UILabel>("talk/text");
            AsideWindow = FindChild("aside");
            AsideText = FindInChild<UILabel>("aside/text");
            SubtitleWindow = FindChild("subtitle");
            SubtitleText = FindInChild<UILabel>("subtitle/text");
            LeftEmotionSprite = FindInChild<UISprite>("emotion/left");
            RightEmotionSprite = FindInChild<UISprite>("emotion/right");
            FindInChild<Button>("talk").onClick = OnClickWindow;
            FindInChild<Button>("aside").onClick = OnClickWindow;
        }

        /// <summary>Each story starts with its windows hidden: its steps show them.</summary>
        protected override void HandleAfterOpenView()
        {
            TalkWindow.SetActive(false);
            AsideWindow.SetActive(false);
            SubtitleWindow.SetActive(false);
        }

        private void OnClickWindow(GameObject go)
        {
            Singleton<StoryControl>.Instance.Switch();
        }
    }
}
