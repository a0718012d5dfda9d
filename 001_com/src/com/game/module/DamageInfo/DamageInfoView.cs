/*
 * Keeps a static pool of six damage records and shows an arena result panel that closes itself
 * after a countdown. OpenView stores the arena flag and a close callback before the base open, so
 * HandleAfterOpenView can fill NewRankTips from ArenaMode's arena data and start a ten-step timer.
 * The timer's last tick or a click on the mask asks ArenaMode for fresh arena info and closes the
 * view, and HandleBeforeCloseView then runs the stored callback. ClearCacheDamage resets the pool
 * and closes the view, unless NeedClear was false, which skips one clear.
 */
using com.game.data;
using System;
using UnityEngine;
using XLua;
using com.game.module.test;
using com.game.manager;
using Com.Game.Utils;
using Com.Game.Module.Waiting;
using com.game.vo;
using com.game.utils;
using com.game.module.fight.arpg;
using Com.Game.Module.Arena;
using Com.Game.Module.Manager;
using Com.Game;
using com.game.Public.Confirm;
using com.game.consts;

namespace com.game.module.DamageInfo
{
    class DamageInfoView : BaseView<DamageInfoView>
    {
        public delegate void Callback();

        public DamageInfoView()
        {
            
        }

        public override string url
        {
            get { return "UI/DamageInfo/DamageInfoView.assetbundle"; }
        }
        static  CacheDamageVo[] _DamageVos;
        private UILabel time;
        /// <summary>
        /// One handle is shared by every countdown, so cancelling it stops a timer left from an
        /// earlier open.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
        private Callback callBack;
        /// <summary>
        /// One-shot skip: when false, the next ClearCacheDamage only sets it back to true.
        /// </summary>
        public static bool NeedClear=true;
        bool isArena = false;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The pool is built with six entries on first read and reused after that; ClearCacheDamage
        /// resets the entries in place rather than replacing them.
        /// </summary>
        public static CacheDamageVo[] DamageVos
        {
            get
            {
                if (_DamageVos == null)
                {
                    _DamageVos = new CacheDamageVo[6];
                    for (int i = 0; i < _DamageVos.Length;i++ )
                    {
                        _DamageVos[i] = new CacheDamageVo();
                    }
                }
                return DamageInfoView._DamageVos;
            }
        }

        public static void ClearCacheDamage()
        {
            if (!NeedClear)
            {
                NeedClear = true;
                return;
            }
            for (int i = 0; i < DamageVos.Length; i++)
            {
                DamageVos[i].IsBeUse = false;
                DamageVos[i].DamageIce = DamageVos[i].DamageThunder = DamageVos[i].DamageFire = DamageVos[i].DamageNormal = 0;
            }
            Singleton<DamageInfoView>.Instance.CloseView();
        }

        protected override void Init()
        {
            // Looks up the panel widgets by path and hides the panel; HandleAfterOpenView and
            // OpenNewRankTips use these fields, and only arena opens show the panel.
            NewRankTips = FindInChild<Transform>("NewRankTips").gameObject;
            win = NGUITools.FindInChild<UISprite>(NewRankTips, "window/head/win");
            fail = NGUITools.FindInChild<UISprite>(NewRankTips, "window/head/fail");

            curRank = FindInChild<UILabel>("NewRankTips/window/body/txt_title");
            historyTopRank = FindInChild<UILabel>("NewRankTips/window/body/HistoryTop/Value");
            upRank = FindInChild<UILabel>("NewRankTips/window/body/RankChange/Value");
            dailyAward = FindInChild<UILabel>("NewRankTips/window/body/DailyAward/Value");
            challengeAward = FindInChild<UILabel>("NewRankTips/window/body/ChallengeAward/Value");

            FindInChild<Button>("NewRankTips/mask").onClick = TipsCloseOnClick;

            time = FindInChild<UILabel>("NewRankTips/window/time");
            time.text = string.Empty;
            NewRankTips.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            if (isArena)
            {
                OpenNewRankTips();

                NewRankTips.SetActive(true);

                // Stops any earlier countdown before starting a new one on the same handle.
                autoStepHandler.Cancel();

                // The label shows 10 at once, then the timer fires ten times one second apart,
                // showing 9 down to 0; after the tick that shows 0 the counter is -1, and if the
                // view is still active it refreshes arena info and closes.
                int iterator = 9;
                time.text = string.Format(LanguageManager.GetWord("DamageInfoView_500"), iterator + 1);
                vp_Timer.In(1, () =>
                {
                    time.text = string.Format(LanguageManager.GetWord("DamageInfoView_500"), iterator);
                    iterator--;

                    if (iterator < 0 && gameObject != null && gameObject.activeSelf)
                    {
                        Singleton<ArenaMode>.Instance.ApplyArenaInfo();
                        CloseView();
                    }
                }, (iterator + 1), autoStepHandler);
            }
        }


