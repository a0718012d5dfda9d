/*
 * Shows a shake screen that plays a shake tween on the picture and then sends a shake request. The
 * shake starts either from the button or from a strong device acceleration polled in Update. Init
 * saves the tween's starting position so each shake can put the picture back.
 */
using Assets.Scripts.com.game;
using com.game.module.Love;
using com.game.module.test;
using com.game.utils;
using System;
using UnityEngine;


namespace Assets.Scripts.com.game.module.Love
{
    class ShakeView : BaseView<ShakeView>
    {
        public ShakeView()
        {
            this.vec = Vector3.zero;
        }

        private TweenPosition tween;

        private Vector3 pos;

        private Vector3 vec;



        public override string url
        {
            get
            {
                return "UI/Love/ShakeView.assetbundle";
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
                return ViewLayer.HighLayer;
            }
        }


        protected override void Init()
        {
            this.FindInChild<Button>("btnClose").onClick = (UIWidgetContainer.VoidDelegate)((o) => { CloseView(); });
            this.FindInChild<Button>("btnShake").onClick = this.onShakeClick;
            tween = FindInChild<TweenPosition>("shakePic");
            pos = tween.transform.localPosition;
            tween.enabled = false;
        }

        /// <summary>
        /// Runs the tween for 0.6 seconds, then restores the saved position, stops the tween and
        /// calls LoveControl.Shake; the request is sent even if tween has become null by then.
        /// </summary>
        private void onShakeClick(GameObject go = null)
        {
            tween.enabled = true;
            vp_Timer.In(0.6f, delegate ()
            {
                if (tween != null)
                {
                    tween.transform.localPosition = pos;
                    tween.enabled = false;
                }
                Singleton<LoveControl>.Instance.Shake();
            });
        }

        public override void Update()
        {
            // vec stays zero, so this tests raw acceleration in g: any axis beyond 2 triggers it,
            // so x=2.5 does while resting at y=-1 does not.
            Vector3 dir = Input.acceleration - vec;
            if (tween != null && !tween.enabled && (Math.Abs(dir.x) > 2 || Math.Abs(dir.y) > 2 || Math.Abs(dir.z) > 2))
            {
                // Skipped while a shake is still playing, so one long shake starts only one
                // tween and request at a time.
                Handheld.Vibrate();
                onShakeClick();
            }
        }
    }
}
