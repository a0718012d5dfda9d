/*
 * Shows team dungeons: a left tab list of dungeon groups and a right list of the dungeons in the
 * chosen group, all read from TeamCopyMode. Opening the view updates the tip and calls
 * GetTeamCopyInfo. When TeamCopyMode raises dataUpdated with code 1, the view rebuilds the tabs
 * (ResetTab), fills the dungeon list (ChangeGroup) and then picks a selection (AutoSelectItem).
 * The selected item, the static selectCopyId and TeamCopyMode.group together hold the selection.
 * Each action button first compares the dungeon's NeedFight with the player's FightPoint and asks
 * for confirmation before matching, entering or opening the team view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Copy;
using com.game.module.Team;
using com.game.module.Experience;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.map;
using Com.Game.Module.TeamDungeon;
using com.game.Public;
using com.game.Public.Rules;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// 组队本界面
    /// </summary>
    public class TeamCopyView : BaseView<TeamCopyView>
    {
        
        //次数
        private UILabel labTime;
        private UILabel labTip;

        //个数
        private UILabel zanNum;

        //匹配成功按钮
        public Button btnSingleMatch;
        private Button btnMultiMatch;
        private Button btnClose;

        //右边副本列表
        private ItemAsynCreater _itemList;
        private UIScrollView copyListScrollView;

        //左边副本类型
        private ItemAsynCreater tabList;

        private GameObject matching;
        private UILabel matchTime;
        /// <summary>
        /// Static, so the last chosen dungeon id outlives a close and reopen, and AutoSelectItem
        /// tries to reselect it; 0 means no remembered choice.
        /// </summary>
        private static int selectCopyId;
        /// <summary>
        /// Null when nothing is chosen or when the chosen item was not open; every action handler
        /// does nothing while it is null.
        /// </summary>
        public TeamCopyItem selectCopyItem;
        private UICenterOnChild centerOnChild;
        private UIArrowScrollMove ScrollArrow;
        private Button btn_singleEnter;

        /// <summary>
        /// The same id is passed to RulesView when the rule button is pressed.
        /// </summary>
        public override int panelID
        {
            get { return 62; }
        }

        /// <summary>
        /// Opening is skipped only when both TeamCopyMatchView and this view are already open; in
        /// every other case the base view opens.
        /// </summary>
        public override void OpenView()
        {
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened
                && Singleton<TeamCopyView>.Instance.IsOpened)
                return;
            base.OpenView();
        }

        /// <summary>
        /// Each list gets an ItemAsynCreater on its grid and uses the grid's "item" child as the
        /// template for pooled entries. The arrow scroller is bound to the dungeon scroll view and
        /// its pool so it can scroll to an item position.
        /// </summary>
        protected override void Init()
        {
			this.FindInChild<Button>("rule").onPress = (GameObject go, bool state) =>
			{
				RulesView.instance.ShowWindow(panelID);
			};
            btnClose = FindInChild<Button>("btn_close");
            btn_singleEnter = FindInChild<Button>("btn_singleEnter");
            btn_singleEnter.onClick = OnSingleEnter;
            btnSingleMatch = FindInChild<Button>("btn_SingleMatch");
            btnSingleMatch.label.text = LanguageManager.GetWord("TeamCopyView_800");
            btnMultiMatch = FindInChild<Button>("btn_MultiMatch");

            btnClose.onClick = CloseOnClick;
            btnSingleMatch.onClick = SingleMatchOnClick;
            btnMultiMatch.onClick = MultiMatchOnClick;
            //次数
            labTime = FindInChild<UILabel>("num");

            labTip = this.FindInChild<UILabel>("tip");
            // The tip label starts visible and UpdateTip sets its text.
            NGUITools.SetActive(labTip, true);

            tabList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("left/panel/grid"));
            tabList.itemTemplete = NGUITools.FindChild(tabList.gameObject, "item");

            _itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("scrollView/grid"));
            _itemList.itemTemplete = FindChild("scrollView/grid/item");
            copyListScrollView = FindInChild<UIScrollView>("scrollView");
            ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(FindChild("arrow")).Init(copyListScrollView.gameObject, _itemList);
            //鼓舞个数
            zanNum = FindInChild<UILabel>("zan");
            // The count label stays hidden until showZanNum receives a count above zero.
            NGUITools.SetActive(zanNum, false);

            centerOnChild = FindInChild<UICenterOnChild>("scrollView/grid");
        }
        
        //开启匹配成功界面
        private void SingleMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {

                if (ExperienceMode.CheckShowQuitTips(() =>
                {
                    if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                    {
                        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), "OK_CANCEL", ConfirmSingleMatch
                            , LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                    }
                    else
                    {
                        ConfirmSingleMatch();
                    }
                }))
                {
                    return;
                }

                // NeedFight is cast to ulong to compare with FightPoint. For example, NeedFight
                // 5000 against FightPoint 4200 shows an OK/Cancel alert whose OK runs
                // ConfirmSingleMatch; 4200 against 5000 matches at once.
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), "OK_CANCEL", ConfirmSingleMatch
                        , LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    ConfirmSingleMatch();
                }
            }
        }

        /// <summary>
        /// Uses the same fight check as matching, with a different prompt text, but OK leads to
        /// SingleMatch, which enters with a team instead of queueing a match.
        /// </summary>
        private void OnSingleEnter(GameObject go)
        {
            if (selectCopyItem != null)
            {
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"), "OK_CANCEL", SingleMatch
                        , LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    SingleMatch();
                }
            }
        }

        /// <summary>
        /// The SysMapVo is looked up with the dungeon id, so dungeon and map share ids. There are
        /// three cases. A team leader confirms a change of team target and then enters. A member
        /// who is not the leader only gets a message. A player with no team confirms, then creates
        /// a team and enters.
        /// </summary>
        private void SingleMatch()
        {
            if (selectCopyItem == null) return;
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)selectCopyItem.TeamCopyVo.id);
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                if (Singleton<TeamMode>.Instance.IsLeader())
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TeamCopyView_900") + map.name,
                        "CHANGE_TEAM_TARGET",
                        () =>
                        {
                            // The team target is changed before the entry request, so the map and
                            // level values are set before IntoMap or SendAcceptTask is sent.
                            Singleton<TeamControl>.Instance.ChangeMap((uint)selectCopyItem.TeamCopyVo.id ,(ushort)map.lvl, (ushort)(MeVo.instance.Level + 750));
                            // This one map id goes through TeamDungeonControl.SendAcceptTask
                            // instead of TeamControl.IntoMap.
                            if (map.id == 63000)
                            {
                                Singleton<TeamDungeonControl>.Instance.SendAcceptTask();
                            }
                            else
                            {
                                Singleton<TeamControl>.Instance.IntoMap((uint)map.id);
                            }
                        });
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamCopyView_1000"), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TeamCopyView_1100") + map.name, "TEAMCOPY_SINGLE_ENTER", () =>
                {
                    // The team is created for the map before the entry request is sent.
                    Singleton<TeamControl>.Instance.CreateTeam((uint)map.id);
                    Singleton<TeamControl>.Instance.IntoMap((uint)map.id);
                });
            }
        }

        /// <summary>
        /// When MapParser reports that quit tips apply, the player first asks to leave the current
        /// copy. The match request is stored in MapMode.changeMapFunc so it runs after the map
        /// change; otherwise it is sent at once. In both cases the waiting view is opened for the
        /// match button.
        /// </summary>
        private void ConfirmSingleMatch()
        {
            if (MapParser.Instance.IsShowQuitTips)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                Singleton<MapMode>.Instance.changeMapFunc = () =>
                {
                    Singleton<TeamCopyMode>.Instance.Match(1, (uint)selectCopyItem.TeamCopyVo.id);
                    Singleton<WaitingView>.Instance.DelayOpenView(btnSingleMatch);
                };
            }
            else
            {
                Singleton<TeamCopyMode>.Instance.Match(1, (uint) selectCopyItem.TeamCopyVo.id);
                Singleton<WaitingView>.Instance.DelayOpenView(btnSingleMatch);
            }
        }


        /// <summary>
        /// Uses the same fight-point gate as the other buttons; confirming or passing leads to
        /// ConfirmMultiMatch.
        /// </summary>
        private void MultiMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"), "OK_CANCEL", ConfirmMultiMatch
                        , LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    ConfirmMultiMatch();
                }
            }
        }

        /// <summary>
        /// A leader must confirm a change of team target before TeamView opens for this dungeon.
        /// Otherwise TeamView opens for the dungeon id without changing the target.
        /// </summary>
        private void ConfirmMultiMatch()
        {
            if (selectCopyItem == null) return;
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint) selectCopyItem.TeamCopyVo.id);
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TeamCopyView_900") + map.name, "CHANGE_TEAM_TARGET",
                    () =>
                    {
                        Singleton<TeamControl>.Instance.ChangeMap((uint)selectCopyItem.TeamCopyVo.id, (ushort)map.lvl, (ushort)(MeVo.instance.Level + 750));
                        Singleton<TeamView>.Instance.OpenView((uint)selectCopyItem.TeamCopyVo.id);
                    });
            }
            else
            {

                Singleton<TeamView>.Instance.OpenView((uint)selectCopyItem.TeamCopyVo.id);
            }
        }
        
        private void TrumpChoiceCallBack()
        {
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Tab slot i-1 holds group i, for groups numbered 1 to count in dungeonDic. With count 3,
        /// groups 1, 2 and 3 fill pool slots 0, 1 and 2, and pooled tabs from slot 3 on are hidden.
        /// A group key that is missing or has an empty list leaves its slot as it was.
        /// </summary>
        private void ResetTab()
        {
            int count = Singleton<TeamCopyMode>.Instance.dungeonDic.Count;
            if (count <= 0)
                return;
            
            for (int k = count; k < tabList.itemList.Count; ++k)
            {
                tabList.itemList[k].SetActive(false);
            }

            for (int i = 1; i <= count; i += 1)
            {
                List<PTeamDungeon> dungeonlist;
                if (Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(i, out dungeonlist)
                    && dungeonlist.Count > 0)
                {
                    
                    UIToggle item = tabList.GetPoolItem<UIToggle>(i - 1);
                    // Only unchecked tabs are reset to a white label, so a checked tab keeps its
                    // highlight colour.
                    if (!item.value)
                    {
                        item.FindChild("label").GetComponent<UILabel>().color = Color.white;
                    }
                    
                    // The name is the group number as text, so OnTabChange can parse it back into
                    // a group.
                    item.name = i.ToString();
                    // The first dungeon of a group supplies both the tab title (group_name) and
                    // the level gate (the map's lvl), found by looking up the same id in two
                    // tables.
                    PTeamDungeon pdland = dungeonlist[0];
                    SysTeamDungeonVo teamDungeonvo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(pdland.id);
                    SysMapVo mapvo = BaseDataMgr.instance.GetDataById<SysMapVo>(pdland.id);
                    
                    item.FindInChild<UILabel>("label").text = teamDungeonvo.group_name;
                    item.FindInChild<UILabel>("hightlight/label").text = teamDungeonvo.group_name;
                    item.onStateChange = OnTabChange;
                    
                    // A tab whose first map needs a higher level is locked: its collider is turned
                    // off so it cannot be clicked, and it gets a grey sprite and a fixed dark
                    // label colour. This replaces the white set above.
                    if (MeVo.instance.Level >= mapvo.lvl)
                    {
                        item.GetComponent<BoxCollider>().enabled = true;
                        item.FindInChild<UISprite>("label/background").spriteName = "anniu7";
                    }
                    else
                    {
                        item.GetComponent<BoxCollider>().enabled = false;
                        item.FindInChild<UISprite>("label/background").spriteName = "anniu6_hui";
                        item.FindInChild<UILabel>("label").color = new Color(0x3e/(float)0xff, 0x3b/(float)0xff, 0x39/(float)0xff);;
                    }
                }
            }
            
            tabList.Reposition();
        }

        /// <summary>
        /// The toggle fires for both checking and unchecking. Only the newly checked tab acts, and
        /// UIToggle.current is the toggle that fired.
        /// </summary>
        void OnTabChange(bool state)
        {
            if (state)
            {
                ChangeGroup(int.Parse(UIToggle.current.name));
            }
        }

        /// <summary>
        /// The group is stored in TeamCopyMode before the lookup, so it stays set even when the
        /// group has no dungeons. In that case the method returns early and the previous list stays
        /// on screen.
        /// </summary>
        private void ChangeGroup(int group)
        {
            Singleton<TeamCopyMode>.Instance.group = group;
            List<PTeamDungeon> dungeonlist;
            if (!Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(Singleton<TeamCopyMode>.Instance.group,
                out dungeonlist))
            {
                return;
            }

            if (dungeonlist == null || dungeonlist.Count == 0)
            {
                return;
            }
            
            int count = dungeonlist.Count;
            // Pooled items beyond this group's dungeon count are hidden rather than destroyed.
            // Items 0 to count-1 are reused, and each is filled through Set.
            for (int k = count; k < _itemList.itemList.Count; ++k)
            {
                _itemList.itemList[k].SetActive(false);
            }

            for (int index = 0; index < count; ++index)
            {
                TeamCopyItem item = _itemList.GetPoolItem<TeamCopyItem>(index);
                item.Set(dungeonlist[index]);
            }
            _itemList.Reposition();


            //总次数
            labTime.text = "[9d7354]" + LanguageManager.GetWord("TeamCopyView_500") +
                           "[-][5b3818]" +
                           Singleton<TeamCopyMode>.Instance.remainTime + "/" +
                           Singleton<TeamCopyMode>.Instance.maxTime + "[-]";
            AutoSelectItem();
        }
        
        /// <summary>
        /// 设置列表
        /// </summary>
        private void UpdateItemList()
        {
            // Tabs are rebuilt first. The tab for the current group (group-1 in the pool) is then
            // checked, and ChangeGroup fills the dungeon list for that group.
            ResetTab();
            if (tabList.itemList.Count>0)
                tabList.itemList[Singleton<TeamCopyMode>.Instance.group-1].GetComponent<UIToggle>().value = true;
	            
			ChangeGroup(Singleton<TeamCopyMode>.Instance.group); 
        }

        /// <summary>
        /// The previous selection is always cleared. A new item is taken only if IsOpen, so picking
        /// a closed item leaves nothing selected while selectCopyId keeps its old value. Selecting
        /// also writes the item's group back into TeamCopyMode.
        /// </summary>
        private void ChangeSelectItem(TeamCopyItem item)
        {
            if (selectCopyItem != null)
            {
                selectCopyItem.Selected(false);
                selectCopyItem = null;
            }
            if (item.IsOpen)
            {
                selectCopyItem = item;
                selectCopyItem.Selected(true);
                selectCopyId = selectCopyItem.TeamCopyVo.id;
                Singleton<TeamCopyMode>.Instance.group = selectCopyItem.TeamCopyVo.group;
            }
        }

        /// <summary>
        /// First tries to restore selectCopyId. If no shown item matches, the id and selection are
        /// cleared. If it matches at pool index 2 or more, the scroll target is its 1-based
        /// position: an item at index 3 gives 4, while one at index 1 keeps 0. With no remembered
        /// id, the first open item in pool order is chosen. The arrow then scrolls to the target.
        /// </summary>
        private void AutoSelectItem()
        {
            if (_itemList.itemList.Count > 0)
            {
                int index = 0;
                if (selectCopyId > 0)
                {
                    // Find only searches pooled items that are shown, so an id left over from an
                    // earlier group does not match a hidden item.
                    GameObject obj = _itemList.itemList.Find(s =>
                    {
                        return s.activeSelf && s.GetComponent<TeamCopyItem>().TeamCopyVo.id == selectCopyId;
                    });
                    if (obj == null)
                    {
                        selectCopyId = 0;
                        if (selectCopyItem != null)
                        {
                            selectCopyItem.Selected(false);
                            selectCopyItem = null;
                        }
                    }
                    else
                    {
                        TeamCopyItem itemTmp = obj.GetComponent<TeamCopyItem>();
                        ChangeSelectItem(itemTmp);
                        if (_itemList.itemList.IndexOf(obj) > 1)
                        {
                            for (int i = 0; i < _itemList.itemList.Count; ++i)
                            {
                                if (_itemList.itemList[i].GetComponent<TeamCopyItem>().TeamCopyVo.id == selectCopyId)
                                {
                                    index = i + 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                
                if (selectCopyId == 0)
                {
                    for (int i = 0; i < _itemList.itemList.Count; ++ i )
                    {
                        TeamCopyItem item = _itemList.itemList[i].GetComponent<TeamCopyItem>();
                        if (item.IsOpen)
                        {
                            TeamCopyItem itemTmp = _itemList.itemList[i].GetComponent<TeamCopyItem>();
                            ChangeSelectItem(itemTmp);
                            break;
                        }
                    }
                }

                ScrollArrow.AutoMoveAppointedPosion(index);
            }
        }

        /// <summary>
        /// Scrolls to the 1-based position of the item whose id equals selectCopyId. If the clicked
        /// item was not open, that id is still the previous choice, and the target is 0 when no
        /// item matches.
        /// </summary>
        public void ClickSelectItem(TeamCopyItem item)
        {
            ChangeSelectItem(item);
            int index = 0;
            for (int i = 0; i < _itemList.itemList.Count; ++i)
            {
                if (_itemList.itemList[i].GetComponent<TeamCopyItem>().TeamCopyVo.id == selectCopyId)
                {
                    index = i + 1;
                    break;
                }
            }
            ScrollArrow.AutoMoveAppointedPosion(index);
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler; each extra subscription would run
            // UpdateTeamCopyView one more time for every event.
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView; 
        }

        private void UpdateTeamCopyView(object sender, int code)
        {
            // Codes not listed here are ignored. Codes 10 and 11 do the same refresh.
            switch (code)
            {
                    case 2:  //匹配中
                    // The delegate is run from the matching view to cancel: it cancels the match
                    // in TeamCopyMode and closes the matching view.
                    Singleton<MatchingView>.Instance.OpenView(delegate
                    {
                            Singleton<TeamCopyMode>.Instance.CancelMatch();
                            Singleton<MatchingView>.Instance.CloseView();
                        });
                    Singleton<MatchingView>.Instance.content = LanguageManager.GetWord("TeamCopyView_700");
                    break;
                    case 3: //匹配成功
                        Singleton<MatchingView>.Instance.CloseView();
                    break;
                    case 1: //刷新列表
                        UpdateItemList();
                    break;
                    case 9: //刷新倒计时
                        UpdateTip();
                    break;
                    case 10: //刷新鼓舞个数
                    showZanNum();
                    break;
                    case 11: //检查刷新个数
                    showZanNum();
                    break;
            }
        }

        /// <summary>
        /// Only the tip is filled at once. The lists are filled later, when dataUpdated reports
        /// code 1 and UpdateItemList runs. An already open TeamCopyMatchView has OpenView called on
        /// it again.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTip();
            Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened)
                Singleton<TeamCopyMatchView>.Instance.OpenView();
        }

        void UpdateTip()
        {
            // Double-time text is wrapped in a colour tag; the other text is used as
            // DifferentManager returns it.
            if (Singleton<TeamCopyMode>.Instance.IsDoubleTime)
            {
                labTip.text = "[675446]" + DifferentManager.instance.GetTeamCopyDoubleText() + "[-]";
            }
            else
            {
                labTip.text = DifferentManager.instance.GetTeamCopyDoubleText2();
            }
        }

         /// <summary>
         /// A count of zero changes nothing, so the label keeps its state: still hidden from Init,
         /// or still showing an earlier count.
         /// </summary>
         private void showZanNum()
        {
            uint number = Singleton<TeamCopyMode>.Instance.zanNum;
            if (number > 0)
            {
                NGUITools.SetActive(zanNum, true);
                zanNum.text = string.Format("[FFFFFF]{0}[-]", number.ToString()) + LanguageManager.GetWord("TeamCopyView_600");
            }
        }  
    }
}