        ArenaVo arenaViewInfo = new ArenaVo();
        GameObject NewRankTips;
        UISprite win;
        UISprite fail;
        UILabel curRank;
        UILabel historyTopRank;
        UILabel upRank;
        UILabel challengeAward;
        UILabel dailyAward;
        /// <summary>
        /// Rank before the challenge, compared with the new rank to show how far it rose.
        /// </summary>
        public static  uint curMyRank = 0;
        /// <summary>
        /// The stored callback runs on every close, arena or not.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (callBack != null)
            {
                callBack.Invoke();
            }
        }

        /// <summary>
        /// The slider gets value / max; the label shows "0" for zero, otherwise the rounded value
        /// and percentage, e.g. 250 of 1000 gives 0.25 and "250 (25%)".
        /// </summary>
        private void UpdateValue(GameObject obj, double value, double max)
        {
            float slider = (float)(value / max);
            obj.GetComponent<UISlider>().value = slider;
            NGUITools.FindInChild<UILabel>(obj, "value").text = value == 0 ? "0" : Math.Round(value) + " (" + Math.Round(slider * 100) + "%)";
        }

        public void OpenView(Callback callBack = null, bool isArena = false)
        {
            // isArena is set before base.OpenView because HandleAfterOpenView reads it.
            this.isArena = isArena;
            if (isArena)
            {
                arenaViewInfo = Singleton<ArenaMode>.Instance.myArenaVo;
            }

            this.callBack = callBack;
            base.OpenView();
        }

        private void TipsCloseOnClick(GameObject go)
        {
            Singleton<ArenaMode>.Instance.ApplyArenaInfo();
            CloseView();
        }
        public void OpenNewRankTips()
        {
            // Puts the panel on the Viewport layer before it is filled and shown.
            global::NGUITools.SetLayer(NewRankTips, UnityEngine.LayerMask.NameToLayer("Viewport"));
            ArenaVo myArenaVo = Singleton<ArenaMode>.Instance.myArenaVo;
            if (Singleton<ArenaMode>.Instance.IsGetNewRank)
            {
                curRank.text = LanguageManager.GetWord("ArenaMainView_200") + string.Format("[ff8400]{0}[-]", myArenaVo.rank) + LanguageManager.GetWord("ArenaMainView_300");
            }
            else
            {
                curRank.text = LanguageManager.GetWord("ArenaMainView_500");
            }
            
            historyTopRank.text = myArenaVo.bestRank.ToString();
            // The rise is old rank minus new rank only when the old one is larger, e.g. 50 to 30
            // shows 20; an equal or worse rank shows 0, which also keeps the unsigned subtraction
            // from wrapping.
            upRank.text = (curMyRank > myArenaVo.rank ? curMyRank - myArenaVo.rank : 0).ToString();
            dailyAward.text = myArenaVo.awardArenaCoin.ToString();
            challengeAward.text = myArenaVo.reward.ToString();

            // A challengeResult of 0 shows the win header; any other value shows fail.
            NGUITools.SetActive(win, myArenaVo.challengeResult == 0);
            NGUITools.SetActive(fail, myArenaVo.challengeResult != 0);

            // The best rank is updated only after its text was read, so the label shows the best
            // rank from before this challenge.
            Singleton<ArenaMode>.Instance.UpdateMyBestRank(Singleton<ArenaMode>.Instance.myArenaVo.rank);
        }
    }
}
