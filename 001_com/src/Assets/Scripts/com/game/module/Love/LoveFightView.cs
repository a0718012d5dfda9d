/*
 * Drives the battle overlay for the love-copy dungeon: it shows wave, score and max-wave numbers
 * from LoveMode score messages, runs a visible countdown and a revive countdown, and slides its
 * container in or out. Handler reacts to each score message and pauses the player's AI and the
 * battle's left-time clock for five seconds while a countdown is active. Update ticks both
 * countdowns once per second, so their values are decremented in whole-second steps. Handler only
 * runs between RegisterUpdateHandler and CancelUpdateHandler.
 */
using Com.Game.Module.Role;
using com.game;
using com.game.module;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    public class LoveFightView : BaseView<LoveFightView>,BattleViewNode
    {
        private UILabel lab_score;
        private UILabel lab_wave;
        private UILabel lab_waveMax;
        private UILabel lab_reviveTime;
        private UILabel lab_downTime;

        private UISprite spr_back;
        private GameObject container;

        public LoveFightView()
        {
        }

        private bool isFist = true;
        /// <summary>
        /// Starting at -1 makes the first Update with Time.time above zero tick at once instead of
        /// waiting a full second.
        /// </summary>
        private float lastTime = -1f;
        private int copyDownTime = 6;

        /// <summary>
        /// Returns true and opens this view only when the current map is a love copy, letting the
        /// battle view pick this node over others.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isLoveCopy)
            {
                battle.CloseTopView(false);
                OpenView();
                return true;
            }
            return false;
        }

        protected override void Init()
        {
            container = FindChild("container");
            lab_wave = FindInChild<UILabel>("container/wave/label");
            lab_score = FindInChild<UILabel>("container/score/label");
            lab_waveMax = FindInChild<UILabel>("container/waveMax/label");
            lab_downTime = FindInChild<UILabel>("container/downTime");

            spr_back = FindInChild<UISprite>("container/background");

            // The revive label is taken from MainView, not from this view, so it is shown and
            // hidden here but lives outside this panel.
            lab_reviveTime = Singleton<MainView>.Instance.FindInChild<UILabel>("revive");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam += Handler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam -= Handler;
        }

        private bool isDownTime;
        private void Handler(object sender, int code, object param)
        {
            // Only code 36 is handled; param is then cast to LoveLoveDungeonScoreMsg_77_36, and
            // other codes are ignored.
            if (code == 36)
            {
                var data = (LoveLoveDungeonScoreMsg_77_36)param;
                lab_wave.text = data.wave.ToString();
                lab_score.text = data.score.ToString();
                lab_waveMax.text = data.waveMax.ToString();
                isDownTime = data.time > 0;
                // The countdown is rearmed only after it has fully run out, so repeated messages
                // while it is still running do not restart it.
                if (isDownTime && copyDownTime == 0)
                {
                    copyDownTime = 6;
                }
                if (!isDownTime)
                {
                    Singleton<BattleView>.Instance.StartLeftTime();
                }
                if (MeVo.instance.Controller != null && MeVo.instance.Controller.AiController != null && isDownTime)
                {
                    isFist = false;
                    MeVo.instance.Controller.AiController.SetAi(false);
                    Singleton<BattleView>.Instance.StopLeftTime();
                    // After five seconds AI and the left-time clock are switched back on, matching
                    // the roughly five visible countdown ticks.
                    vp_Timer.In(5f, () =>
                    {
                        MeVo.instance.Controller.AiController.SetAi(true);
                        Singleton<BattleView>.Instance.StartLeftTime();
                    });
                }
            }
        }

        private int reviveTime;
        public override void Update()
        {
            // Both countdowns tick together here at most once per second, driven by wall time
            // rather than frame count.
            if (Time.time - lastTime > 1f)
            {
                lastTime = Time.time;
                if (copyDownTime > 0 && isDownTime)
                {
                    NGUITools.SetActive(lab_downTime, true);
                    // Decrementing before display means a value of 6 shows 5, 4, 3, 2, 1, 0, then
                    // the label hides on the next tick.
                    copyDownTime--;
                    lab_downTime.text = copyDownTime.ToString();
                }
                else
                {
                    NGUITools.SetActive(lab_downTime, false);
                }

                if (reviveTime > 0)
                {
                    NGUITools.SetActive(lab_reviveTime, true);
                    reviveTime--;
                    lab_reviveTime.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
                    // When the count reaches zero, the label is hidden and RoleMode.ReLife(4) is
                    // called in that same tick.
                    if (reviveTime == 0)
                    {
                        NGUITools.SetActive(lab_reviveTime, false);
                        Singleton<RoleMode>.Instance.ReLife(4);
                    }
                }
            }
        }

        public void Revive()
        {
            // Starts the revive countdown that Update displays as 5 down to 0 before calling
            // ReLife.
            reviveTime = 6;
        }

        protected override void HandleAfterOpenView()
        {
            // The half-second delay postpones showing the battle view and making the background
            // fully opaque until after opening.
            vp_Timer.In(0.5f, () =>
            {
                Singleton<BattleView>.Instance.SetActive(true);
                spr_back.alpha = 1;
            });
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing resets the countdown to 5 and hides the shared revive label, since that
            // label stays visible otherwise.
            copyDownTime = 5;
            NGUITools.SetActive(lab_reviveTime, false);
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                var pos = container.transform.localPosition;
                // Both branches keep the current y and z and tween x between -250 and 0 over 0.5
                // seconds; showing slides in, hiding slides out.
                TweenUtils.AddTweenPositionComponent(container, new Vector3(-250, pos.y, pos.z), new Vector3(0, pos.y, pos.z), 0.5f, true);
            }
            else
            {
                var pos = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(0, pos.y, pos.z), new Vector3(-250, pos.y, pos.z), 0.5f, true);
            }
        }
    }
}
