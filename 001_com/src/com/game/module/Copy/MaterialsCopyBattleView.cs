/*
 * Drives the side panel shown during a material dungeon run. It rates the run by elapsed time
 * against two thresholds taken from the map's evaluation string, and lists up to three reward
 * items. TryOpen opens the panel only on material maps. HandleAfterOpenView then parses the
 * thresholds, fills the rewards, and resets both stars and the wipe marker to their starting look.
 * UpdateTime is then fed the remaining seconds and dims the stars as each threshold passes, while
 * the map mode's data event only refreshes useTime.
 */
using System.Collections.Generic;
using com.game;
using Com.Game.Utils;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using System;

namespace Com.Game.Module.Copy
{
    public class MaterialsCopyBattleView : BaseView<MaterialsCopyBattleView>, BattleViewNode
    {
        /// <summary>
        /// Two star sprites: index 0 dims once the first threshold passes, and index 1 dims only
        /// after the second.
        /// </summary>
        private List<UISprite> sprStars;

        /// <summary>
        /// Three reward card slots, which UpdateReward fills or hides.
        /// </summary>
        private List<GameObject> sprCards;

        private UISlider sli_time;

        private UILabel lab_time;

        private UILabel lab_fight;

        private UILabel lab_wipe;

        private UISprite spr_gx;

        private Button btnLeft;

        private GameObject container;

        private GameObject mainContainer;

        private bool isOpen = true;

        private int time;

        private int useTime;

        private float maxTime = 240f;

        private string[] str;

        /// <summary>
        /// Elapsed-seconds thresholds from the map's evaluation string. UpdateTime tests time1
        /// first and treats the span between them as the one-star-lost band, so it expects time0 to
        /// be below time1.
        /// </summary>
        private int time0;

        private int time1;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public MaterialsCopyBattleView()
        {
            sprStars = new List<UISprite>();
            sprCards = new List<GameObject>();
        }

        protected override void Init()
        {
            mainContainer = FindChild("container");
            btnLeft = FindInChild<Button>("container/btnLeft");
            // The lambda reads the container field when the button is clicked, so the assignment
            // on the next line is in place by then.
            btnLeft.onClick = delegate
            {
                FunctionMenuSwitch(container, ref isOpen, btnLeft);
            };
            container = FindChild("container/container");
            for (int l = 0; l < 2; l++)
            {
                sprStars.Add(FindInChild<UISprite>(string.Format("container/container/stars/{0}", l)));
            }
            for (int k = 0; k < 3; k++)
            {
                sprCards.Add(FindChild(string.Format("container/container/cards/{0}", k)));
            }
            sli_time = FindInChild<UISlider>("container/container/time/slider");
            lab_fight = FindInChild<UILabel>("container/container/fight/fight");
            lab_time = FindInChild<UILabel>("container/container/time");
            lab_time.text = string.Empty;
            lab_wipe = FindInChild<UILabel>("container/container/wipe/label");
            spr_gx = FindInChild<UISprite>("container/container/wipe");
        }

        protected override void HandleAfterOpenView()
        {
            // Drops the first and last character, then splits on commas. For example, a value of
            // "[60,120]" becomes "60,120", giving time0 = 60 and time1 = 120. At least two integer
            // entries are needed, or the parsing below throws.
            string evaluation = MapParser.Instance.MapVo.evaluation.Remove(MapParser.Instance.MapVo.evaluation.Length - 1).Remove(0, 1);
            char[] separator = new char[1] { ',' };
            str = evaluation.Split(separator);
            time0 = int.Parse(str[0]);
            time1 = int.Parse(str[1]);
            lab_time.text = string.Empty;
            UpdateReward();
            useTime = MapParser.Instance.MapVo.duration - (MapMode.EndTimestamp - ServerTime.Instance.Timestamp);
            // The object stays hidden until TryOpen activates it after OpenView returns.
            gameObject.SetActive(value: false);
            lab_fight.text = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId).fight_capacity.ToString();
            lab_wipe.color = ColorConst.GREEN_COLOR;
            // Resets the wipe marker and both stars, since UpdateTime only ever switches them to
            // the downgraded look.
            spr_gx.spriteName = "g";
            sprStars[1].spriteName = "star02";
            sprStars[0].spriteName = "star02";
        }

