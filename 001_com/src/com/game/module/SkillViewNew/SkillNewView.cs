/*
 * Drives the skill window with three tabs (normal, pet and refine), each backed by its own
 * SkillBaseView built over the same root object in Init. OpenView records the wanted tab and an
 * optional skill id; once the window is open, HandleAfterOpenView attaches the tab handlers and
 * switches the matching toggle on. That toggle change runs OnTabBtnChange, which gates the refine
 * tab and calls UpdateViewByType to reset the sub-view and pick a selected list entry. The
 * skillViewType field is shared state: panelID, the upgrade buttons and the SkillMode and RoleMode
 * update handlers all act on whichever tab it names. Red dots on the tabs are recomputed from
 * SkillMode checks after opening and after each relevant update code.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Message;
using UnityEngine.Events;
using com.game.vo;
using UnityEngine;
using Random = UnityEngine.Random;

namespace com.game.module.SkillViewNew
{
    public class SkillNewView : BaseView<SkillNewView>
    {
        //按钮列表
        private UIToggle tab_normalSkill;
        private UIToggle tab_petSkill;
        private UIToggle tab_refineSkill;

        public Button btn_oneKeyUpGrade;
        public Button btn_upgrade;

        public Button btn_close;

        private UIGrid grid;

        //皮肤集合
        private Dictionary<SkillViewType, SkillBaseView> viewDic = new Dictionary<SkillViewType, SkillBaseView>();

        /// <summary>
        /// Skill id to preselect when a tab is first filled; 0 means none, and it is reset to 0
        /// before closing.
        /// </summary>
        private uint OpenSkillId = 0;
        /// <summary>
        /// Toggle that was last accepted, so a refused refine tab can switch back to it.
        /// </summary>
        private UIToggle currentTog;

        private SkillViewType skillViewType = SkillViewType.Normal;

        /// <summary>
        /// Tab that was active before the last UpdateViewByType call; comparing it with
        /// skillViewType tells a tab change from a refresh.
        /// </summary>
        private SkillViewType lastSkillViewType;

        /// <summary>
        /// Entry currently highlighted; it is kept across refreshes of the same tab and replaced
        /// when the tab changes.
        /// </summary>
        public SkillViewListItem selectItemView;

        public override string url
        {
            get { return "UI/Role/SkillView.assetbundle"; }
        }

        public override int panelID
        {
            get
            {
                // Returns the panel id of the current tab; an unlisted type falls back to the
                // Normal id.
                if (skillViewType == SkillViewType.Normal)
                {
                    return 162;
                }
                else if (skillViewType == SkillViewType.Pet)
                {
                    return 164;
                }
                else if (skillViewType == SkillViewType.Refine)
                {
                    return 163;
                }
                return 162;
            }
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

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            tab_normalSkill = FindInChild<UIToggle>("function/chb_normalSkill");
            tab_petSkill = FindInChild<UIToggle>("function/chb_petSkill");
            tab_refineSkill = FindInChild<UIToggle>("function/chb_practiceSkill");

            // Under this flag the pet tab is hidden, and the grid is repositioned so that the
            // remaining tabs close the gap.
            if (GameConfig.IS_BANSHU)
            {
                grid = FindInChild<UIGrid>("function");
                tab_petSkill.SetActive(false);
                grid.Reposition();
            }

            // All three types must be added here, because every later lookup indexes viewDic
            // directly and throws KeyNotFoundException for a missing key.
            viewDic[SkillViewType.Normal] = new SkillViewNormal();
            viewDic[SkillViewType.Normal].buildView(gameObject);

            viewDic[SkillViewType.Pet] = new SkillViewPet();
            viewDic[SkillViewType.Pet].buildView(gameObject);

            viewDic[SkillViewType.Refine] = new SkillViewRefine();
            viewDic[SkillViewType.Refine].buildView(gameObject);

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = e => { CloseView(); };

            btn_upgrade = FindInChild<Button>("btnGrid/btn_upgrade");
            btn_oneKeyUpGrade = FindInChild<Button>("btnGrid/btn_oneKeyupgrade");
            btn_oneKeyUpGrade.onClick = OnAllUpClick;
            btn_upgrade.onClick = OnUpgradeClick;
        }

        protected override void HandleAfterOpenView()
        {
            // Handlers are attached only after opening, so the toggle set below fires
            // OnTabBtnChange and fills the chosen tab.
            tab_normalSkill.onStateChange = OnTabBtnChange;
            tab_petSkill.onStateChange = OnTabBtnChange;
            tab_refineSkill.onStateChange = OnTabBtnChange;

            switch (skillViewType)
            {
                case SkillViewType.Normal:
                    tab_normalSkill.value = true;
                    break;
                case SkillViewType.Pet:
                    tab_petSkill.value = true;
                    break;
                case SkillViewType.Refine:
                    tab_refineSkill.value = true;
                    break;
            }

            // The pet tab is not set here; its dot changes only through code 5 in DataUpdatedParm.
            UpdateRedPoint();

            // Fixes the panel's local y at -10 on each open, keeping its x and z.
            Vector3 tempPosition = gameObject.transform.localPosition;
            tempPosition.y = -10;
            gameObject.transform.localPosition = tempPosition;
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing this stops a later open without an id from reselecting the old skill.
            OpenSkillId = 0;
            base.HandleBeforeCloseView();
        }

        public void OpenView(SkillViewType skillViewType = SkillViewType.Normal, uint openSkillId = 0)
        {
            // Both values are stored before base.OpenView, so panelID and HandleAfterOpenView
            // already see the requested tab and skill.
            this.skillViewType = skillViewType;
            OpenSkillId = openSkillId;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Every handler added here is removed in CancelUpdateHandler; the two lists must stay
            // paired or events keep reaching a closed view.
            Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedParm;
            Singleton<RoleMode>.Instance.dataUpdated += OnMoneyUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedParm;
            Singleton<RoleMode>.Instance.dataUpdated -= OnMoneyUpdate;
        }

        private void OnMoneyUpdate(object sender, int code)
        {
            // Other RoleMode codes are ignored; a fortune change refreshes the open tab and the
            // normal tab's red dot.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                UpdateViewByType(skillViewType);
                SetRedPointActive(tab_normalSkill.gameObject,
                    Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
            }
        }

        /// <summary>
        /// Codes 8, 5 and 6 refresh their own tab only while it is shown, and always update its red
        /// dot; code 7 refreshes the
        /// active tab and the refine red dot; code 10 only checks gold. Other codes do nothing.
        /// </summary>
        public void DataUpdatedParm(object sender, int code, object parm)
        {
            switch (code)
            {
                case 8:
                    if (skillViewType == SkillViewType.Normal)
                        UpdateViewByType(SkillViewType.Normal);
                    SetRedPointActive(tab_normalSkill.gameObject,
                        Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
                    break;
                case 5:
                    if (skillViewType == SkillViewType.Pet)
                        UpdateViewByType(SkillViewType.Pet);
                    SetRedPointActive(tab_petSkill.gameObject,
                        Singleton<SkillMode>.Instance.CheckPetSkillRedPoint());
                    break;
                case 6:
                    if (skillViewType == SkillViewType.Refine)
                        UpdateViewByType(SkillViewType.Refine);
                    SetRedPointActive(tab_refineSkill.gameObject,
                        Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
                    break;
                case 7:
                    // Acts on whichever tab is open, not only the refine one.
                    viewDic[skillViewType].ResetSkillList();
                    viewDic[skillViewType].RefinePointUpdate();
                    SetRedPointActive(tab_refineSkill.gameObject,
                        Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
                    break;
                case 10:
                    IsMoneyLittle();
                    break;
                default:
                    break;
            }
        }

        private void OnTabBtnChange(bool state)
        {
            UIToggle current = UIToggle.current;
            // A toggle group reports the old tab going off and the new one going on; only the "on"
            // call is handled.
            if (!state)
            {
                return;
            }

            //选中
            if (tab_normalSkill == current)
            {
                UpdateViewByType(SkillViewType.Normal);
            }
            else if (tab_petSkill == current)
            {
                UpdateViewByType(SkillViewType.Pet);
            }
            else if (tab_refineSkill == current)
            {
                // If the refine tab is still locked, the previous toggle is switched back on and
                // the selection is left unchanged.
                if (!OpenLevelLimitManager.CheckOpenState(163, true))
                {
                    if (currentTog != null)
                    {
                        currentTog.value = true;
                    }
                    return;
                }

                UpdateViewByType(SkillViewType.Refine);
            }

            // The callback from the base view runs once, after the first accepted tab change, and
            // is then cleared.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }

            currentTog = current;
        }

        private void UpdateViewByType(SkillViewType skillType)
        {
            // The old type is saved before it is overwritten, so the check below can detect a tab
            // switch.
            lastSkillViewType = skillViewType;
            skillViewType = skillType;
            SkillBaseView skillView = viewDic[skillViewType];
            skillView.ResetView();

            // On first fill or a tab switch a new entry is chosen; otherwise UpdateSelect
            // refreshes the current one in place.
            if (selectItemView == null || lastSkillViewType != skillViewType)
            {
                if (selectItemView != null)
                {
                    selectItemView.SetHighLightState(false);
                }
                SkillViewListItem selectItem = null;
                if (OpenSkillId > 0)
                {
                    // Finds the entry whose base or refine record id equals OpenSkillId; pet
                    // entries have no skillVO and never match.
                    foreach (var item in skillView.gr_skillList.itemList)
                    {
                        var itemSkill = item.GetComponent<SkillViewListItem>();
                        if (itemSkill.skillVO is SysSkillBaseVo &&
                            ((SysSkillBaseVo) itemSkill.skillVO).id == OpenSkillId)
                        {
                            selectItem = itemSkill;
                            break;
                        }
                        if (itemSkill.skillVO is SysSkillRefineVo &&
                            ((SysSkillRefineVo) itemSkill.skillVO).id == OpenSkillId)
                        {
                            selectItem = itemSkill;
                            break;
                        }
                    }
                }

                // With no match, the first entry is chosen, but only if it is active; with an
                // empty list nothing is selected.
                if (selectItem == null && skillView.gr_skillList.itemList.Count > 0 &&
                    skillView.gr_skillList.itemList[0].activeSelf)
                {
                    selectItem = skillView.gr_skillList.itemList[0].GetComponent<SkillViewListItem>();
                }

                if (selectItem != null)
                {
                    selectItemView = selectItem;
                    skillView.OnSelectSkillHandler(selectItemView);
                }
                // The scroll view is reset on every new selection, whether or not an entry was
                // found.
                skillView.scrollView.ResetPosition();
            }
            else
            {
                skillView.UpdateSelect();
            }
        }

        public void OnUpgradeClick(GameObject go)
        {
            SkillBaseView skillView = viewDic[skillViewType];
            skillView.OnUpgradeClick();
        }

        public void OnOneKeyUpGradeClick(GameObject go)
        {
            if (skillViewType == SkillViewType.Normal)
            {
                var view = viewDic[SkillViewType.Normal] as SkillViewNormal;
                view.OnOneKeyUpgradeClick();
            }
            else if (skillViewType == SkillViewType.Pet)
            {
                var view = viewDic[SkillViewType.Pet] as SkillViewPet;
                view.OnResetSkillPointClick();
            }
        }

        public void OnAllUpClick(GameObject go)
        {
            if (skillViewType == SkillViewType.Normal)
            {
                if (CheckAllSkill())
                {
                    Singleton<SkillControl>.Instance.OnSkillAllUpClick();
                }
            }
        }

        /// <summary>
        /// Looks up id+1 as the next level of each learned skill; for example, learned id 1001
        /// checks record 1002, and a missing record counts as max level.
        /// </summary>
        private bool CheckAllSkill()
        {
            bool tishi = false;
            bool allMaxLevel = true;
            bool hasEnoughGold = false;
            // The three flags are independent: any skill whose next level is allowed by the
            // player's level sets tishi, and any next level costing no more than current gold sets
            // hasEnoughGold.
            for (int i = 0; i < MeVo.instance.skills.Count; i++)
            {
                SysSkillBaseVo next =
                    BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.skills[i] + 1);

                if (next == null) continue;
                allMaxLevel = false;
                if (next.lvl <= MeVo.instance.Level)
                {
                    tishi = true;
                }

                if ((ulong) next.beiley <= MeVo.instance.gold)
                {
                    hasEnoughGold = true;
                }
            }

            // Tests run in a fixed order, and only the first failing one shows its message;
            // success shows a message of its own.
            if (!tishi)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_200"));
                return false;
            }

            if (allMaxLevel)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_400"));
                return false;
            }

            if (!hasEnoughGold)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_500"));
                return false;
            }

            MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_300"));
            return true;
        }

        public void OnBuyRefinePoint(GameObject go = null)
        {
            // Buys just the shortfall for the selected refine skill; for example, a need of 100
            // with 70 held buys 30.
            var vo = selectItemView.skillVO as SysSkillRefineVo;
            if (vo != null)
            {
                int num = (int)(vo.refine_point - MeVo.instance.refinePoint);
                if (num > 0)
                {
                    Singleton<SkillMode>.Instance.BuyRefinePoint(num);
                    return;
                }
            }
            // With no refine skill selected or no shortfall, a fixed 40 points is bought.
            Singleton<SkillMode>.Instance.BuyRefinePoint(40);
        }

        private void UpdateRedPoint()
        {
            SetRedPointActive(tab_normalSkill.gameObject,
                Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
            SetRedPointActive(tab_refineSkill.gameObject,
                Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
        }

        private void SetRedPointActive(GameObject go, bool val)
        {
            // The dot is a child named "hhhd"; if it is missing, nothing happens.
            GameObject redpoint = NGUITools.FindChild(go, "hhhd");
            if (redpoint != null)
            {
                redpoint.SetActive(val);
            }
        }

        //升级显示气泡用的
        private void IsMoneyLittle() //判断银币是否够升级的
        {
            // Checks only the normal tab's list, whichever tab is open.
            SkillBaseView skillView = viewDic[SkillViewType.Normal];

            foreach (GameObject go in skillView.gr_skillList.itemList)
            {
                SysSkillBaseVo vo = go.GetComponent<SkillViewListItem>().skillVO as SysSkillBaseVo;
                // Skips entries that are not base skill records or whose level is above the
                // player's.
                if (vo == null || vo.lvl > MeVo.instance.Level)
                {
                    continue;
                }

                SysSkillBaseVo next = BaseDataMgr.instance.GetSysSkillBaseVo((uint) vo.next);
                // The cost checked is the current record's beiley; the first entry without a next
                // level or with too little gold shows one message and ends the loop.
                bool canUpgrade = next != null && MeVo.instance.gold >= (ulong) vo.beiley;

                if (!canUpgrade)
                {
                    MessageManager.Show(LanguageManager.GetWord("SkillNewView_100"));
                    break;
                }
            }
        }
    }
}
