/*
 * Shows camp kitchen standings: two score labels filled from the key 1 and key 2 entries of a
 * CampKitchenInfoMsg_115_21, a countdown under btn_go, and two buttons that send
 * CampControl.Send115_22 with 0 or 1, each labelled with a bag count. The message starts as
 * CampMode.m_info and is replaced whenever CampMode reports code 21. A code 22 report triggers a
 * fresh Send115_21 request, and Update also polls with Send115_21 every ten seconds. Between
 * replies, Update steps the countdown once per second. Which argument each side sends and which
 * goods it counts depend on MeVo.instance.campGroup, checked on open and on each goods update.
 */
using com.game;
using com.game.autoroad;
using com.game.module.test;
using UnityEngine;
using com.game.module.battle;
using com.game.utils;
using Proto;
using PCustomDataType;
using com.u3d.bases.display.controler;
using com.game.vo;
using Com.Game.Module.Role;

namespace Com.Game.Module.Camp
{
    public class CampTaskDescView : BaseView<CampTaskDescView>
    {
        private UILabel lab_scoreL;
        private UILabel lab_scoreR;

        private Button Btn_Left;

        private Button Btn_Right;

        private Button btn_go;

        private UILabel Lab_Left;

        private UILabel Lab_Right;

        private UILabel lab_time;

        /// <summary>
        /// Latest standings; its list must contain entries with keys 1 and 2, because the score
        /// labels read .val straight from the Find results.
        /// </summary>
        private CampKitchenInfoMsg_115_21 m_RankmsgInfo;
        private float time = 0;
        /// <summary>
        /// Seconds left on the countdown; -1 means no time has arrived yet, and Update then leaves
        /// the label alone.
        /// </summary>
        private float downTime = -1;
        /// <summary>
        /// Time.time of the last one-second tick; starting at 0 makes the first Update tick
        /// straight away once Time.time is at least 1.
        /// </summary>
        private float secondTime = 0;

        public CampTaskDescView()
        {
            m_RankmsgInfo = Singleton<CampMode>.Instance.m_info;
            // The ten-second poll is timed from construction, not from each opening of the view.
            time = Time.time;
        }

        protected override void Init()
        {
            lab_scoreL = FindInChild<UILabel>("sugar/count1");
            lab_scoreR = FindInChild<UILabel>("sugar/count2");
            Btn_Left = FindInChild<Button>("btn_left");
            Btn_Right = FindInChild<Button>("btn_right");
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = (obj) =>
            {
                // Walks the player to a fixed map point; the arrival callback turns on half-AI
                // only when BattleMode does not already report half-auto.
                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(47.5f, 0, 51f), 0,
                    (a) =>
                    {
                        if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
                        {
                            (AppMap.Instance.me.Controller.AiController as com.u3d.bases.controller.MeAiController).SetHalfAi(true);
                        }
                    }, false);
            };

            lab_time = btn_go.FindInChild<UILabel>("time");

            Lab_Left = FindInChild<UILabel>("btn_left/label");
            Lab_Right = FindInChild<UILabel>("btn_right/label");
            // These handlers are replaced in HandleAfterOpenView according to the camp.
            Btn_Left.onClick = (go) =>
            {
                Singleton<CampControl>.Instance.Send115_22(0);
            };
            Btn_Right.onClick = (go) =>
            {
                Singleton<CampControl>.Instance.Send115_22(1);
            };
        }

