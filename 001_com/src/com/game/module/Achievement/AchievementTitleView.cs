/*
 * Builds and refreshes the achievement title panel: one cloned row per SysAchievementTitleVo
 * entry, plus the current title, the next title, a progress bar and a level-up button. On open,
 * HandleAfterOpenView reloads the title table, builds rows only while itemList is empty, then
 * refreshes progress (updateFameData) and the rows and title labels (updateFameLvlInfo). Rows are
 * built once and reused; Clear empties itemList so the next open builds them again. Later
 * refreshes come through AchievementMode's dataUpdated event, and the up button only forwards a
 * level-up request to AchievementControl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.Public;

namespace com.game.module.Achievement
{
    class AchievementTitleView : BaseView<AchievementTitleView>
    {
        private UILabel curFameTxt;
        private UILabel nextFameTxt;
        private UILabel exp_planTxt;
        private UILabel curTitleTxt;
        private UILabel curTitleText;
        private Button btn_up;
        private Button btn_left;
        private Button btn_right;
        private UISlider exp_slider;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject fameItem;
        private UIArrowScrollMove ScrollArrow;
        private ItemAsynCreater itemCreat;

        /// <summary>
        /// Cloned rows in dictionary enumeration order; updateFameLvlInfo uses a row's index here
        /// to decide its lock, and the same list is handed to itemCreat.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();

        /// <summary>
        /// Title table keyed by title level; the max-level checks compare the player's level with
        /// Count and the next title is read at key level+1, so both rely on keys running from 1
        /// without gaps.
        /// </summary>
        private Dictionary<uint, System.Object> dictFameVo;
        private bool isCloneItem = false;
        private Color gray = new Color(70 / 255f, 70 / 255f, 70 / 255f, 1f);
        private Color white = new Color(41 / 255f, 30 / 255f, 28 / 255f, 1f);  

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Opens rules window 226, the same id AchievementView returns as its panelID.
            FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
               Public.Rules.RulesView.instance.ShowWindow(226);
            };
            nextFameTxt = FindInChild<UILabel>("top/nextTxt");
            curTitleTxt = FindInChild<UILabel>("top/tetleTxt");
            curTitleText = FindInChild<UILabel>("top/titleIcon");
            btn_up = FindInChild<Button>("top/btn_up");
            btn_up.onClick = btn_upClick;
            exp_slider = FindInChild<UISlider>("top/exp_progress");
            exp_planTxt = FindInChild<UILabel>("top/exp_progress/value");
            scrollView = FindInChild<UIScrollView>("list");
            itemCreat = FindChild("list/grid").AddMissingComponent<ItemAsynCreater>();
            // The arrow gets itemCreat now, but itemCreat only receives its rows later in
            // updateFameInfo.
            ScrollArrow = FindChild("arrow").AddMissingComponent<UIArrowScrollMove>().Init(scrollView.gameObject, itemCreat);
            grid = FindInChild<UIGrid>("list/grid");
            fameItem = FindChild("list/grid/item");
            // The template is hidden so it never shows as a row; each clone is activated
            // explicitly.
            fameItem.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            dictFameVo = BaseDataMgr.instance.GetDicByType<SysAchievementTitleVo>();
            // Rows are built only on the first open after Clear; later opens just refresh the
            // existing rows.
            if (itemList.Count == 0)
            {
                updateFameInfo();
            }       
            updateFameData();
            updateFameLvlInfo();
        }

        private void updateFameInfo()
        {
            
            byte curFrameLvl = MeVo.instance.AchieveLvl;
          
            foreach (KeyValuePair<uint, System.Object> keyValuePair in dictFameVo)
            {
               
                GameObject go = NGUITools.AddChild(grid.gameObject, fameItem);
                itemList.Add(go);
                go.SetActive(true);
                // The key is stored as the row name so updateFameLvlInfo can parse it back to find
                // the row's vo.
                go.name = keyValuePair.Key.ToString();
                setItemData(go, keyValuePair.Value as SysAchievementTitleVo);
                // Only rows up to seven levels past the player's are shown, e.g. level 3 shows
                // keys up to 10.
                if (keyValuePair.Key > curFrameLvl + 7)
                {
                    go.SetActive(false);
                }
            }
            itemCreat.itemList = itemList;
            scrollView.ResetPosition();
        }

        private void updateFameLvlInfo(bool isDataUpdate = false)
        {
            if (dictFameVo != null)
            {
                byte curFrameLvl = MeVo.instance.AchieveLvl;
                for (int i = 0; i < itemList.Count; i++)
                {
                    GameObject go = itemList[i];
                    
                    SysAchievementTitleVo sysAchievementTitleVo = dictFameVo[uint.Parse(go.name)] as SysAchievementTitleVo;
                    // Visibility here uses vo.lvl rather than the dictionary key, so rows reappear
                    // as the level rises.
                    if (sysAchievementTitleVo.lvl <= curFrameLvl + 7) 
                    {
                        go.SetActive(true);
                    }
                    else
                    {
                        go.SetActive(false);
                        continue;
                    }
                    // The lock depends on the row index, not the vo: at level 2, indexes 0 and 1
                    // open and index 2 onward shows the "suo" lock, which assumes enumeration
                    // order follows level order.
                    if (i >= curFrameLvl)
                    {
                        go.FindChild("suo").SetActive(true);
                        UILabel Txt = go.FindInChild<UILabel>("txt");
                        Txt.text = ColorUtils.GetEquipColor(sysAchievementTitleVo.color, sysAchievementTitleVo.title_name);
                    }
                    else
                    {
                        go.FindChild("suo").SetActive(false);
                        UILabel Txt = go.FindInChild<UILabel>("txt");
                        Txt.text = ColorUtils.GetEquipColor(sysAchievementTitleVo.color, sysAchievementTitleVo.title_name);
                    }
                } 

                uint nextFameLevel = curFrameLvl + 1u;
                grid.Reposition();
                // Scrolls the list toward the player's current level after the grid is laid out
                // again.
                ScrollArrow.AutoMoveAppointedPosion(curFrameLvl);
                // Level 0 has no title entry, so the placeholder label curTitleTxt is shown
                // instead.
                if (curFrameLvl != 0)
                {
                    SysAchievementTitleVo sysAchievementTitleVo = dictFameVo[curFrameLvl] as SysAchievementTitleVo;
                    curTitleText.SetActive(true);
                    curTitleText.text = ColorUtils.GetEquipColor(sysAchievementTitleVo.color, sysAchievementTitleVo.title_name);
                    curTitleTxt.SetActive(false);
                }
                else
                {
                    curTitleText.SetActive(false);
                    curTitleTxt.SetActive(true);
                }
                // At the top level there is no key Count+1, so the next label and button are
                // hidden and the method returns before that lookup.
                if (curFrameLvl == dictFameVo.Count)
                {
                    nextFameTxt.SetActive(false);
                    btn_up.SetActive(false);
                    return;
                }
                SysAchievementTitleVo nextsysAchievementTitleVo = dictFameVo[nextFameLevel] as SysAchievementTitleVo;
                nextFameTxt.text = ColorUtils.GetEquipColor(nextsysAchievementTitleVo.color, nextsysAchievementTitleVo.title_name);
            }
        }

        private void updateFameData()
        {
            if (dictFameVo != null)
            {              
                // At max level the bar is shown full with a fixed text and no next threshold is
                // read.
                if (MeVo.instance.AchieveLvl == dictFameVo.Count)
                {                 
                    exp_slider.value = 1;
                    exp_planTxt.text = LanguageManager.GetWord("FameView_100");
                    return;
                }
                // The next level's vo gives the point threshold needed to level up.
                SysAchievementTitleVo sysAchievementTitleVo = dictFameVo[(uint)(byte)(MeVo.instance.AchieveLvl + 1)] as SysAchievementTitleVo;

                // The zero check keeps 0/0 from producing NaN; e.g. 50 points against a threshold
                // of 200 gives 0.25.
                exp_slider.value = Singleton<AchievementMode>.Instance.MyPoint == 0 ? 0 : (float)Singleton<AchievementMode>.Instance.MyPoint / sysAchievementTitleVo.achievement;
                // The button and its "hhhd" highlight turn on only when the slider reads exactly
                // 1, e.g. 200 of 200 points.
                btn_up.isEnabled = exp_slider.value == 1;
                btn_up.FindChild("hhhd").SetActive(exp_slider.value == 1);
                exp_planTxt.text = Singleton<AchievementMode>.Instance.MyPoint + "/" + sysAchievementTitleVo.achievement;
             
            }
        }

        private void setItemData(GameObject item, SysAchievementTitleVo vo)
        {
            string attrName = string.Empty;
            string attrValue = string.Empty;
            string attrType = string.Empty;
            // Each row holds its own inner grid, which needs at least one child to serve as the
            // clone template.
            UIGrid grid = NGUITools.FindInChild<UIGrid>(item, "grid");
            int i = 0;
            // Each att entry is a pair: index 0 is a property id, index 1 its value.
            for (; i < vo.att.Length; i++)
            {
                attrName = PlayerConst.getPropertyNameById((PropertyConst)(int)(vo.att[i])[0]);
                attrValue = (vo.att[i])[1].ToString();
                GameObject attrItem = null;
                if (i < grid.transform.childCount)
                {
                    attrItem = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    // When a row has more attributes than children, child 0 is cloned; its old
                    // text is overwritten below.
                    attrItem = grid.transform.GetChild(0).gameObject; // first atrrItem.
                    attrItem = NGUITools.AddChild(grid.gameObject, attrItem).gameObject;
                }

                attrItem.SetActive(true);
                NGUITools.FindInChild<UILabel>(attrItem, "name").text = attrName + ":";
                NGUITools.FindInChild<UILabel>(attrItem, "value").text = attrValue;

            }
            // Leftover children from a longer list are hidden, e.g. 1 attribute with 2 children
            // hides child 1.
            for (; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AchievementMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AchievementMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {        
            // Code 2 refreshes only the progress bar, code 3 only the rows and title labels; other
            // codes are ignored.
            if(code == 2)
            {
                updateFameData();
            }
            else if(code == 3)
            {
                updateFameLvlInfo(true);
            }
        }

        public override void Clear()
        {
            
            // Emptying the list makes the next HandleAfterOpenView build rows again.
            itemList.Clear();
            base.Clear();
        }

        private void btn_upClick(GameObject go)
        {
            // Nothing changes here; the panel updates only when DataUpdated fires.
            Singleton<AchievementControl>.Instance.CallLvlUp();
        }
    }
}
