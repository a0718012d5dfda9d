/*
 * Shows a popup grid of function buttons built from parallel key, background and name tables, and
 * opens the matching module view when one is pressed. Init fills the activity tables and takes the
 * scene button btn_qiandao as both the first slot and the template for clones. openActivityView or
 * openBenefitView hands one table set to setItems, which opens this view, grows the button pool to
 * fit, renames and lays out each used button and hides the rest. A click dispatches on the
 * button's name, closes all views, opens the target and closes this popup.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game;
using Com.Game;
using Com.Game.Module.Activity;
using Com.Game.Module.Adventure;
using com.game.Public.Message;
using com.u3d.bases.display;
using com.game.utils;
using com.game.module.main;
using com.game.module.Mail;
using com.game.module.DailyGoal;
using com.game.Public.Confirm;
using Com.Game.Module.TopList;
using Com.Game.Module.Arena;
using com.game.manager;
using com.game.module.fight;
using Com.Game.Module.ClimbTower;
using com.game.cmd;
using Com.Game.Module.Exploration;
using com.game.module.LoginAward;

namespace com.game.module.main
{
    public class MainActivityListView: BaseView<MainActivityListView>
    {
        private GameObject btnObj;
        private List<Button> activityButtons;
        /// <summary>
        /// Each key list holds display order; the two dictionaries of the same set map every key to
        /// its icon prefix and name image, so setItems expects all three to share keys.
        /// </summary>
        private List<string> activityFuncNames = new List<string>();
        private Dictionary<string, string> activityBgImages = new Dictionary<string, string>();
        private Dictionary<string, string> activityNameImages = new Dictionary<string, string>();
        private List<string> benefitFuncNames = new List<string>();
        private Dictionary<string, string> benefitBgImages = new Dictionary<string, string>();
        private Dictionary<string, string> benefitNameImages = new Dictionary<string, string>();
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        protected override void Init()
        {
            SetActivityImage("wxt", "icon_fyb", "wangxiantai");
            SetActivityImage("dzfc", "icon_dzfc", "douzhanfachang");
            SetActivityImage("dmdb", "icon_dzfc", "douzhanfachang");
            initView();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so registering the same key
        /// twice fails.
        /// </summary>
        private void SetActivityImage(string key, string bgImage, string nameImage)
        {
            activityFuncNames.Add(key);
            activityBgImages.Add(key, bgImage);
            activityNameImages.Add(key, nameImage);
        }
        private void SetBenefitImage(string key, string bgImage, string nameImage)
        {
            benefitFuncNames.Add(key);
            benefitBgImages.Add(key, bgImage);
            benefitNameImages.Add(key, nameImage);
        }
        void initView()
        {
            activityButtons = new List<Button>();
            // The scene button is slot 0 of the pool and the source that setItems clones.
            btnObj = FindChild("btn_qiandao");
            Button btn = btnObj.GetComponent<Button>();
            activityButtons.Add(btn);
            // Assigned rather than added, so this handler is the button's only click action.
            btn.onClick = activityItemOnClick;
            FindInChild<UIWidgetContainer>("background").onClick += tipbgOnClick;
        }
        void activityItemOnClick(GameObject go)
        {
            // Closes every open view before opening the target; an unmatched name opens nothing,
            // but this popup still closes below.
            ViewManager.CloseAllView(false, null);
            switch (go.name)
            {
                case "mrfl":
                    Singleton<DailyGoalView>.Instance.OpenView();
                break;
                case "qd":
                    if (OpenLevelLimitManager.CheckOpenState(16, true))
                    {
                        Singleton<LoginAwardView>.Instance.OpenView();
                    }
                break;
                case "dljl":
                    Singleton<ActivityView>.Instance.OpenView();
                break;
                case "dzfc":
                    Singleton<AdventureView>.Instance.OpenView();
                break;
                case "youjian":
                    Singleton<MailView>.Instance.OpenView();
                break;
                case "fyb":
                    Singleton<ArenaView>.Instance.OpenArenaMainView();
                break;
                case "phb":
                    Singleton<TopListView>.Instance.OpenView();
                break;
                case "wxt":
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                break;
                case "dmdb":
                    Singleton<ExplorationControl>.Instance.OpenView();
                break;
            }
            CloseView();
        }
        public void openBenefitView()
        {
            setItems(benefitFuncNames, benefitBgImages, benefitNameImages);
        }
        public void openActivityView()
        {
            setItems(activityFuncNames, activityBgImages, activityNameImages);
        }
        /// <summary>
        /// Buttons persist between calls, so a later call reuses earlier clones instead of making
        /// new ones.
        /// </summary>
        void setItems(List<string> FuncNames, Dictionary<string, string> bgImages, Dictionary<string, string> nameImages)
        {
            OpenView();

            int activityButtonsCount = activityButtons.Count;
            int funcNamesCount = FuncNames.Count;
            // Only grows the pool: with 3 keys and 1 button, 3 - 1 = 2 clones are made; with fewer
            // keys than buttons the difference is negative and the loop does nothing.
            for (int i = 0; i < funcNamesCount - activityButtonsCount; i++)
            {
                GameObject go = GameObject.Instantiate(btnObj);
                // This temporary name is replaced by the key in the next loop.
                go.gameObject.name = btnObj.gameObject.name;
                go.transform.parent = btnObj.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                // Puts the clone on the layer named NGUI.
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                Button btn = go.GetComponent<Button>();
                btn.onClick = activityItemOnClick;
                activityButtons.Add(btn);
            }
            for (int i = 0; i < activityButtons.Count; i++)
            {
                if (i < funcNamesCount)
                {
                    string key = FuncNames[i];
                    activityButtons[i].SetActive(true);
                    // The key becomes the name that activityItemOnClick switches on and
                    // GetGuideButton searches for.
                    activityButtons[i].gameObject.name = key;
                    int index1 = i % 3;
                    int index2 = i / 3;
                    // Three columns 80 apart and rows 100 apart: i = 4 gives column 1, row 1, so x
                    // = -90 + 80 = -10 and y = 88.5 - 100 = -11.5.
                    activityButtons[i].gameObject.transform.localPosition = new Vector3(-90f + index1 * 80f, 88.5f - index2 * 100f, 0f);
                    // Builds two icon names from one prefix, for example icon_fyb gives icon_fyb_2
                    // and icon_fyb_1.
                    Singleton<MainView>.Instance.SetFuncIcon(activityButtons[i], bgImages[key] + "_2", bgImages[key] + "_1", nameImages[key]);
                }
                else
                {
                    // Buttons left over from a longer earlier list are hidden; an empty key list
                    // hides all of them.
                    activityButtons[i].SetActive(false);
                }
            }
        }
        void tipbgOnClick(GameObject go)
        {
            CloseView();
        }
        public Button GetGuideButton(string name)
        {
            for (int i = 0; i < activityButtons.Count; i++)
            {
                // Requiring activeInHierarchy skips hidden leftover buttons; null is returned when
                // nothing matches, including before setItems has named the buttons.
                if (activityButtons[i].name == name && activityButtons[i].gameObject.activeInHierarchy)
                {
                    return activityButtons[i];
                }
            }
            return null;
        }
    }
}