        protected override void HandleAfterOpenView()
        {
            // Clears any countdown from a previous opening; the time label stays empty until a
            // code 21 reply arrives.
            downTime = -1;
            lab_time.text = string.Empty;
            lab_scoreL.text = m_RankmsgInfo.list.Find(o => o.key == 1).val.ToString();
            lab_scoreR.text = m_RankmsgInfo.list.Find(o => o.key == 2).val.ToString();

            // For camp 1 the left button sends 0 and counts goods 100087, and the right sends 1
            // and counts 100088. For any other camp the mapping flips: left sends 1 and counts
            // 100090, right sends 0 and counts 100089.
            if (MeVo.instance.campGroup == 1)
            {
                Btn_Left.onClick = (go) =>
                {
                    Singleton<CampControl>.Instance.Send115_22(0);
                };
                Btn_Right.onClick = (go) =>
                {
                    Singleton<CampControl>.Instance.Send115_22(1);
                };

                int t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100087);
                Lab_Left.text = string.Format(LanguageManager.GetWord("CampTaskDescView_100"),
                    t_count.ToString());

                t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100088);
                Lab_Right.text = string.Format(LanguageManager.GetWord("CampTaskDescView_200"),
                    t_count.ToString());
            }
            else
            {
                Btn_Left.onClick = (go) =>
                {
                    Singleton<CampControl>.Instance.Send115_22(1);
                };
                Btn_Right.onClick = (go) =>
                {
                    Singleton<CampControl>.Instance.Send115_22(0);
                };
                int t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100090);
                Lab_Left.text = string.Format(LanguageManager.GetWord("CampTaskDescView_300"),
                    t_count.ToString());
                t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100089);
                Lab_Right.text = string.Format(LanguageManager.GetWord("CampTaskDescView_400"),
                    t_count.ToString());
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdatedWithParam += UpdateGoodsParamHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += updateGoods;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdatedWithParam -= UpdateGoodsParamHandler;
            Singleton<GoodsMode>.Instance.dataUpdated -= updateGoods;
        }

        void updateGoods(object sender, int code)
        {
            // Only reacts to events raised by GoodsMode itself; the counts use the same goods ids
            // as on open but different text keys.
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (MeVo.instance.campGroup == 1)
                {
                    int t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100087);
                    Lab_Left.text = string.Format(LanguageManager.GetWord("CampTaskDescView_500"),
                        t_count.ToString());

                    t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100088);
                    Lab_Right.text = string.Format(LanguageManager.GetWord("CampTaskDescView_600"),
                        t_count.ToString());
                }
                else
                {
                    int t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100090);
                    Lab_Left.text = string.Format(LanguageManager.GetWord("CampTaskDescView_700"),
                        t_count.ToString());
                    t_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100089);
                    Lab_Right.text = string.Format(LanguageManager.GetWord("CampTaskDescView_800"),
                        t_count.ToString());
                }
            }
        }

        void UpdateGoodsParamHandler(object sender, int code, object param)
        {
            if (sender == Singleton<CampMode>.Instance)
            {
                // Code 22 is answered with a fresh standings request, whose reply is handled below
                // as code 21.
                if (code == 22)
                {
                    Singleton<CampControl>.Instance.Send115_21();
                }
                if (code == 21)
                {
                    // param must be a CampKitchenInfoMsg_115_21 for the score reads; the
                    // countdown, though, is read from CampMode.m_info rather than from param.
                    m_RankmsgInfo = param as CampKitchenInfoMsg_115_21;
                    lab_scoreL.text = m_RankmsgInfo.list.Find(o => o.key == 1).val.ToString();
                    lab_scoreR.text = m_RankmsgInfo.list.Find(o => o.key == 2).val.ToString();

                    if (Singleton<CampMode>.Instance.m_info.time == 0)
                    {
                        // [00ff00] is an NGUI colour tag that shows the text in green.
                        lab_time.text = "[00ff00]" + LanguageManager.GetWord("CampActionWarView_900");
                    }
                    else
                    {
                        downTime = Singleton<CampMode>.Instance.m_info.time;
                        lab_time.text = LanguageManager.GetWord("CampActionWarView_800") +
                                        TimeUtil.GetTimeMmss((int) downTime);
                    }
                }
            }
        }

        /// <summary>
        /// Runs two independent clocks, a ten-second poll and a one-second countdown tick, both
        /// measured with Time.time.
        /// </summary>
        public override void Update()
        {
            if (Time.time - time >= 10)
            {
                Singleton<CampControl>.Instance.Send115_21();
                time = Time.time;
            }
            if (Time.time - secondTime >= 1)
            {
                secondTime = Time.time;
                // Example: a reply of 3 shows 3 seconds, and the next ticks show 2 and then 1.
                // From 1 the decrement stops, and -1 matches neither branch.
                if (downTime > 1)
                {
                    --downTime;
                    lab_time.text = LanguageManager.GetWord("CampActionWarView_800") +
                                    TimeUtil.GetTimeMmss((int)downTime);
                }
                else if (downTime == 0)
                {
                    lab_time.text = "[00ff00]" + LanguageManager.GetWord("CampActionWarView_900");
                }
            }
        }
    }
}
