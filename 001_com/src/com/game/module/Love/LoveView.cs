/*
 * Runs a tabbed relationship window with four toggles: marriage, personal zone, tasks and
 * server-wide record. Selecting a toggle closes all five sub-views, opens one of them into this
 * window's panel and sets the title. OpenView(viewType, parm) stores a parameter per view type in
 * dicParam, which the marriage-proposal and personal-zone openers read later. Update refreshes the
 * red-dot hints every frame. Single players lose the task tab, and the record tab moves into its
 * slot. Closing and Clear pass through to the sub-views.
 */
using com.game.Public.Message;
using System;
using com.game.vo;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;
using System.Collections.Generic;
using com.game;
using com.game.Public.core;
using com.game.module.Baby;
using com.game.module.marry;
using UnityEngine;

/// <summary>
/// 一生一世界面（甜蜜值）（婚礼）
/// </summary>
namespace com.game.module.Love
{
    public class LoveView : BaseView<LoveView>
    {
        private UIGrid grid;                                      //导航

        private UIToggle tab_marry;                               //婚礼
        private UIToggle tab_zone;                                //个人空间
        private UIToggle tab_task;                                //亲密任务
        private UIToggle tab_record;                              //全服空间形象


        private UISprite hhhd_task;                             //小红点
        private UISprite hhhd_intimate;                         //小红点
        private UISprite hhhd_zone;                             //小红点

        private UIPanel panel;                                    //界面depth锚点
        private UILabel lab_title;                                //标题
        /// <summary>
        /// The record tab's original position is saved in Init so that HandleAfterOpenView can move
        /// it back after a single player's layout shifted it.
        /// </summary>
        private Vector3 posTabRecord;                             //全服记录tigger位置

        //单身
        private UILabel lab_marryBg;
        private UILabel lab_marryHl;