        public override void Update()
        {
        }

        public void UpdateTime(int lefttime)
        {
            // Guards against calls made before Init has located the label.
            if (lab_time == null)
            {
                return;
            }
            time = MapParser.Instance.MapVo.duration;
            // Elapsed seconds, clamped at zero when lefttime exceeds the map duration.
            useTime = time - lefttime;
            if (useTime < 0)
            {
                useTime = 0;
            }
            // Worked example with duration 240, time0 60 and time1 120. A lefttime of 200 gives
            // useTime 40, so the last branch shows 20 seconds left at rating 2. A lefttime of 150
            // gives 90, so the middle branch shows 30 seconds left at rating 1. A lefttime of 100
            // gives 140, and both stars go dim.
            if (useTime > time1)
            {
                lab_time.text = LanguageManager.GetWord("MaterialsCopyBattleView_500") + LanguageManager.GetWord("MaterialsCopyBattleView_200");
                sprStars[1].spriteName = "star01";
                sprStars[0].spriteName = "star01";
            }
            else if (useTime > time0)
            {
                lab_time.text = LanguageManager.GetWord("MaterialsCopyBattleView_400") + string.Format(LanguageManager.GetWord("MaterialsCopyBattleView_100"), TimeUtil.GetTimeMmss(time1 - useTime), 1);
                sprStars[0].spriteName = "star01";
                spr_gx.spriteName = "x";
                lab_wipe.color = ColorConst.red;
            }
            else
            {
                lab_time.text = LanguageManager.GetWord("MaterialsCopyBattleView_300") + string.Format(LanguageManager.GetWord("MaterialsCopyBattleView_100"), TimeUtil.GetTimeMmss(time0 - useTime), 2);
            }
        }

        public void UpdateReward()
        {
            SysDungeonRewardVo dataById = BaseDataMgr.instance.GetDataById<SysDungeonRewardVo>(MapParser.Instance.MapId);
            // reward_show holds one list per job unless it has a single entry shared by all jobs.
            // Since job is 1-based, job 1 reads index 0. Each inner array is an item id followed
            // by its count.
            uint[][] array = dataById.reward_show[(dataById.reward_show.Length != 1) ? (MeVo.instance.job - 1) : 0];
            for (int i = 0; i < 3; i++)
            {
                // Slots past the end of the list are hidden; for example, two rewards show cards 0
                // and 1 and hide card 2.
                if (i <= array.Length - 1)
                {
                    // AddMissingComponent reuses the existing container on later opens instead of
                    // stacking new ones.
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(sprCards[i]).initContainer();
                    itemContainer.setGoods(array[i][0], 0u, true, 0);
                    itemContainer.setItemCount(array[i][1], true, false);
                    itemContainer.updateGoodsSprite(true);
                    sprCards[i].SetActive(value: true);
                }
                else
                {
                    sprCards[i].SetActive(value: false);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= UpdateHandler;
        }

        private void UpdateHandler(object sender, int code)
        {
            // Code 2 recomputes elapsed time from the server clock and the mode's end timestamp.
            // The stars are not redrawn here; the next UpdateTime call redraws them.
            if (code == 2)
            {
                useTime = MapParser.Instance.MapVo.duration - (MapMode.EndTimestamp - ServerTime.Instance.Timestamp);
            }
        }

        /// <summary>
        /// Returns false on non-material maps so the caller can offer the battle view to another
        /// node. On success it closes the top view and shows the exit button before opening.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isMaterialCopy)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                OpenView();
                gameObject.SetActive(value: true);
                return true;
            }
            return false;
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                // Slides the panel from x = -250 to 0 over 0.5 seconds, keeping its current y and
                // z. The else branch runs the same move in reverse.
                Vector3 localPosition = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-250f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true);
            }
            else
            {
                Vector3 localPosition2 = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0f, localPosition2.y, localPosition2.z), new Vector3(-250f, localPosition2.y, localPosition2.z), 0.5f, true);
            }
        }
    }
}
