/*
 * Builds and drives the boss-challenge panel: it sets up the close and rules buttons, fills the
 * attempts label, and enables or disables the start and guwu buttons from BossMode state. It also
 * runs a per-second countdown while the boss is dead. BossMode's dataUpdated event re-runs Init on
 * UPDATE_START and refreshes the guwu display on UPDATE_GUWU_INFO. Opening the view asks BossMode
 * for info and opens BossTopListView, whose gameObject is bound to the "topList" child only while
 * it is still null. The countdown state lives in time_end, which Init seeds and UpdateBossTime
 * consumes.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.cmd;
using com.game.vo;
using UnityEngine;
using com.game.module.fight;
using Com.Game.Utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Arena;
using com.game.Public.Message;
using com.game.module.Experience;
using Com.Game.Module.Guild;

namespace Com.Game.Module.Boss
{
    public class BossView : BaseView<BossView>
    {
        #region override View Method

        /// <summary>
        /// Also passed to RulesView, so the rules shown belong to this panel.
        /// </summary>
        public override int panelID
        {
            get { return 45; }
        }

        #endregion override View Method

        private UILabel leftNum;
        private Button btngw;
        private Button btnStart;
        private UILabel bossTime;

        #region logic

        public BossView()
        {
        }

        #region override Method
        protected override void Init()
        {
						// The state argument is not checked, so every press callback opens the
						// rules.
						FindInChild<Button>("bg/rule").onPress = (go, state) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

            FindInChild<Button>("btn_close").onClick = (obj) =>
            {
                CloseView();
            };

            GameObject open = FindChild("open");
            open.SetActive(true);

            leftNum = FindInChild<UILabel>("open/leftTime");
            btngw = FindInChild<Button>("open/btn_guwu");
            btnStart = FindInChild<Button>("open/btn_start");
            bossTime = FindInChild<UILabel>("open/bossTime");
            bossTime.SetActive(false);
            // This must come after the lookups above, because UpdateBossSate writes to leftNum,
            // btngw and btnStart.
            UpdateBossSate();
            if(Singleton<BossMode>.Instance.isDie)
            {
                // UpdateBossTime decrements before it displays, so the first value shown is
                // countdownTime minus one; for example, 125 shows 02:04.
                time_end = Singleton<BossMode>.Instance.countdownTime;
                bossTime.SetActive(true);
                UpdateBossTime();
            }
            // Passing true includes inactive children; only sprites with no atlas get
            // ExperienceAtlas, and those already assigned keep theirs.
            UIAtlas cAtlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
            UISprite[] sps = gameObject.GetComponentsInChildren<UISprite>(true);
            foreach (var item in sps)
            {
                if (item.atlas == null)
                {
                    item.atlas = cAtlas;
                }
            }
            // The null check stops a re-run of Init (on UPDATE_START) from rebinding the list; on
            // first binding the list starts hidden.
            if(Singleton<BossTopListView>.Instance.gameObject == null)
            {
                Singleton<BossTopListView>.Instance.gameObject = FindChild("topList");
                Singleton<BossTopListView>.Instance.gameObject.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<BossMode>.Instance.GetInfo();
            Singleton<BossTopListView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<BossTopListView>.Instance.CloseView();
        }

        public override void Destroy()
        {
          
            Singleton<BossTopListView>.Instance.Clear();
        }

        /// <summary>
        /// A positive GuwuCount shows fNum and hides the guwu button; zero hides fNum but leaves
        /// the button as it was.
        /// </summary>
        void SetGuwu()
        {
            if (Singleton<BossMode>.Instance.GuwuCount > 0)
            {
                FindChild("open/fNum").SetActive(true);
                btngw.SetActive(false);
            }
            else
            {
                FindChild("open/fNum").SetActive(false);
            }
        }

        void onGuWuClick(GameObject go)
        {
            // The cost is inserted into the BossView_600 text; GuWu runs only from the OK
            // callback.
            string word = string.Format(LanguageManager.GetWord("BossView_600"), Singleton<BossMode>.Instance.GuwuCost);
            ConfirmMgr.Instance.ShowOkCancelAlert(word,
                        "OK_CANCEL", () =>
                        {
                            Singleton<BossMode>.Instance.GuWu();
                        },
                        NGUIText.Alignment.Automatic);
        }


        public override void RegisterUpdateHandler()
        {
            // The same method group is removed in CancelUpdateHandler, so the two calls pair up.
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        void UpdateBossHandler(object sender, int code)
        {
            // Any other code is ignored; UPDATE_START rebuilds the whole panel, including the
            // button handlers.
            if (code == Singleton<BossMode>.Instance.UPDATE_START)
            {
                Init();
            }
            else if (code == Singleton<BossMode>.Instance.UPDATE_GUWU_INFO)
            {
                SetGuwu();
            }
        }


         void UpdateBossSate()
        {
            // Entry is allowed only when attempts remain, the boss is alive and RestTimeLeft has
            // run out; otherwise both buttons are disabled.
            if (Singleton<BossMode>.Instance.RestTimes > 0 && !(Singleton<BossMode>.Instance.isDie) && Singleton<BossMode>.Instance.RestTimeLeft <= 0)
            {
                btngw.isEnabled = true;
                btnStart.isEnabled = true;
                leftNum.text = "[4e321e]" + LanguageManager.GetWord("BossView_100") + "[-]" + Singleton<BossMode>.Instance.RestTimes;
                btnStart.onClick = (obj) =>
                {
                    // If CheckShowQuitTips returns true, entry is left to the callback it was
                    // given; otherwise the scene is entered at once.
                    if (ExperienceMode.CheckShowQuitTips(() => {
                        Singleton<BossControl>.Instance.EnterBossScene();
                    }))
                    {
                        return;
                    }
                    else
                    {
                        Singleton<BossControl>.Instance.EnterBossScene();
                    }
                };

                btngw.onClick = onGuWuClick;
            }
            else
            {
                btngw.isEnabled = false;
                btnStart.isEnabled = false;
                if (Singleton<BossMode>.Instance.RestTimes <= 0)
                {
                    leftNum.text = LanguageManager.GetWord("BossView_700");
                }
                else
                {
                    leftNum.text = "[4e321e]" + LanguageManager.GetWord("BossView_100") + "[-]" + Singleton<BossMode>.Instance.RestTimes;
                }
            }
            // Runs after the enable logic, so a positive GuwuCount hides the guwu button even when
            // it was just enabled.
            SetGuwu();
        }


        /// <summary>
        /// Seconds left on the boss countdown; it is unsigned, and the zero check stops it from
        /// decrementing past zero.
        /// </summary>
        uint time_end;
        void UpdateBossTime()
        {
            if (time_end > 0)
            {
                time_end--;
                // For example, 124 gives minute 2 and second 4, shown as "02:04".
                uint minute = time_end / 60;
                uint second = time_end % 60;
                bossTime.text = com.game.consts.ColorConst.Color2Text(LanguageManager.GetWord("BossView_800")) + com.game.consts.ColorConst.GreenText(string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second));
                // Cancels any pending UpdateBossTime timer before scheduling the next one, so a
                // re-run of Init cannot start a second chain.
                vp_Timer.CancelAll("UpdateBossTime");
                vp_Timer.In(1f, UpdateBossTime, null);
            }
            else
            {
                // When the countdown ends, the label is hidden and the button state is worked out
                // again.
                bossTime.SetActive(false);
                UpdateBossSate();
            }
        }

        #endregion 
        #endregion logic
    }
}
