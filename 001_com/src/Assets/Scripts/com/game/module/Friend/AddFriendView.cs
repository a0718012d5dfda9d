/*
 * Drives a two-panel friend screen. The left list shows nearby players who are not already
 * friends, or role search results while in search mode, and lets the user send friend requests.
 * The right list shows incoming requests with accept, refuse and profile buttons. Both lists are
 * read from the FriendMode singleton and redrawn when it raises dataUpdated with code 3 (left) or
 * 4 (right), a subscription held between OnRegiest and OnRemove. Rows are pooled and surplus rows
 * are hidden rather than destroyed, while requests go out through FriendControl, with a cooldown
 * on searches and a counter that limits how often a fresh nearby list is requested.
 */
namespace Assets.Scripts.com.game.module.Friend
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.Public.Message;
    using global::com.game.Public.UICommon;
    using global::com.game.module.main;
    using global::com.game.module.RoleReborn;
    using global::com.game.module.SystemData;
    using global::com.game.module.test;
    using global::com.game.utils;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Friend;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;

    public class AddFriendView : SimpleView
    {
        /// <summary>
        /// Static, so the refresh counter is shared by every instance of this view and survives the
        /// view being closed and reopened; OnChangeClick steps it from 1 to 4 and sets it back to 1
        /// once its 300-unit window has passed.
        /// </summary>
        public static byte times = 1;

        private UnityEngine.GameObject righttemplate;

        private UIGrid rightgrid;

        private UIScrollView rightscrollView;

        private UnityEngine.GameObject lefttemplate;

        private UIGrid leftgrid;

        private UIScrollView leftscrollView;

        private Button btnSearch;

        private Button btnBack;

        private Button btnChange;

        private Button btnyess;

        private Button btnnos;

        private UIInput iptSearch;

        private HeadSpriteIcon head;

        /// <summary>
        /// Chooses the left list's source (searchResultList instead of the filtered nearby list)
        /// and changes the description text in VisibleFriendItem; it is set through setIsSearching
        /// so the back and search buttons stay in step with it.
        /// </summary>
        private bool isSearching;

        /// <summary>
        /// Pool of left-panel rows indexed by position; rows are only ever added, and each row's
        /// GameObject name holds the role id it currently shows.
        /// </summary>
        private System.Collections.Generic.List<UnityEngine.GameObject> friendGoList;

        private bool IsFirst;

        /// <summary>
        /// Server timestamp before which another search is refused; 0 means no search has been sent
        /// yet.
        /// </summary>
        private int timeTemp;

        /// <summary>
        /// Timestamp taken when the refresh counter is at 1, marking the start of the window
        /// OnChangeClick measures; unlike times, it belongs to this instance.
        /// </summary>
        private float _btnClickLastTime;

        public AddFriendView() : base()
        {
        }

        protected override void Init()
        {
            this.friendGoList = new System.Collections.Generic.List<UnityEngine.GameObject>();
            // The right row template sits inside the grid it fills and is hidden; giving it a
            // HeadSpriteIcon here means every clone made from it carries that component too.
            this.righttemplate = this.FindChild("right/panel/grid/0");
            this.head = NGUITools.AddMissingComponent<HeadSpriteIcon>(this.FindChild("right/panel/grid/0/btn_head/touxiangdi"));
            this.righttemplate.SetActive(false);
            this.rightgrid = this.FindInChild<UIGrid>("right/panel/grid");
            this.rightscrollView = this.FindInChild<UIScrollView>("right/panel");
            // The left template is hidden as well; left rows are tracked in friendGoList, so this
            // template is never reused as a row.
            this.lefttemplate = this.FindChild("left/ScrollView/Grid/1");
            this.lefttemplate.SetActive(false);
            this.leftgrid = this.FindInChild<UIGrid>("left/ScrollView/Grid");
            this.leftscrollView = this.FindInChild<UIScrollView>("left/ScrollView");
            this.btnSearch = FindInChild<Button>("left/btn_search");
            this.btnSearch.onClick = this.onBtnSearchClick;
            this.btnBack = FindInChild<Button>("left/btn_back");
            this.btnBack.onClick = this.onBtnBackClick;
            this.btnChange = FindInChild<Button>("left/btn_change");
            this.btnChange.onClick = this.OnAddAllClick;
            this.btnyess = FindInChild<Button>("right/btn_allyes");
            this.btnyess.onClick = this.OnAllYesClick;
            this.btnnos = FindInChild<Button>("right/btn_allno");
            this.btnnos.onClick = this.OnAllNoClick;
            this.iptSearch = FindInChild<UIInput>("left/txt_found");
            // The search box accepts at most 7 characters, and every change runs LimitSpecialChar,
            // which leaves search mode once the box is cleared.
            this.iptSearch.characterLimit = 7;
            this.iptSearch.defaultText = LanguageManager.GetWord("PrivateChatView_100");
            this.iptSearch.onChange.Add(new EventDelegate(new EventDelegate.Callback(this.LimitSpecialChar)));
        }

        public override void Show()
        {
            base.Show();
            // Leaving search mode first also clears the input, so LeftUpdateList below shows the
            // nearby list rather than old search results.
            this.setIsSearching(false);
            // Hides every right-grid child before RightUpdateList turns on one child per pending
            // request.
            this.RightHideAllItems();
            this.LeftUpdateList();
            this.RightUpdateList();
            this.rightgrid.Reposition();
            this.rightscrollView.ResetPosition();
            this.IsFirst = false;
        }

        private void RightHideAllItems()
        {
            for (int i = 0; i < this.rightgrid.transform.childCount; i++)
            {
                this.rightgrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
            // Paired with the removal in OnRemove; delegates are matched by target and method, so
            // the new delegate there detaches this one.
            global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
        }

        private void DataUpdate(object send, int code)
        {
            // Code 3 means the left (nearby or search) data changed and code 4 the incoming
            // requests; other codes are ignored.
            switch (code)
            {
                case 3:
                    this.LeftUpdateList();
                    break;
                case 4:
                    this.RightUpdateList();
                    this.rightgrid.Reposition();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the right panel from askList: row i reuses grid child i, or clones the template
        /// when the grid has too few children. It fills in name, fight power, level text, head
        /// icon, frame and buttons, then hides every child past the list's end. The template is
        /// itself a grid child, so it can be picked up as a row.
        /// </summary>
        private void RightUpdateList()
        {
            System.Collections.Generic.List<PRelationApply> askList = global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.askList;
            int i = 0;
            for (i = 0; i < askList.Count; i++)
            {
                PRelationApply applyVO = askList[i];
                UnityEngine.GameObject cloneobj = null;
                if (this.rightgrid.transform.childCount <= i)
                {
                    cloneobj = NGUITools.AddChild(this.rightgrid.transform.gameObject, this.righttemplate);
                }
                else
                {
                    cloneobj = this.rightgrid.transform.GetChild(i).gameObject;
                }

                if (i % 2 == 1 || i == 1)
                {
                    cloneobj.GetComponent<UISprite>().spriteName = "liebiaodi2";
                }
                else
                {
                    cloneobj.GetComponent<UISprite>().spriteName = "liebiaodi1";
                }

                cloneobj.SetActive(true);
                NGUITools.FindInChild<UILabel>(cloneobj, "name").text = applyVO.name;
                NGUITools.FindInChild<UILabel>(cloneobj, "guilde").text = applyVO.fightpoint.ToString();
                NGUITools.FindInChild<UILabel>(cloneobj, "value").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)applyVO.lvl) + LanguageManager.GetWord("AddFriendView_200");
                // Alternates row backgrounds: even indices (0, 2, …) get liebiaodi1 and odd ones
                // liebiaodi2.
                cloneobj.GetComponent<UISprite>().spriteName = ((i % 2) == 0) ? "liebiaodi1" : "liebiaodi2";
                PRelationApply apply = Singleton<FriendMode>.Instance.findApplyList(askList[i].roleId);
                var relationVo = new TalkVo(apply);
                var headIcon = NGUITools.FindInChild<UISprite>(cloneobj, "btn_head/touxiangdi");
                var photoFrame = NGUITools.FindInChild<UISprite>(cloneobj, "btn_head/background");
                NGUITools.AddMissingComponent<HeadSpriteIcon>(headIcon.gameObject).SetInfo(relationVo.roleId, relationVo.job, relationVo.customIcon);
                // A frame id with no SysWardrobeVo entry falls back to resource id 0.
                var sysWardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)relationVo.photoFrame);
                photoFrame.SetPhotoFrameIcon(sysWardrobeVo != null ? sysWardrobeVo.resource_id : 0);
                // Copied into a local declared inside the loop so each row's button closures keep
                // their own role id; capturing i would give every closure the same shared
                // variable, holding the loop's final value.
                ulong roleId = askList[i].roleId;
                var yes = NGUITools.FindInChild<Button>(cloneobj, "btn_yes");
                yes.onClick = (ui) => { this.onBtnFriendAccept(roleId); };
                var no = NGUITools.FindInChild<Button>(cloneobj, "btn_no");
                no.onClick = (ui) => { this.onBtnFriendRefuse(roleId); };
                var head = NGUITools.FindInChild<Button>(cloneobj, "btn_head");
                // Tapping the head opens the profile view for this row's role id.
                head.onClick = (o) => { global::com.game.module.test.Singleton<OtherInfoView>.Instance.OpenView(roleId); };
            }
            // Example: with 2 requests and 5 grid children, children 2 to 4 are hidden.
            for (int rest = i; rest < this.rightgrid.transform.childCount; rest++)
            {
                this.rightgrid.transform.GetChild(rest).gameObject.SetActive(false);
            }
        }

        private void onBtnFriendAccept(ulong roleId)
        {
            global::com.game.module.test.Singleton<FriendControl>.Instance.ReplyFriendAskInfo(roleId, true);
        }

        private void onBtnFriendRefuse(ulong roleId)
        {
            global::com.game.module.test.Singleton<FriendControl>.Instance.ReplyFriendAskInfo(roleId, false);
        }

        /// <summary>
        /// Hides every pooled row, then shows one row per entry of either the search results or the
        /// nearby list minus anyone already in friendsList. When the nearby list is null or holds
        /// only friends, it returns before repositioning, leaving the left panel empty.
        /// </summary>
        public void LeftUpdateList()
        {
            int j;
            for (int i = 0; i < this.friendGoList.Count; i++)
            {
                this.friendGoList[i].SetActive(false);
            }
            if (!this.isSearching)
            {
                if (global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.nearByList == null)
                {
                    return;
                }
                // Keeps only nearby players whose roleId has no match in friendsList; e.g. nearby
                // ids 5, 6 and 7 with friend 6 give rows for 5 and 7.
                List<PCustomDataType.PRelationNear> nearList = global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.nearByList.FindAll(delegate(PCustomDataType.PRelationNear o) {
                    return global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList.Find(delegate(PCustomDataType.PRelationInfo r) {
                        return r.roleId == o.roleId;
                    }) == null;
                });
                if ((nearList == null) || (nearList.Count <= 0))
                {
                    return;
                }
                int count = nearList.Count;
                for (j = 0; j < count; j++)
                {
                    this.VisibleFriendItem(new TalkVo(nearList[j]), j, true);
                }
            }
            else
            {
                List<PCustomDataType.PRelationNear> list2 = global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.searchResultList;
                for (j = 0; j < list2.Count; j++)
                {
                    this.VisibleFriendItem(new TalkVo(list2[j]), j, true);
                }
            }
            // Lays out the rows now visible and returns the scroll view to its start.
            this.leftgrid.Reposition();
            this.leftscrollView.ResetPosition();
        }

        /// <summary>
        /// Fills left row number index with data, growing the pool with a template clone when index
        /// is past its end. The row's name is set to the role id in both branches, because
        /// onFriendItemClick and OnAddAllClick parse the id back from that name.
        /// </summary>
        private void VisibleFriendItem(TalkVo data, int index, bool active)
        {
            UnityEngine.GameObject friendGO;
            if (index >= this.friendGoList.Count)
            {
                friendGO = NGUITools.AddChild(this.leftgrid.gameObject, this.lefttemplate);
                friendGO.name = data.roleId.ToString();
                this.friendGoList.Add(friendGO);
                // A new row starts at y = -cellHeight * index, e.g. cellHeight 90 and index 2 give
                // -180, until the grid's Reposition lays the rows out.
                friendGO.transform.localPosition = new UnityEngine.Vector3(friendGO.transform.localPosition.x, this.leftgrid.cellHeight * -index, friendGO.transform.localPosition.z);
            }
            else
            {
                friendGO = this.friendGoList[index];
                friendGO.name = data.roleId.ToString();
            }
            friendGO.gameObject.SetActive(active);
            // Marker shown only while PrivateChatMode reports unread messages from this role.
            NGUITools.FindChild(friendGO, "hhhd").SetActive(global::com.game.module.test.Singleton<PrivateChatMode>.Instance.checkMsgUnRead(data.roleId));
            Button btn_flower = NGUITools.FindInChild<Button>(friendGO, "btn_add");
            // Assigned rather than added, so a reused row keeps a single click handler.
            btn_flower.onClick = new UIWidgetContainer.VoidDelegate(this.onFriendItemClick);
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(friendGO, "name");
            UILabel descLabel = NGUITools.FindInChild<UILabel>(friendGO, "desc");
            UILabel lvLabel = NGUITools.FindInChild<UILabel>(friendGO, "lvl");
            UISprite iconSprite = NGUITools.FindInChild<UISprite>(friendGO, "head/icon");
            iconSprite.atlas = global::com.game.module.test.Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            UISprite background = NGUITools.FindInChild<UISprite>(friendGO, "head/background");
            var sysWardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)data.photoFrame);
            background.SetPhotoFrameIcon(sysWardrobeVo != null ? sysWardrobeVo.resource_id : 0);
            lvLabel.text = VoUtils.GetLevelString(data.lvl, false)[0];
            bool isOnline = data.isOnline;
            UIUtils.SetVipSprite(NGUITools.FindInChild<UISprite>(friendGO, "vip"), data.vip);
            // Online players get the brown name colour and a normal icon, offline ones a grey name
            // and a grayed icon.
            nameLabel.text = string.Format(isOnline ? "[5b3818]{0}[-]" : "[7c7c7c]{0}[-]", data.name);
            iconSprite.IsGray = !isOnline;
            iconSprite.spriteName = global::com.game.module.test.Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
            // dataType picks the description: 1 and 3 show a fight-power text in the normal list
            // and fixed texts while searching, 2 always shows one fixed text, and any other value
            // leaves it blank.
            switch (data.dataType)
            {
                case 1:
                    if (this.isSearching)
                    {
                        descLabel.text = LanguageManager.GetWord("PrivateChatView_600");
                    }
                    else
                    {
                        string str2 = string.Format(LanguageManager.GetWord("PrivateChatView_700"), VoUtils.GetStringValue(data.fightpoint));
                        descLabel.text = isOnline ? string.Format("[ffffff]{0}[-]", str2) : string.Format("[7c7c7c]{0}[-]", str2);
                    }
                    break;

                case 2:
                    descLabel.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));
                    break;

                case 3:
                    if (this.isSearching)
                    {
                        descLabel.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_900"));
                    }
                    else
                    {
                        string str = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), VoUtils.GetStringValue(data.fightpoint));
                        descLabel.text = isOnline ? string.Format("[ffffff]{0}[-]", str) : string.Format("[7c7c7c]{0}[-]", str);
                    }
                    break;

                default:
                    descLabel.text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Swaps which of the back and search buttons is shown; leaving search mode also empties
        /// the input but does not redraw the list, so callers run LeftUpdateList themselves.
        /// </summary>
        public void setIsSearching(bool value)
        {
            this.isSearching = value;
            this.btnBack.SetActive(this.isSearching);
            this.btnSearch.SetActive(!this.isSearching);
            if (!this.isSearching)
            {
                this.iptSearch.value = string.Empty;
            }
        }

        /// <summary>
        /// Empty input does nothing. Any other input switches to search mode, even when it is too
        /// short to be sent; input under 2 characters only shows a message.
        /// </summary>
        private void onBtnSearchClick(UnityEngine.GameObject go)
        {
            string str = this.iptSearch.value;
            if (StringUtils.isEmpty(str))
            {
                return;
            }
            this.setIsSearching(true);
            if (str.Length < 2)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
            else if ((this.timeTemp > 0) && ((this.timeTemp - global::com.game.module.SystemData.ServerTime.Instance.Timestamp) > 0))
            {
                // Refuses while the cooldown runs and shows how much remains; e.g. a search sent
                // at 100 sets timeTemp to 103, so a press at 101 reports 2 and one at 103 goes
                // through.
                global::com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("FriendRecommendListView_500"), this.timeTemp - global::com.game.module.SystemData.ServerTime.Instance.Timestamp), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
            else
            {
                global::com.game.module.test.Singleton<Com.Game.Module.Friend.FriendControl>.Instance.SendRequestForSearchRole(str);
                // Starts a cooldown of 3 timestamp units after each search that is sent.
                this.timeTemp = global::com.game.module.SystemData.ServerTime.Instance.Timestamp + 3;
            }
        }

        private void onBtnBackClick(UnityEngine.GameObject go)
        {
            this.setIsSearching(false);
            this.LeftUpdateList();
        }

        /// <summary>
        /// Only reacts when the input label's text is empty, by leaving search mode and
        /// redisplaying the nearby list; the typed text itself is not changed.
        /// </summary>
        private void LimitSpecialChar()
        {
            if (this.iptSearch.label.text == string.Empty)
            {
                this.onBtnBackClick(null);
            }
        }

        /// <summary>
        /// go is the row's btn_add button, so its parent's name is the role id set by
        /// VisibleFriendItem. Sends a friend request, hides that row and closes the gap; once no
        /// pooled row is visible, it asks for a fresh nearby list through OnChangeClick.
        /// </summary>
        private void onFriendItemClick(UnityEngine.GameObject go)
        {
            ulong roleId = ulong.Parse(go.transform.parent.name);
            global::com.game.module.test.Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);
            // Finds the row in the grid by name; the hidden row stays in friendGoList for reuse.
            NGUITools.FindChild(this.leftgrid.gameObject, go.transform.parent.name).SetActive(false);
            this.leftgrid.Reposition();
            // 判断是否全 active == false
            foreach (var item in friendGoList)
            {
                if (item.activeSelf) return;
            }
            OnChangeClick();
        }

        private void OnAllYesClick(UnityEngine.GameObject obj)
        {
            // Reads askList from FriendMode on every pass and replies accept to each entry in
            // order; the right panel is redrawn only when FriendMode raises code 4.
            for (int i = 0; i < global::com.game.module.test.Singleton<FriendMode>.Instance.askList.Count; i++)
            {
                this.onBtnFriendAccept(global::com.game.module.test.Singleton<FriendMode>.Instance.askList[i].roleId);
            }
        }

        private void OnAllNoClick(UnityEngine.GameObject obj)
        {
            // Same walk as OnAllYesClick, replying refuse to each pending request.
            for (int i = 0; i < global::com.game.module.test.Singleton<FriendMode>.Instance.askList.Count; i++)
            {
                this.onBtnFriendRefuse(global::com.game.module.test.Singleton<FriendMode>.Instance.askList[i].roleId);
            }
        }

        /// <summary>
        /// Wired to btnChange: sends a friend request to every visible left row and hides it, then
        /// requests a new nearby list, subject to OnChangeClick's limit.
        /// </summary>
        private void OnAddAllClick(UnityEngine.GameObject obj)
        {
            ulong roleId = 0;
            foreach (var friend in friendGoList)
            {
                if (friend.activeSelf)
                {
                    roleId = ulong.Parse(friend.name);
                    global::com.game.module.test.Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);
                    friend.SetActive(false);
                }
            }
            this.leftgrid.Reposition();
            OnChangeClick();
        }

        /// <summary>
        /// Limits nearby-list refreshes. Trace: calls at t=0, 10 and 20 each send a request and
        /// raise times to 2, 3 and 4, with t=0 recorded as the start. A call at t=50 sees times 4
        /// within 300 units and only shows a message. A call at t=301 sets times back to 1 and
        /// sends a request, and the next call records a new start time.
        /// </summary>
        private void OnChangeClick()
        {
            if (times == 1)
            {
                _btnClickLastTime = ServerTime.Instance.Timestamp;
            }
            if (times > 3 && ServerTime.Instance.Timestamp - _btnClickLastTime <= 300)
            {
                MessageManager.Show(LanguageManager.GetWord("AddFriendView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            else if (times > 3 && ServerTime.Instance.Timestamp - _btnClickLastTime > 300)
            {
                times = 1;
            }
            else
            {
                times++;
            }
            global::com.game.module.test.Singleton<FriendControl>.Instance.SendRequestForNearByInfo();
        }
    }
}
