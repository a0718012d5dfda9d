/*
 * Drives a seven-day event window: a column of day tabs, a row of category tabs for the chosen
 * day, a list of reward rows for the chosen category, and a strip of daily login rewards. Init
 * collects the prefab's widgets, and opening the view caches the event data in Info. It then marks
 * which tabs have something to claim and picks a tab to select. Selecting a day tab rebuilds the
 * category tabs through OnLeftChange, and selecting a category calls OnTypeChange. Categories
 * above 20000 are rank activities, which show a sub-view and a 3D model. Smaller ones fill the
 * reward list from SysSevenDayVo rows. Data events from GiftSevenDayMode and RankMode redo the
 * same refresh steps in place.
 */
using Com.Game.Module.Role;
using Com.Game.Module.TopList;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using Proto;
using PCustomDataType;
using System;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.module.effect;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayView : BaseView<GiftSevenDayView>
    {
        #region Property

        public override string url
        {
            get
            {
                return "UI/GiftSevenDay/GiftSevenDayView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 286;
            }
        }

        private UIGrid           itemsGrid;
        private List<UIToggle>   leftToggle = new List<UIToggle>();
        /// <summary>
        /// All SysSevenDayVo rows, loaded once in Init and filtered per day and category in
        /// UpdateSevenDayShow and OnLeftChange.
        /// </summary>
        private List<SysSevenDayVo> sDayVos;

        private List<GiftSevenDayItem> items = new List<GiftSevenDayItem>();
        private List<DailyRewardItem>  dailyRewards = new List<DailyRewardItem>();

        private GameObject dayList;
        private GameObject activity;
        private GameObject mode;

        /// <summary>
        /// Pool of category tab objects, seeded with the template tab, reused in order by
        /// OnLeftChange so tabs are cloned only when a day needs more than before.
        /// </summary>
        private List<GameObject> gameObjs = new List<GameObject>();
        
        private GameObject role;
        private GameObject modelDisplay;
        private SpinWithMouse spin;
        private GameObject modelContainer;
        #endregion

        #region Private Member

        /// <summary>
        /// Selected category, or 0 before any is chosen; values above 20000 mean a rank activity
        /// whose id is also a key of RankMode.m_AcitivitysDicSpecial.
        /// </summary>
        private uint curType;
        /// <summary>
        /// Selected day, starting at 1; reset to 0 on open so the first OnLeftChange call is never
        /// skipped by its same-day check.
        /// </summary>
        private uint curDay; 

        GiftSevenDayAchieveMsg_29_63 Info;

        private UIToggle curTog;

        /// <summary>
        /// Maps each category shown for the current day to its tab's "hhhd" child; the child's
        /// parent carries the tab's UIToggle, which the auto-select code relies on.
        /// </summary>
        private Dictionary<uint, GameObject> hhhds = new Dictionary<uint, GameObject>();
        
        string mappingUrl;
        uint modelId;
        uint modelType;
        SysListActivityVo activityVo;
        RoleDisplay roleModel;
        #endregion
        #region Function

        protected override void Init()
        {
            // Clearing every list first keeps entries from an earlier Init out of the index-based
            // lookups below.
            leftToggle.Clear();
            items.Clear();
            dailyRewards.Clear();
            gameObjs.Clear();
            hhhds.Clear();
            spin = FindInChild<SpinWithMouse>("activities/model/roleBg");
            modelContainer = FindChild("activities/model/modelContainer");
            mode = FindChild("type/1");
            gameObjs.Add(mode);
            Singleton<TopListActivitiesInfoView>.Instance.gameObject = FindChild("activities");
            dayList = FindChild("list");
            activity = FindChild("activities");
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            var grid = FindChild("left/panel/grid");
            foreach (Transform tran in grid.transform)
            {
                var tog = tran.GetComponent<UIToggle>();
                leftToggle.Add(tog);
            }
            sDayVos = BaseDataMgr.instance.GetDataListByType<SysSevenDayVo>();
            itemsGrid = FindInChild<UIGrid>("list/grid");
            foreach (Transform item in itemsGrid.transform)
            {
                var i = new GiftSevenDayItem(item.gameObject);
                items.Add(i);
            }

            // Widgets are kept in child order, so dailyRewards[i] is later bound to day i + 1.
            var reachGrid = FindChild("reachs/grid");
            foreach (Transform reach in reachGrid.transform)
            {
                var reachItem = new DailyRewardItem(reach.gameObject);
                dailyRewards.Add(reachItem);
            }
            // Appended last, so with six grid children "reachAll" is index 6 and gets day 7 in
            // DailyRewards.
            dailyRewards.Add(new DailyRewardItem(FindChild("reachAll")));
        }

        protected override void HandleAfterOpenView()
        {
            // Asks for rank data; the reply arrives through RankDataUpdated, which redoes the tab
            // marks and selection once it comes back.
            Singleton<RankControl>.Instance.Send20_2();
            curDay = 0;
            // UpdateInfo must run first because it sets Info, which every later step here reads.
            UpdateInfo();
            UpdateLefthhhd();
            DailyRewards();
            // Passing true skips the current-day category scan, since no day is built yet, and
            // falls back to day 1 when nothing is claimable.
            AutoJump(true);
        }

        private void OnTypeChange(uint type)
        {
            curType = type;
            // Rank categories hide the reward list and show the activity panel and model instead.
            if (curType > 20000)
            {
                dayList.SetActive(false);
                activity.SetActive(true);
                Singleton<TopListActivitiesInfoView>.Instance.OpenView(curType);
                SetSelectedRoleInfo(type);
            }
            else
            {
                dayList.SetActive(true);
                activity.SetActive(false);
                UpdateSevenDayShow();
            }
        }

        private void UpdateSevenDayShow()
        {
            // Nothing to draw for rank categories, before a category is chosen, or before a day is
            // chosen.
            if (curType > 20000)
                return;
            if (curType == 0)
                return;
            if (curDay == 0)
                return;

            // achieve may be null when no progress record matches this day and subtype;
            // SevenDayComparison then orders the rows by condition alone.
            var achieve = Info.list.Find(p => p.type == curDay && p.subtype == curType);
            // Sorted undone rows first, then by ascending condition; conditions 5 (done), 3 and 10
            // come out as 3, 10, 5.
            var sDay =  sDayVos.FindAll(d=>d.type == curDay && d.subtype == curType);
            sDay.Sort((x,y)=>{
                return SevenDayComparison(x, y,achieve);
            });

            int i;
            // Runs up to the larger of the two counts, so surplus widgets are hidden and missing
            // ones are cloned from the first widget.
            for (i = 0; i < sDay.Count || i < items.Count; i++)
            {
                if (i>=sDay.Count)
                {
                    items[i].SetActive(false);continue;
                }
                
                var day = sDay[i];
                GiftSevenDayItem item = null;
                if (i < items.Count)
                {
                    item = items[i];
                }
                else
                {
                    item = items[0].Clone(itemsGrid.gameObject);
                    items.Add(item);
                }
                // A day not yet open still shows its rows, but SetData receives true for them.
                if (Info.openDays < curDay)
                {
                    item.SetData(day, achieve, true);
                }
                else
                {
                    item.SetData(day, achieve, false);
                }
                item.SetActive(true);
            }
            itemsGrid.Reposition();
        }

        int SevenDayComparison(SysSevenDayVo x,SysSevenDayVo y ,PAchieve achieve)
        {
            // bool.CompareTo ranks false before true, so a row not yet done sorts ahead of a done
            // one; with no record the done test is skipped.
            var ret = achieve == null ? 0 : achieve.doneList.Contains(x.id).CompareTo(achieve.doneList.Contains(y.id));
            if (ret == 0)
                return x.condition.CompareTo(y.condition);
            else
                return ret;
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler so the singletons hold no handlers after the
        /// view is gone.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GiftSevenDayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RankMode>.Instance.dataUpdated += RankDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GiftSevenDayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RankMode>.Instance.dataUpdated -= RankDataUpdated;
        }

        public void RankDataUpdated(object sender, int code)
        {
            // Both rank activity codes trigger the same refresh of marks, list and auto-selection.
            if (code == (int)Activity.ACT_110)
            {
                UpdateLefthhhd();
                UpdateSevenDayShow();
                AutoJump();
            }
            else if (code == (int)Activity.ACT_111)
            {
                UpdateLefthhhd();
                UpdateSevenDayShow();
                AutoJump();
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 1 refreshes the achievement tabs and list; code 2 only redraws the daily reward
            // strip.
            if (code == 1)
            {
                UpdateLefthhhd();
                UpdateSevenDayShow();
                AutoJump();
            }
            else if (code == 2)
            {
                DailyRewards();
            }
        }

        /// <summary>
        /// Binds each widget to the reward config and the server record for day i + 1; index 0 is
        /// day 1.
        /// </summary>
        private void DailyRewards()
        {
            for (int i = 0; i < dailyRewards.Count; i++)
            {
                var reach = dailyRewards[i];
                uint day = (uint)(i + 1);
                var vo = BaseDataMgr.instance.GetDataById<SysSevenDayRewardVo>(day);
                var pdd = Info.dailyReward.Find(p => p.day == day);
                reach.SetData(vo,pdd);
                SetRewardEffect(reach.itemContainer, vo, pdd, reach.name);
            }
        }

        /// <summary>
        /// Decides three things per reward slot: whether the glow effect shows, whether the icon is
        /// gray, and what a click does.
        /// </summary>
        private void SetRewardEffect(ItemContainer ic, SysSevenDayRewardVo vo, PSevenDayDailyReward pdd,string title)
        {
            if (ic == null)
                return;
            bool showEffect;
            // GLOBAL rewards glow until claimed whatever the opened day count; others also need
            // their day open. With openDays 3, day 5 is gray and has no glow.
            if (vo.type == (uint)DailyRewardAttachType.GLOBAL)
            {
                showEffect = pdd.state != (uint)DailyRewardState.GOT;
                ic.IsGray = false;
            }
            else
            {
                showEffect = pdd.state!= (uint)DailyRewardState.GOT && Info.openDays >=pdd.day;
                ic.IsGray = Info.openDays < pdd.day;
            }
            // An effect object from an earlier call is reused by its "r_effect" name, so refreshes
            // only toggle it.
            var eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if(showEffect)
            {
                var url = UrlUtils.GetUIEffectUrl("30054");
                AssetManager.Instance.LoadAsset<GameObject>(url, obj1 =>
                {
                    // The load is asynchronous; the view may have closed, or another call may have
                    // added the effect meanwhile, so both are checked again.
                    if (!IsOpened) return;
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (obj1 != null)
                    {
                        eff = GameObject.Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(eff, url);
                        eff.SetActive(false);
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = new Vector3(0.77f, 0.77f, 0.77f);
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }, null, true, true, false);
            }
            // Only an unclaimed reward whose day is open sends a claim; anything else opens the
            // tips view.
            if(pdd.state == (uint)DailyRewardState.NOT_GOT && pdd.day<=Info.openDays)
            {
                ic.onClick = delegate(GameObject o)
                {
                    Singleton<GiftSevenDayControl>.Instance.GetDailyReward(pdd.day);
                };
            }
            else
            {
                ic.onClick = delegate(GameObject e)
                {
                    Singleton<GiftSevenDayTipsView>.Instance.OpenView(vo,ic.gameObject,title);
                };
            }
        }

        /// <summary>
        /// Sets the "hhhd" marker on day tabs and on the current day's category tabs. A tab is
        /// marked when it has an achievement record with a non-empty doList, or a rank activity
        /// whose goal state is CanReward.
        /// </summary>
        private void UpdateLefthhhd()
        {
            foreach (var tog in leftToggle)
            {
                // Day tabs are named by their day number, which also picks the day's rank activity
                // from specialArr at index day - 1.
                var index = uint.Parse(tog.name);
                var hhhd = NGUITools.FindInChild<UISprite>(tog.gameObject, "hhhd");
                if (index > Info.openDays)
                {
                    NGUITools.SetActive(hhhd, false);
                    continue;
                }

                var special = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[Singleton<RankMode>.Instance.specialArr[(int)index-1]];
                NGUITools.SetActive(hhhd,Info.list.FindIndex(p=>p.type==index && p.doList.Count>0)>=0 || ( special!=null && special.goalState == (uint)EXRankState.CanReward));
            }

            foreach (var item in hhhds)
            {
                var type = item.Key;
                // Parsing the key's text gives back the same number as the key.
                var index = uint.Parse(type.ToString());
                if (index > 20000)
                {
                   var spec = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[index];
                   item.Value.SetActive(spec != null && spec.goalState == (uint)EXRankState.CanReward);
                   continue; 
                }
                // Non-rank categories are marked only when the current day has a record for that
                // category with entries in doList and the day is open.
                var achieve = Info.list.Find(p => p.type == curDay && p.subtype == index && p.doList.Count > 0);
                item.Value.SetActive(achieve != null && achieve.type <= Info.openDays);
            }
        }

        /// <summary>
        /// Caches Info and sets every day tab up as open or locked by comparing its number with
        /// Info.openDays.
        /// </summary>
        private void UpdateInfo()
        {
            Info = Singleton<GiftSevenDayMode>.Instance.Info;
            var grid = FindChild("left/panel/grid");
            foreach (var tog in leftToggle)
            {
                var index = uint.Parse(tog.name);
                var lab = NGUITools.FindInChild<UILabel>(tog.gameObject, "label");
                if (index > Info.openDays)
                {
                    // Locked days show their overlay and lose their collider.
                    NGUITools.FindChild(tog.gameObject, "disable").SetActive(true);
                    tog.GetComponent<BoxCollider>().enabled = false;
                    // If a locked tab is checked anyway, it shows the locked message and checks
                    // the last open tab again.
                    tog.onStateChange = delegate(bool s)
                    {
                        lab.color = new Color(0.24313726f, 0.23137255f, 0.22352941f);
                        if (s)
                        {
                            MessageManager.Show(lab.text + LanguageManager.GetWord("GiftSevenDayView_100"), MessageManager.ShowType.NORMAL);
                            if (curTog != null)
                                curTog.value = true;
                        }
                    };
                }
                else
                {
                    NGUITools.FindChild(tog.gameObject, "disable").SetActive(false);
                    tog.GetComponent<BoxCollider>().enabled = true;
                    tog.onStateChange = delegate(bool s)
                    {
                        if (s)
                        {
                            // Remembers this tab so a locked tab can hand the selection back to
                            // it.
                            curTog = UIToggle.current;
                            OnLeftChange(index);
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Rebuilds the category tabs for a day and selects one of them. Selecting a tab fires its
        /// onStateChange, which reaches OnTypeChange.
        /// </summary>
        private void OnLeftChange(uint day)
        {
            if (day == curDay)
                return;

            hhhds.Clear();
            // The day's rank activity goes in first, then one entry per SysSevenDayVo subtype;
            // repeated subtypes keep one key and the last name read.
            var dic = new Dictionary<uint, String>();
            var specialId = Singleton<RankMode>.Instance.specialArr[(int)day - 1];
            dic[specialId] = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[specialId].rankName;
            foreach (var sday in sDayVos.FindAll(d=>d.type == day))
            {
                dic[sday.subtype] = sday.name;
            }

            var grid = FindInChild<UIGrid>("type");

            foreach (Transform tran in grid.transform)
            {
                var tog = tran.GetComponent<UIToggle>();
                // optionCanBeNone is switched on briefly so each tab can be unchecked, then
                // switched off again so the group always keeps one tab checked.
                tog.optionCanBeNone = true;
                tog.value = false;
                tog.optionCanBeNone = false;
                tran.gameObject.SetActive(false);
            }

            int i = 0;
            foreach (var type in dic.Keys)
            {
                GameObject obj = null;
                if (gameObjs.Count > i)
                {
                    obj = gameObjs[i];
                }
                if (obj == null)
                {
                    // Only new clones get a name; reused pool entries keep theirs, so the template
                    // stays "1".
                    obj = NGUITools.AddChild(grid.gameObject, mode);
                    obj.name = type.ToString();
                    gameObjs.Add(obj);
                }
                i++;
                var hhhd = NGUITools.FindChild(obj, "hhhd");
                hhhds[type] = hhhd;
                hhhd.SetActive(false);

                obj.SetActive(true);
                var label = NGUITools.FindInChild<UILabel>(obj, "label");
                var hl_label = NGUITools.FindInChild<UILabel>(obj, "hightlight/label");
                hl_label.text = dic[type];
                label.text = dic[type];

                var tog = obj.GetComponent<UIToggle>();
                // Each handler keeps its own copy of the category.
                var currentType = type;
                tog.onStateChange = delegate(bool obj1)
                {
                    if (obj1)
                    {
                        OnTypeChange(currentType);
                    }
                };

            }

            // curDay is set before UpdateLefthhhd and the scan below because both filter
            // achievement records by it.
            curDay = day;

            grid.Reposition();

            UpdateLefthhhd();

            // Checks the first category with something to claim, using the same tests as the
            // markers, and stops there.
            foreach (var item in hhhds)
            {
                var type = item.Key;
                var index = uint.Parse(type.ToString());
                if (index > 20000)
                {
                    var spec = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[index];
                    if (spec!=null && spec.goalState == (uint)EXRankState.CanReward)
                    {
                        item.Value.transform.parent.gameObject.GetComponent<UIToggle>().value = true;
                        return;
                    }
                }
                else
                {
                    var achieve = Info.list.Find(p => p.type == curDay && p.subtype == index && p.doList.Count > 0);
                    if (achieve != null && achieve.type <= Info.openDays)
                    {
                        item.Value.transform.parent.gameObject.GetComponent<UIToggle>().value = true;
                        return;
                    }
                }
            }
            // With nothing to claim, checks the template tab named "1", which is the first pool
            // entry and so holds the first category enumerated.
            NGUITools.FindChild(grid.gameObject, "1").GetComponent<UIToggle>().value = true;
        }

        /// <summary>
        /// Selects the first place with something to claim: a category of the current day (skipped
        /// on open), then the lowest open day with a claim. Checking a day tab rebuilds categories
        /// through OnLeftChange, unless that day is already shown.
        /// </summary>
        private void AutoJump(bool isopenview=false)
        {
            if (!isopenview)
            {
                foreach (var item in hhhds)
                {
                    var type = item.Key;
                    var index = uint.Parse(type.ToString());
                    if (index > 20000)
                    {
                        var spec = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[index];
                        if (spec!=null && spec.goalState == (uint)EXRankState.CanReward)
                        {
                            item.Value.transform.parent.GetComponent<UIToggle>().value = true;
                            return;
                        }
                    }

                    var achieve = Info.list.Find(p => p.type == curDay && p.subtype == index && p.doList.Count > 0);
                    if (achieve!=null && achieve.type<=Info.openDays)
                    {
                        item.Value.transform.parent.GetComponent<UIToggle>().value = true;
                        return;
                    }
                }
            }
            foreach (var tog in leftToggle)
            {
                var index = uint.Parse(tog.name);
                if (index > Info.openDays)
                {
                    continue;
                }

                var special = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[Singleton<RankMode>.Instance.specialArr[(int)index-1]];
                var doAchi = Info.list.FindIndex(p=>p.type==index && p.doList.Count>0)>=0 || (special!=null && special.goalState == (uint)EXRankState.CanReward);
                if (doAchi)
                {
                    tog.value = true;
                    return;
                }
            }
            // Only on open does it fall back to day 1; later refreshes keep the current selection.
            if (isopenview)
            {
                leftToggle[0].value = true;
            }
        }
        #endregion
        /// <summary>
        /// Drops the displayed model and closes the rank sub-view before the base close.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }
            Singleton<TopListActivitiesInfoView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Loads the model for a rank category. For type 20003, modelType is 3 and the config row
        /// is the one with unikey 2000300.
        /// </summary>
        private void SetSelectedRoleInfo(uint type)
        {
            uint aVoType = type;
            type -= 20000;
            modelType = type;
            if (role != null)
            {
                GameObject.Destroy(role);
                role = null;
            }
            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }

            activityVo = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>().Find(o => o.unikey == aVoType * 100);
            // Model ids are indexed by the player's job, so job 1 reads model[0].
            modelId = activityVo.model[MeVo.instance.job - 1];
            // The load path depends on mode_type: 1, 2 and 4 load a monster model with a material
            // bundle. Type 3 loads a wardrobe item, whose material is used only when print is
            // above 0. Type 5 builds a role display, and type 8 loads a UI effect. Other values
            // load nothing.
            switch (activityVo.mode_type)
            {
                case 1:
                case 2:
                case 4:                    
                    mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00" + ".assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                case 3:
                    var vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(modelId);
                    if (vo.print > 0)
                    {
                        mappingUrl = "Model/wing/" + modelId + "/FBX/Materials/" + vo.print + ".assetbundle";
                    }
                    else 
                    { 
                        mappingUrl = null; 
                    }
                    BatchLoader.LoadUnit("Model/wing/" + vo.resource_id + "/Model/" + vo.resource_id + ".assetbundle", mappingUrl, LoadModelCallBack);                    
                    break;
                case 5:
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, LoadModelCallBack, 2, true, 0, false);
                    break;
                case 8:
                    BatchLoader.LoadUnit("Effect/UI/" + modelId + ".assetbundle", null, LoadModelCallBack);
                    break;
            }
        }

        /// <summary>
        /// Shared by every load path. A result that arrives after the view closed is destroyed, and
        /// a newer one replaces the current display.
        /// </summary>
        private void LoadModelCallBack(GameObject obj)
        {
            if (!IsOpened)
            {
                GameObject.Destroy(obj);
                return;
            }
            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }
            modelDisplay = obj;
            spin.target = modelDisplay.transform;
            obj.transform.parent = modelContainer.transform;
            // Height, angles and uniform scale all come from the activity config row chosen in
            // SetSelectedRoleInfo.
            obj.transform.localPosition = new Vector3(0,activityVo.model_hight, 0);
            obj.transform.localRotation = Quaternion.Euler((float)(activityVo.show_angle[0]),
                (float)(activityVo.show_angle[1]),
                (float)(activityVo.show_angle[2]));
            obj.transform.localScale = new Vector3((float)(activityVo.model_ratio),
                (float)(activityVo.model_ratio),
                (float)(activityVo.model_ratio));

            // Colliders on the model and on the role's cloth are turned off; only UI effects
            // (mode_type 8) get a fixed 1.5 by 1.5 box instead.
            if (obj.GetComponent<BoxCollider>() != null)
            {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
            if (roleModel != null && roleModel.GoCloth!=null && roleModel.GoCloth.GetComponent<BoxCollider>() != null)
            {
                roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
            if (activityVo.mode_type == 8)
            {
                var box = NGUITools.AddMissingComponent<BoxCollider>(obj);
                box.size = new Vector3(1.5f, 1.5f, 0);
            }
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }
    }
}
