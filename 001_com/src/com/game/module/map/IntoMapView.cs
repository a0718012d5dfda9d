/*
 * Shows a map-entry prompt that counts down three seconds and then enters the map.
 * OpenView(Action) stores the callback to run on entry. The OK button, or the countdown reaching
 * zero, closes the view and runs that callback, while the close button only closes the view.
 */
using com.game.module.test;
using System;
using com.u3d.bases.display.character;
using UnityEngine;


namespace com.game.module.map
{
    /// <summary>
    /// 进入地图提示界面
    /// </summary>
    internal class IntoMapView : BaseView<IntoMapView>
    {
        private float time;
        private Action intoMap;

        public override string url
        {
            get
            {
                return "UI/Map/IntoMapView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        private UILabel labTime;

        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            
            FindInChild<Button>("anchor/btn_ok").onClick = delegate(GameObject o)
            {
                IntoMap();
            };
            
            labTime = FindInChild<UILabel>("anchor/time");
        }

        protected override void HandleAfterOpenView()
        {
            // The deadline is set three seconds after opening, and Update counts down against it.
            time = Time.time + 3;
        }

        public override void Update()
        {
            float times = time - Time.time;
            // Adding 1 before truncating rounds the display up, so 2.4 seconds left shows 3 and
            // 0.3 seconds shows 1.
            labTime.text = ((int)(times + 1)).ToString();
            // Entry fires on the first frame after the deadline has passed.
            if(times <= 0)
            {
                IntoMap();
            }
        }

        public void OpenView(Action intoMap)
        {
            this.intoMap = intoMap;
            OpenView();
        }
        /// <summary>
        /// Closes the view before running the stored callback; if no callback was given, it only
        /// closes the view.
        /// </summary>
        private void IntoMap()
        {
            CloseView();
            if(intoMap != null)
            {
                intoMap();
            }
        }
    }
}
