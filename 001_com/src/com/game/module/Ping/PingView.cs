/*
 * Drives a status overlay made of signal bars, a clock label and a battery slider.
 * OpenViewByGameObject must come first: it stores the root object, Init looks up the child widgets
 * by path and fills the bar list, and the stored battery value is then applied. Update, called
 * from outside, refreshes the clock every 3 seconds and turns the last login delay into one to
 * five lit bars. SetCurrentBattery parses an "index-total" string into the slider fraction, and
 * SetActive tweens the container in or out. A single instance is created lazily and shared through
 * Instance.
 */
using System.Collections.Generic;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.Ping
{


    class PingView
    {
        private static PingView _instance;
        /// <summary>
        /// Created on first access; every caller shares this one instance.
        /// </summary>
        public static PingView Instance => _instance??(_instance=new PingView());
        
        private GameObject container;
        private UISprite item1;
        private UISprite item2;
        private UISprite item3;
        private UISprite item4;
        private UISprite item5;
        /// <summary>
        /// Holds the bars in order item1 to item5; Update lights the first num entries.
        /// </summary>
        List<UISprite> items;

        Color green_color = new Color(40f / 255f, 1, 0);
        Color yellow_color = new Color(230f / 255f, 1, 0);
        Color red_color = new Color(1, 0f / 255f, 58f / 255f);
        Color black_color = new Color(68f / 255f, 68f / 255f, 68f / 255f);
        /// <summary>
        /// Update uses white for lit bars and gray for unlit ones.
        /// </summary>
        Color white_color = new Color(1, 1, 1);
        Color gray_color = new Color(168f / 255f, 168f / 255f, 168f / 255f);

        private UILabel lab_Time;

        private UISlider battery;
        /// <summary>
        /// Battery fraction shown by the slider; it starts at 1 until SetCurrentBattery supplies a
        /// value.
        /// </summary>
        private float current =1;

        private GameObject _gameObject;
        protected void Init()
        {
            container = NGUITools.FindChild(_gameObject, "container");
            item1 = NGUITools.FindInChild<UISprite>(_gameObject, "container/sign/item1");
            item2 = NGUITools.FindInChild<UISprite>(_gameObject, "container/sign/item2");
            item3 = NGUITools.FindInChild<UISprite>(_gameObject, "container/sign/item3");
            item4 = NGUITools.FindInChild<UISprite>(_gameObject, "container/sign/item4");
            item5 = NGUITools.FindInChild<UISprite>(_gameObject, "container/sign/item5");
            items=new List<UISprite>();
            items.Add(item1);
            items.Add(item2);
            items.Add(item3);
            items.Add(item4);
            items.Add(item5);

            lab_Time = NGUITools.FindInChild<UILabel>(_gameObject, "container/Time");
            battery= NGUITools.FindInChild<UISlider>(_gameObject, "container/battery");
            // Fills the clock at once instead of waiting for Update's first 3-second tick.
            UpdateTime();
        }

        public void OpenViewByGameObject(GameObject obj)
        {
            _gameObject = obj;
            Init();

            // Starts the 3-second interval at opening, so Update first refreshes about 3 seconds
            // later.
            updateTime = Time.time;
            SetCurrentBatteryUI();
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                // Both branches pass the same values in swapped order, so hiding reverses showing;
                // x and z keep the current position and only y moves between 0 and 40.
                TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f, true);
                var pos = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(pos.x, 0, pos.z), new Vector3(pos.x, 40, pos.z), 0.5f, true);               
            }
            else
            {                
                TweenUtils.AddTweenAlphaComponent(container, 0, 1, 0.5f, true);
                var pos = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(pos.x, 40, pos.z), new Vector3(pos.x, 0, pos.z), 0.5f, true);                
            }
        }

        public void SetCurrentBattery(string value)
        {
            // Expects "index-total": "3-4" gives current 0.75. Input that does not split into
            // exactly two parts keeps the previous value but still refreshes the slider.
            string[] args = value.Split(new string[] {"-"}, System.StringSplitOptions.RemoveEmptyEntries);
            if (null != args && 2 == args.Length)
            {
                int index = int.Parse(args[0]);
                int total = int.Parse(args[1]);
                current = index*1.0f/total;
            }

            SetCurrentBatteryUI();
        }

        private void SetCurrentBatteryUI()
        {
            // battery stays null until Init finds it, so a call before opening only stores
            // current.
            if (battery != null)
            {
                battery.value = current;
            }
            
        }

        /// <summary>
        /// Time of the last scene entry, 0 until ResetEnterScene runs; for _keepTime seconds after
        /// it, Update shows all five bars whatever the delay.
        /// </summary>
        float _enterSceneTime;
        public void ResetEnterScene()
        {
            _enterSceneTime = Time.time;
        }

        private float updateTime;
        private float timeUpdate;
        void UpdateTime()
        {
            // The server timestamp is cast to uint and formatted as hours and minutes.
            lab_Time.text = TimeUtil.GetTimeHhmm((uint)ServerTime.Instance.Timestamp);
        }
        private float _keepTime=6;
        public void Update()
        {
            // Limits the refresh to once every 3 seconds of Time.time.
            if (Time.time - updateTime >3)
            {
                updateTime = Time.time;
                
                UpdateTime();

                // The delay is scaled by 1000 and capped at 2000; a disconnected main connection
                // is forced to 2000, which lights one bar.
                uint value = (uint)(Singleton<global::com.game.module.login.LoginControl>.Instance.getLastDelayTime()*1000);
                value = System.Math.Min(value, 2000);
                if (AppNet.main != null && !AppNet.main.connected)
                    value = 2000;

                int num=1;
                // Example: 600 fails the 250 and 500 checks and passes 750, so num is 3; anything
                // above 1000 gives 1.
                if (value <= 250||(updateTime-_enterSceneTime<_keepTime))
                {
                    num = 5;
                }
                else if (value <= 500)
                {
                    num = 4;
                }
                else if (value <= 750)
                {
                    num = 3;
                }
                else if (value <= 1000)
                {
                    num = 2;
                }
                else
                {
                    num = 1;
                }

                // Bars with an index below num turn white and the rest gray; with num 3, item1 to
                // item3 are lit and item4 and item5 are gray.
                for (int i = 0; i < items.Count; i++)
                {
                    if(!(i < num))
                        items[i].color = gray_color;
                    else
                        items[i].color = white_color;
                }
            }
        }
    }
}
