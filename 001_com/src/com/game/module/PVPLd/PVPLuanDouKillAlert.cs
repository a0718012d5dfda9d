/*
 * Shows a short on-screen alert whose text comes from either a title id or a ready-made string.
 * The text is stored in content before the base view opens, and is written to the label once the
 * view has opened. Init attaches three tweens to the view's object. The first two fade it in while
 * shrinking it from five times its size. The third fades it out after a delay and closes the view
 * when that fade ends.
 */
using com.game.data;
using com.game.module.test;
using com.game.manager;
using Random = UnityEngine.Random;
using UnityEngine;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouKillAlert : BaseView<PVPLuanDouKillAlert>
    {
        /// <summary>
        /// Fade-in over 0.3 s, played alongside tween2's shrink from 5x to 1x scale.
        /// </summary>
        TweenAlpha tween1;
        TweenScale tween2;
        /// <summary>
        /// Fade-out that waits 2.5 s before running for 0.3 s. If all three tweens start together,
        /// the alert stays fully visible from 0.3 s to 2.5 s and is gone at 2.8 s.
        /// </summary>
        TweenAlpha tween3;

        /// <summary>
        /// Filled by either OpenView overload before base.OpenView is called, so it is ready when
        /// HandleAfterOpenView reads it.
        /// </summary>
        string content;

        UILabel lab_title;

        protected override void Init()
        {
            lab_title = FindInChild<UILabel>("lab_title");
            tween1 = gameObject.AddComponent<TweenAlpha>();
            tween1.duration = 0.3f;
            tween1.style = UITweener.Style.Once;
            tween1.method = UITweener.Method.EaseInOut;
            tween1.from = 0f;
            tween1.to = 1f;

            tween2 = gameObject.AddComponent<TweenScale>();
            tween2.duration = 0.3f;
            tween2.style = UITweener.Style.Once;
            tween2.method = UITweener.Method.EaseInOut;
            tween2.from = new Vector3(5, 5);
            tween2.to = new Vector3(1, 1);
            tween3 = gameObject.AddComponent<TweenAlpha>();
            tween3.duration = 0.3f;
            tween3.delay = 2.5f;
            tween3.style = UITweener.Style.Once;
            tween3.method = UITweener.Method.EaseInOut;
            tween3.from = 1f;
            tween3.to = 0f;
            tween3.OnEnd.Add(new EventDelegate(() =>
            {
                CloseView();
            }));
        }

        protected override void HandleAfterOpenView()
        {
            lab_title.text = content;
        }


        public override string url
        {
            get
            {
                return "UI/PVPLuanDou/KillAlert.assetbundle";
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }


        public void OpenView(int title)
        {
            SysTitleVo listVo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)title);
            // The title's name plus a full-width exclamation mark becomes the alert text.
            content = listVo.name + "！";
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public void OpenView(string content)
        {
            this.content = content;
            base.OpenView();
        }
    }
}
