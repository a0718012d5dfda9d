/*
 * Shows a notice naming the player's current love state, then fades it out on request. Init fills
 * the label and hides the mask. Hide fades the mask in over 1.5 seconds, hides the label, fades
 * the whole view out over 1 second and then closes it, so the full sequence takes about 2.5
 * seconds.
 */
using System.Linq;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Assets.Scripts.com.game.module.Love;

namespace com.game.module.Love
{
    public class LoverNoticeView : BaseView<LoverNoticeView>
    {
        UISprite mask;
        UILabel lab_content;

        public override string url
        {
            get { return "UI/Love/LoverNotice.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            lab_content = gameObject.FindInChild<UILabel>("lab_content");
            // The localized format string receives the name LoveMode gives for
            // MeVo.instance.loveState, read once when the view is built.
            lab_content.text = string.Format(LanguageManager.GetWord("LoverNoticeView_100"), Singleton<LoveMode>.Instance.GetStateName(MeVo.instance.loveState));
            mask = gameObject.FindInChild<UISprite>("mask");
            NGUITools.SetActive(mask, false);
        }

        public void Hide()
        {
            NGUITools.SetActive(mask, true);
            var tween = TweenAlpha.Begin(mask.gameObject, 1.5f, 1);
            tween.from = 0;
            tween.onFinished.Add(new EventDelegate(delegate()
            {
                NGUITools.SetActive(lab_content, false);
                tween = TweenAlpha.Begin(gameObject, 1, 0);
                tween.from = 1;
                tween.onFinished.Add(new EventDelegate(delegate() 
                {
                    CloseView();
                }));
            }));
        }
    }
}
