/*
 * Plays a level-up banner on the child "LevelUp" each time the view opens. Two 0.3 s ease-out
 * tweens start together: fade from 0 to 1 and shrink from 5x to 1x scale. A third fades it back to
 * 0 after a 2.5 s delay, and its end closes the view, so the banner lasts about 2.8 s.
 */
using com.game.manager;
using com.game.module.test;
using System.Linq;
using UnityEngine;

namespace com.game.Public.LevelUpEffect
{
    public class LevelUpEffect : BaseView<LevelUpEffect>
    {
        private TweenAlpha tween1;
        private TweenScale tween2;
        private TweenAlpha tween3;
        private GameObject img;
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        public override string url
        {
            get
            {
               return "UI/LevelUp/LevelUp.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        protected override void Init()
        {
            img = FindChild("LevelUp");
        }

        /// <summary>
        /// New tween components are added on every open, after the base open handling has run.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            tween1 = img.AddComponent<TweenAlpha>();
            tween1.duration = 0.3f;
            tween1.style = UITweener.Style.Once;
            tween1.method = UITweener.Method.EaseOut;
            tween1.from = 0.0f;
            tween1.to = 1.0f;

            tween2 = img.AddComponent<TweenScale>();
            tween2.duration = 0.3f;
            tween2.style = UITweener.Style.Once;
            tween2.method = UITweener.Method.EaseOut;
            tween2.from = new Vector3(5.0f,5.0f);
            tween2.to = new Vector3(1.0f,1.0f);

            // The delay starts this fade at 2.5 s and ends it at 2.8 s, after the first two tweens
            // finished at 0.3 s.
            tween3 = img.AddComponent<TweenAlpha>();
            tween3.duration = 0.3f;
            tween3.delay = 2.5f;
            tween3.style = UITweener.Style.Once;
            tween3.method = UITweener.Method.EaseOut;
            tween3.from = 1.0f;
            tween3.to = 0.0f;
            // Closing from the fade's end event ties the view's lifetime to the animation.
            tween3.OnEnd.Add(new EventDelegate(() => {
                CloseView();
            }));
        }
    }
}