        public Button GuideBtnTabZone;
        private LoveViewType loveViewType = LoveViewType.PersonalZone;
        /// <summary>
        /// This holds one parameter per view type, and each OpenView overwrites it. The Marry entry
        /// is expected to be a Tuple&lt;byte, string, ulong, byte&gt;, and the PersonalZone entry a
        /// boxed ulong.
        /// </summary>
        private Dictionary<LoveViewType, object> dicParam = new Dictionary<LoveViewType, object>();
        public override string url
        {
            get { return "UI/Love/LoveView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }
        public override int panelID
        {
            get
            {
                return 110;
            }
        }

        protected override void Init()
        {
            // This panel is passed to every sub-view as the depth anchor they open under.
            panel = gameObject.GetComponent<UIPanel>();

            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            lab_title = FindInChild<UILabel>("title");

            grid = FindInChild<UIGrid>("tabs");
            tab_marry = FindInChild<UIToggle>("tabs/tab_marry");
            lab_marryBg = FindInChild<UILabel>("tabs/tab_marry/background/label");
            lab_marryHl = FindInChild<UILabel>("tabs/tab_marry/highlight/label");
            hhhd_intimate = FindInChild<UISprite>("tabs/tab_marry/hhhd");

            tab_zone = FindInChild<UIToggle>("tabs/tab_zone");
            GuideBtnTabZone = FindInChild<Button>("tabs/tab_zone");
            hhhd_zone = FindInChild<UISprite>("tabs/tab_zone/hhhd");

            tab_task = FindInChild<UIToggle>("tabs/tab_task");
            // This red dot is looked up relative to the task toggle's object rather than by a path
            // from the window root.
            hhhd_task = NGUITools.FindInChild<UISprite>(tab_task.gameObject, "hhhd");

            tab_record = FindInChild<UIToggle>("tabs/tab_record");
            posTabRecord = tab_record.transform.localPosition;


            // One handler serves all four toggles, and it fires on both selection and deselection.
            // UIToggle.current tells which toggle changed.
            tab_marry.onStateChange = tab_zone.onStateChange = tab_task.onStateChange = tab_record.onStateChange = OnStateChange;
         

        }

        public override void Update()
        {
            base.Update();

            NGUITools.SetActive(hhhd_task, Singleton<LoveMissionMode>.Instance.ShowTips);
            // The intimacy dot needs both the reward flag and a non-zero loveId, so a player with
            // reward tips but no partner sees no dot.
            NGUITools.SetActive(hhhd_intimate, Singleton<global::Assets.Scripts.com.game.module.Love.LoveMode>.Instance.ShowRewardTips && MeVo.instance.loveId != 0);
            NGUITools.SetActive(hhhd_zone, Singleton<global::Assets.Scripts.com.game.module.Love.LoveMode>.Instance.ShowLoveHomeTips || Singleton<global::Assets.Scripts.com.game.module.Love.LoveMode>.Instance.ZoneMsgTip);
            
        }
        protected override void HandleAfterOpenView()
        {
            // For a single player the task tab is hidden, and the record tab takes the task tab's
            // position so that no gap remains. The proposal view then opens directly without a
            // toggle event.
            if (MeVo.instance.loveState == LoveState.Single)
            {
                tab_task.SetActive(false);
                tab_record.transform.localPosition = tab_task.transform.localPosition;
                lab_marryBg.text = lab_marryHl.text = LanguageManager.GetWord("LoveView_700");

                onOpenMarryPropose();
            }
            else
            {
                lab_marryBg.text = lab_marryHl.text = LanguageManager.GetWord("LoveView_800");
                tab_task.SetActive(true);
                tab_record.transform.localPosition = posTabRecord;
                
            }
        }

        private void OnStateChange(bool val)
        {
            // Deselection is ignored, so switching tabs does its work once, on the newly selected
            // toggle.
            if (!val)
                return;

            // Every sub-view is closed before one is opened, so only one of them is ever open at a
            // time.
            Singleton<LoveMissionView>.Instance.CloseView();
            Singleton<PersonalZoneView>.Instance.CloseView();
            Singleton<PersonalZoneRecordView>.Instance.CloseView();
            Singleton<LoveIntimateRewardView>.Instance.CloseView();
            Singleton<MarryProposeView>.Instance.CloseView();

            if (tab_zone == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_100");
                onOpenPersonZone();
            }
            else
            if (tab_task == UIToggle.current)
            {
                 lab_title.text = LanguageManager.GetWord("LoveView_200");
                onOpenTask();
            }
            else
            if (tab_record == UIToggle.current)
            {
                 lab_title.text = LanguageManager.GetWord("LoveView_300");
                onOpenPersonalZoneRecord();
            }
            else if (tab_marry == UIToggle.current)
            {
                // The marriage tab decides by IsSingleDog: a single player gets the proposal view
                // with a title, anyone else gets the intimacy reward view with an empty title.
                if (MeVo.instance.IsSingleDog)
                {
                    onOpenMarryPropose();
                    lab_title.text = LanguageManager.GetWord("LoveView_600");
                }
                else
                {
                    onOpenIntimateReward();
                    lab_title.text = string.Empty;
                }
            }
            

        }


        /// <summary>
        /// 指定打开界面
        /// </summary>
        /// <param name="viewType"></param>
        public void OpenView(LoveViewType viewType,object parm=null)
        {
            // A null parm is stored too, which replaces any earlier parameter for that type. For
            // example, OpenView(Marry) after a tuple was stored makes the proposal view open with
            // its defaults.
            dicParam[viewType] = parm;
            loveViewType = viewType;
            base.OpenView();
        }

        private void onOpenMarryPropose()
        {
            // Without a stored tuple, the proposal view opens with 1, null, 0, 0 as its arguments.
            if (dicParam.ContainsKey(LoveViewType.Marry) && dicParam[LoveViewType.Marry] != null)
            {
                com.game.Public.core.Tuple<byte, string, ulong, byte> tuple = dicParam[LoveViewType.Marry] as com.game.Public.core.Tuple<byte, string, ulong, byte>;
                Singleton<MarryProposeView>.Instance.OpenView(tuple.item1, tuple.item2, tuple.item3, tuple.item4, panel);
            }
            else {
                Singleton<MarryProposeView>.Instance.OpenView(1, null, 0, 0, panel);     
            }
        }

        private void onOpenIntimateReward()
        {
            Singleton<LoveIntimateRewardView>.Instance.OpenView(panel);
        }

        private void onOpenPersonZone()
        {
            if (dicParam.ContainsKey(LoveViewType.PersonalZone) && dicParam[LoveViewType.PersonalZone] != null)
            {
                // This is an unboxing cast, so the stored object must be exactly a ulong.
                Singleton<PersonalZoneView>.Instance.OpenView(panel, (ulong)dicParam[LoveViewType.PersonalZone]);
            }
            else
            {
                Singleton<PersonalZoneView>.Instance.OpenView(panel);
            }

            
        }

        private void onOpenTask()
        {
            Singleton<LoveMissionView>.Instance.OpenView(panel);
        }

        private void onOpenPersonalZoneRecord()
        {
            Singleton<PersonalZoneRecordView>.Instance.OpenView(panel);
        }

        /// <summary>
        /// 默认打开界面
        /// </summary>
        public override void OpenView()
        {
            // The default open picks Marry for a single player and IntimateReward otherwise, then
            // goes through the typed overload. That overload stores a null parameter for the
            // picked type and calls base.OpenView again.
            base.OpenView();

            if (MeVo.instance.IsSingleDog)
            {
                OpenView(LoveViewType.Marry);
            }
            else
            {
                OpenView(LoveViewType.IntimateReward);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // All five sub-views are closed while this window is still open, since each was opened
            // under its panel.
            Singleton<LoveMissionView>.Instance.CloseView();
            Singleton<PersonalZoneView>.Instance.CloseView();
            Singleton<PersonalZoneRecordView>.Instance.CloseView();
            Singleton<LoveIntimateRewardView>.Instance.CloseView();
            Singleton<MarryProposeView>.Instance.CloseView();
        }

        public override void Clear()
        {
            // The sub-views are cleared and the stored parameters dropped before the base clear,
            // so a later open starts with no leftover parameters.
            Singleton<PersonalZoneView>.Instance.Clear();
            Singleton<LoveMissionView>.Instance.Clear();
            Singleton<LoveIntimateRewardView>.Instance.Clear();
            Singleton<MarryProposeView>.Instance.Clear();
            dicParam.Clear();
            base.Clear();
        }
    }
}
