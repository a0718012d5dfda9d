/*
 * Drives the side panel for a strength-stone dungeon run, rating the run by how much energy it has
 * consumed and tallying the stones and gold collected. HandleAfterOpenView reads the map's entry
 * cost from the refine list and zeroes every counter. Each UPDATE_ENERGY event from FiveRefineMode
 * then recomputes consumed energy, the wave counter and the two stars. UpdateInfo is called with a
 * pickup total to set one of the four award counters and pulse it. TryOpen opens the panel only on
 * strength-stone maps, and SetActive slides it in or out.
 */
using System.Collections.Generic;
using com.game;
using Com.Game.Module.FiveRefine;
using Com.Game.Utils;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    public class StrengthCopyBattleView : BaseView<StrengthCopyBattleView>, BattleViewNode
    {
        /// <summary>
        /// Two star sprites: index 0 dims from 30 consumed energy, and index 1 only above 60.
        /// </summary>
        private List<UISprite> sprStars;

        private UISlider sli_vigor;

        private UILabel lab_useVigor;

        private UILabel lab_wave;

        private UILabel lab_wipe;

        private UILabel lab_award;

        private UILabel lab_middle;

        private UILabel lab_high;

        private UILabel lab_vigor;

        private UILabel lab_low;

        private UILabel lab_gold;

        private UISprite spr_gx;

        private Button btnLeft;

        private GameObject container;

        private GameObject mainContainer;

        private bool isOpen = true;

        /// <summary>
        /// Energy cost of entering the current map, taken from its entry in the refine list.
        /// </summary>
        private int useVigor;

        /// <summary>
        /// Energy consumed so far, which is the entry cost plus whatever was spent since the first
        /// energy update.
        /// </summary>
        private int curUseVigor;

        /// <summary>
        /// Energy at the first energy update after opening; zero means it has not been captured
        /// yet.
        /// </summary>
        private int haveVigor;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public StrengthCopyBattleView()
        {
            sprStars = new List<UISprite>();
        }

        protected override void Init()
        {
            mainContainer = FindChild("container");
            btnLeft = FindInChild<Button>("container/btnLeft");
            // The lambda reads the container field at click time, so the assignment on the next
            // line is in place by then.
            btnLeft.onClick = delegate
            {
                FunctionMenuSwitch(container, ref isOpen, btnLeft);
            };
            container = FindChild("container/container");
            for (int i = 0; i < 2; i++)
            {
                sprStars.Add(FindInChild<UISprite>(string.Format("container/container/stars/{0}", i)));
            }
            sli_vigor = FindInChild<UISlider>("container/container/useVigor/slider");
            lab_award = FindInChild<UILabel>("container/container/award/award");
            lab_useVigor = FindInChild<UILabel>("container/container/time");
            lab_useVigor.text = string.Empty;
            lab_wave = FindInChild<UILabel>("container/container/wave/wave");
            lab_wipe = FindInChild<UILabel>("container/container/wipe/label");
            lab_middle = FindInChild<UILabel>("container/container/award/middle/middle");
            lab_high = FindInChild<UILabel>("container/container/award/high/high");
            lab_low = FindInChild<UILabel>("container/container/award/low/low");
            lab_vigor = FindInChild<UILabel>("container/container/vigor/vigor");
            spr_gx = FindInChild<UISprite>("container/container/wipe");
            // Fixed item icons for the low, middle and high stone counters and the gold counter.
            // UpdateInfo types 0 to 3 fill their labels in that same order.
            FindInChild<UISprite>("container/container/award/low").SetItemIcon(100001L);
            FindInChild<UISprite>("container/container/award/middle").SetItemIcon(100002L);
            FindInChild<UISprite>("container/container/award/high").SetItemIcon(100003L);
            lab_gold = FindInChild<UILabel>("container/container/award/gold/gold");
            FindInChild<UISprite>("container/container/award/gold").SetItemIcon(900003L);
        }

        protected override void HandleAfterOpenView()
        {
            lab_useVigor.text = string.Empty;
            // The object stays hidden until TryOpen activates it after OpenView.
            gameObject.SetActive(value: false);
            List<PTrialInfo> refineList = Singleton<FiveRefineMode>.Instance.refineList;
            if (refineList != null)
            {
                // Find returns null when no entry matches, so the list must hold one for the
                // current map. If the list itself is null, useVigor keeps its value from a
                // previous open.
                useVigor = refineList.Find((PTrialInfo i) => i.mapid == MapParser.Instance.MapId).energyCost;
            }
            // Zeroing this makes the next energy update capture a fresh baseline.
            haveVigor = 0;
            sli_vigor.value = 0f;
            lab_high.text = "X0";
            lab_middle.text = "X0";
            lab_low.text = "X0";
            lab_gold.text = "X0";
            lab_vigor.text = string.Empty;
            lab_wave.text = string.Empty;
            lab_wipe.color = ColorConst.GREEN_COLOR;
            spr_gx.spriteName = "g";
            sprStars[1].spriteName = "star02";
            sprStars[0].spriteName = "star02";
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += Hander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= Hander;
        }

        private void Hander(object sender, int code)
        {
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
            {
                UpdateFiveRefineInfo();
            }
        }

        private void UpdateFiveRefineInfo()
        {
            // Checks the player's current map id, whereas TryOpen checks the parsed map id.
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MeVo.instance.mapId))
            {
                // Captures the baseline only once. If CurEnergy is itself zero at that point, the
                // capture repeats on the next update.
                if (haveVigor == 0)
                {
                    haveVigor = Singleton<FiveRefineMode>.Instance.CurEnergy;
                }
                lab_wave.text = Singleton<FiveRefineMode>.Instance.curWave + "/" + Singleton<FiveRefineMode>.Instance.maxWave;
                lab_vigor.text = Singleton<FiveRefineMode>.Instance.CurEnergy + "/100";
                // Worked example: a baseline of 80, current energy of 55 and entry cost of 10 give
                // 80 - 55 + 10 = 35. That lands in the middle band, so star 0 dims, the wipe
                // marker turns red, and the text shows 35 against the 60 limit with rating 1.
                curUseVigor = haveVigor - Singleton<FiveRefineMode>.Instance.CurEnergy + useVigor;
                // Above 60 both stars dim, and from 30 to 60 one star dims. Below 30 the text
                // shows usage against the 30 limit with rating 2. Stars are never restored here,
                // only in HandleAfterOpenView.
                if (curUseVigor > 60)
                {
                    lab_useVigor.text = LanguageManager.GetWord("MaterialsCopyBattleView_200");
                    sprStars[1].spriteName = "star01";
                    sprStars[0].spriteName = "star01";
                }
                else if (curUseVigor >= 30)
                {
                    lab_useVigor.text = string.Format(LanguageManager.GetWord("StrengthCopyBattleView_100"), curUseVigor, 60, 1);
                    sprStars[0].spriteName = "star01";
                    lab_wipe.color = ColorConst.red;
                    spr_gx.spriteName = "x";
                }
                else
                {
                    lab_useVigor.text = string.Format(LanguageManager.GetWord("StrengthCopyBattleView_100"), curUseVigor, 30, 2);
                }
            }
        }

        /// <summary>
        /// Replaces one award label with num rather than adding to it, then pulses the label. Type
        /// 0 is low, 1 middle and 2 high stones, and 3 is gold; other types are ignored.
        /// </summary>
        public void UpdateInfo(int type, uint num)
        {
            switch (type)
            {
                case 0:
                    {
                        lab_low.text = "X" + num;
                        PlayTween(lab_low.gameObject);
                        break;
                    }
                case 1:
                    {
                        lab_middle.text = "X" + num;
                        PlayTween(lab_middle.gameObject);
                        break;
                    }
                case 2:
                    {
                        lab_high.text = "X" + num;
                        PlayTween(lab_high.gameObject);
                        break;
                    }
                case 3:
                    {
                        lab_gold.text = "X" + num;
                        PlayTween(lab_gold.gameObject);
                        break;
                    }
            }
        }

        /// <summary>
        /// Resetting the scale first means a pulse that starts during a previous one still begins
        /// from normal size. The timer snaps the label back to normal size after 0.3 seconds, just
        /// after the 0.2-second grow ends.
        /// </summary>
        private void PlayTween(GameObject go)
        {
            go.transform.localScale = Vector3.one;
            TweenScale.Begin(go, 0.2f, new Vector3(1.5f, 1.5f));
            vp_Timer.In(0.3f, delegate
            {
                go.transform.localScale = Vector3.one;
            }, null);
        }

        /// <summary>
        /// Returns false on other maps so the caller can try another node. On success it closes the
        /// top view and shows the exit button before opening.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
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
                // Slides the panel from x = -250 to 0 over 0.5 seconds, keeping y and z. The else
                // branch runs the reverse move.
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
