/*
 * Shows a popup for inviting players into a team-copy party, with a friends tab and a guild tab
 * that each fill a pooled, scrollable list of rows. OpenView(title) stores the title, then
 * HandleAfterOpenView selects the friends tab, hides the guild tab for players without a guild and
 * asks TeamCopyMode for invitable players. Toggle changes go through TabViewOnClick and
 * setClickNavState to swap panels and rebuild a list. dataUpdated events from TeamCopyMode and
 * GuildMode rebuild the list when new data arrives. Each list is filtered by the team map's level,
 * and each row's invite button reads the player id back from the row's name.
 */
namespace Com.Game.Module.TeamCopy {
    using System;
    using System.Collections.Generic;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;
    using Com.Game.Module.Guild;
    using Proto;
    using PCustomDataType;
    using com.game.module.RoleReborn;
    using Com.Game.Module.Manager;
    using com.game.data;
    using com.game.manager;
    using XLua;

    public class TeamCopySelectView : BaseView<TeamCopySelectView> {
        
        

        public enum NAVIGATION_TYPE {
            NAV_INVITE_FRIEND = 1,
            NAV_INVITE_GUILD = 2
        }


        /// <summary>
        /// Tab currently selected; starts on the friends tab and is changed only when a toggle
        /// turns on.
        /// </summary>
        public TeamCopySelectView.NAVIGATION_TYPE currentClickNavID;

        
        public UIToggle chkFriend;
        
        private UIToggle chkGuild;
        
        private Button btnClose;

        private List<GameObject> friendObjs;
        
        private GameObject friendObj;
        
        private List<GameObject> guildObjs;
        
        private GameObject guildObj;

        private UIGrid friendGrid;
        
        private UIGrid guildGrid;

        private UIScrollView guildScrollView;
        
        private GameObject friendPanel;
        
        private GameObject guildPanel;

        private GameObject addMore;

        private UILabel lab_title;
        /// <summary>
        /// Title text held between OpenView(title) and Init, which copies it into lab_title.
        /// </summary>
        private string titlest;

        /// <summary>
        /// Set on each open and cleared after the first guild list build, so the guild scroll view
        /// jumps back to the top once per opening rather than on every refresh.
        /// </summary>
        private bool resetScrollView;

        

        
        public TeamCopySelectView() {//构造
            this.currentClickNavID = TeamCopySelectView.NAVIGATION_TYPE.NAV_INVITE_FRIEND;
        }
        
        
        public override string url {
            get {
                return "UI/TeamCopy/TeamCopySelectView.assetbundle";
            }
        }
        
        public override ViewLayer layerType {
            get {
                return ViewLayer.TopLayer;
            }
        }
        
        public override ViewType viewType {
            get {
                return ViewType.CityView;
            }
        }
        
        public override bool isDestroy {
            get {
                return true;
            }
        }
        
        

        protected override void Init() {

            this.btnClose = this.FindInChild<Button>("left/btn_close");
            this.btnClose.onClick = CloseOnClick;

            this.chkFriend = this.FindInChild<UIToggle>("left/function/0btn_friend");
            this.chkGuild = this.FindInChild<UIToggle>("left/function/1btn_guild");
            this.chkFriend.value = true;
            this.chkGuild.value = false;
            EventDelegate.Add(this.chkFriend.onChange, TabViewOnClick);
            EventDelegate.Add(this.chkGuild.onChange, TabViewOnClick);
            // The row already placed in the grid is kept as the first pooled entry and as the
            // template for clones, so the pool never holds fewer than one row.
            this.friendObjs = new List<GameObject>();
            this.friendPanel = FindChild("left/friend");
            this.friendGrid = this.FindInChild<UIGrid>("left/friend/scrollView/grid");
            this.friendObj = FindChild("left/friend/scrollView/grid/item");
            //标题
            lab_title = this.FindInChild<UILabel>("left/title/label");
            lab_title.text = titlest;

            friendObjs.Add(this.friendObj);
            UIScrollView ff = this.FindInChild<UIScrollView>("left/friend/scrollView");
            // The friend scroll view snaps back after every grid reposition, unlike the guild
            // view, which resets only once per opening.
            this.friendGrid.onReposition += ff.ResetPosition;

            this.guildObjs = new List<GameObject>();
            this.guildPanel = FindChild("left/guild");
            this.guildGrid = this.FindInChild<UIGrid>("left/guild/scrollView/grid");
            this.guildObj = FindChild("left/guild/scrollView/grid/item");
            this.guildObjs.Add(this.guildObj);
            this.guildScrollView = this.FindInChild<UIScrollView>("left/guild/scrollView");

            // The extra grid child "z" loads more guild members; it stays hidden until
            // UpdateGuildList finds more pages.
            this.addMore = FindChild("left/guild/scrollView/grid/z");
            this.addMore.SetActive(false);
            this.addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
        }

        /// <summary>
        /// Requests guild members and shows the waiting view; the list is rebuilt later in
        /// UpdateGuildMemberHandle. It is also called with null from UpdateGuildList, which is
        /// harmless because go is unused.
        /// </summary>
        private void AddMoreOnClick(GameObject go) {
            Singleton<GuildMode>.Instance.GetMemberList(2);
            Singleton<Waiting.WaitingView>.Instance.OpenView();
        }
        
        private void CloseOnClick(GameObject go) {
            this.CloseView();
        }
        
        /// <summary>
        /// NGUI fires onChange on both the toggle turning off and the one turning on, with
        /// UIToggle.current set to the sender. Only the one turning on is handled, so a single tab
        /// switch rebuilds one list, not two.
        /// </summary>
        private void TabViewOnClick() {
            bool isSet = false;
            if(UIToggle.current.Equals(this.chkFriend)) {
                if(UIToggle.current.value) {
                    this.currentClickNavID = TeamCopySelectView.NAVIGATION_TYPE.NAV_INVITE_FRIEND;
                    isSet = true;
                }

            }
            
            else if(UIToggle.current.Equals(this.chkGuild)) {
                if(UIToggle.current.value) {
                    this.currentClickNavID = TeamCopySelectView.NAVIGATION_TYPE.NAV_INVITE_GUILD;
                    isSet = true;
                }
            }
            if(isSet) {
                this.setClickNavState(this.currentClickNavID);
            }

        }
        
        /// <summary>
        /// Sets the toggle value again so a call from outside a click still selects the matching
        /// tab, then shows one panel, hides the other and rebuilds that panel's rows.
        /// </summary>
        private void setClickNavState(TeamCopySelectView.NAVIGATION_TYPE type) {
            switch(type) {
                case TeamCopySelectView.NAVIGATION_TYPE.NAV_INVITE_FRIEND:
                    chkFriend.value = true;
                    guildPanel.SetActive(false);
                    friendPanel.SetActive(true);
                    UpdateFriendList();
                    break;
                case TeamCopySelectView.NAVIGATION_TYPE.NAV_INVITE_GUILD:
                    chkGuild.value = true;
                    guildPanel.SetActive(true);
                    friendPanel.SetActive(false);
                    UpdateGuildList();
                    break;
            }
            
        }

        private void UpdateFriendList()
        {
            List<PRelationInfo> list = Singleton<TeamCopyMode>.Instance.GetCanInviteFriends();
            // If the mode returns null, list stays null and every pooled row is hidden.
            if(list != null) {
                list = getFriendListOfMyLvl(list);
            }

            int old = friendObjs.Count;
            int max = list != null ? list.Count : 0;

            // The pool only grows: with one pooled row and four friends, three clones are made; a
            // later call with two friends makes none and hides rows 2 and 3.
            for (int i = 0; i < max - old; i++)
            {
                GameObject go = GameObject.Instantiate(friendObj) as GameObject;
                // Clones keep the template's name until they are shown, when the name is replaced
                // by the player id.
                go.gameObject.name = friendObj.gameObject.name;
                go.transform.parent = friendObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                friendObjs.Add(go);
            }
            for (int j = 0; j < friendObjs.Count; j++)
            {
                if (j < max)
                {
                    // The row name carries the role id, which the invite handler below parses
                    // back, so this must stay a plain number.
                    friendObjs[j].name = list[j].roleId.ToString();
                    friendObjs[j].SetActive(true);

                    NGUITools.FindChild(friendObjs[j], "tip").SetActive(false);
                    Singleton<RoleRebornControl>.Instance.setLvView(list[j].lvl, friendObjs[j], "[FFFFFF]");
                    NGUITools.FindInChild<UILabel>(friendObjs[j], "VIP/Label").text = list[j].vip.ToString();
                    NGUITools.FindInChild<UILabel>(friendObjs[j], "name").text = list[j].name;
                    UISprite icon = NGUITools.FindInChild<UISprite>(friendObjs[j], "yuankuangguaiwu/icon");
                    icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    icon.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(list[j].job);
                    var btn_invite = NGUITools.FindInChild<Button>(friendObjs[j], "btn_invite");
                    // The handler is reassigned on every rebuild and reads the id from the
                    // button's parent, so the button must remain a direct child of the row.
                    btn_invite.onClick = (GameObject obj) =>
                    {
                        ulong roldId = ulong.Parse(obj.transform.parent.gameObject.name);
                        // TeamInvite is sent only when TeamCopyMode accepts the id.
                        if (Singleton<TeamCopyMode>.Instance.CheckCanInvite(roldId))
                        {
                            Singleton<TeamCopyMode>.Instance.TeamInvite(2, roldId);
                        }
                    };
                }
                else
                {
                    friendObjs[j].SetActive(false);
                }
            }
            this.friendGrid.Reposition();
        }

        private void UpdateGuildList() {

            var data = Singleton<GuildMode>.Instance.GetGuildMembers(2);
            // No cached member data yet: request it and stop. The GuildMode update handler calls
            // this method again once the data arrives.
            if(data == null) {
                AddMoreOnClick(null);
                return;
            }
            var members = data.list;
            if(members != null) {
                members = getGuildListOfMyLvl(members);
            }

            int old = guildObjs.Count;
            int max = members != null ? members.Count : 0;
            for(int i = 0; i < max - old; i++) {
                GameObject go = GameObject.Instantiate(guildObj) as GameObject;
                go.gameObject.name = guildObj.gameObject.name;
                go.transform.parent = guildObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                guildObjs.Add(go);
            }
            for(int j = 0; j < guildObjs.Count; j++) {
                if(j < max) {
                    // Same id-in-name scheme as the friend list, here using the guild member's id.
                    guildObjs[j].name = members[j].id.ToString();
                    guildObjs[j].SetActive(true);
                    
                    NGUITools.FindChild(guildObjs[j], "tip").SetActive(false);
                    Singleton<RoleRebornControl>.Instance.setLvView(members[j].lvl, guildObjs[j], "[FFFFFF]");
                    NGUITools.FindInChild<UILabel>(guildObjs[j], "VIP/Label").text = members[j].vip.ToString();
                    NGUITools.FindInChild<UILabel>(guildObjs[j], "name").text = members[j].name;
                    UISprite icon = NGUITools.FindInChild<UISprite>(guildObjs[j], "yuankuangguaiwu/icon");
                    icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    icon.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(members[j].job);
                    var btn_invite = NGUITools.FindInChild<Button>(guildObjs[j], "btn_invite");
                    btn_invite.onClick = (GameObject obj) => {
                        ulong roldId = ulong.Parse(obj.transform.parent.gameObject.name);
                        if(Singleton<TeamCopyMode>.Instance.CheckCanInvite(roldId)) {
                            Singleton<TeamCopyMode>.Instance.TeamInvite(2, roldId);
                        }
                    };
                }
                else {
                    guildObjs[j].SetActive(false);
                }
            }
            // Shows the load-more row only when the current page is below the total page count,
            // such as page 1 of 3.
            this.addMore.SetActive(data.page < data.sum);
            this.guildGrid.Reposition();
            // Runs only on the first guild build after opening; later rebuilds, such as after
            // loading more members, keep the scroll position.
            if(resetScrollView) {
                this.guildScrollView.ResetPosition();
                resetScrollView = false;
            }
        }

        /// <summary>
        /// Both subscriptions are removed in CancelUpdateHandler, so the two methods must stay
        /// paired.
        /// </summary>
        public override void RegisterUpdateHandler() {
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildMemberHandle;
        }

        public override void CancelUpdateHandler() {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildMemberHandle;
        }

        /// <summary>
        /// Only update code 8 is handled; it rebuilds whichever tab is currently selected.
        /// </summary>
        private void UpdateTeamCopyView(object sender, int code) {
            if(code != 8) {
                return;
            }
            else {
                if(this.chkFriend.value) {
                    this.UpdateFriendList();
                }
                else if(this.chkGuild.value) {
                    this.UpdateGuildList();
                }
            }
        }

        /// <summary>
        /// Rebuilds the guild list only for the GuildMode code that matches the member request made
        /// with argument 2.
        /// </summary>
        private void UpdateGuildMemberHandle(object sender, int code) {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2)
            {
                this.UpdateGuildList();
            }
        }

        /// <summary>
        /// Each opening starts on the friends tab; the guild tab is hidden when guildId is 0.
        /// </summary>
        protected override void HandleAfterOpenView() {
            resetScrollView = true;
            chkFriend.startsActive = true;
            chkFriend.value = true;
            if(MeVo.instance.guildId == 0) {
                chkGuild.SetActive(false);
            }
            else {
                chkGuild.SetActive(true);
            }
            // Hides the match view's model while this popup is open; HandleBeforeCloseView shows
            // it again.
            Singleton<TeamCopyMatchView>.Instance.ShowModel(false);
            Singleton<TeamCopyMode>.Instance.RequestCanInvite(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
        }

        protected override void HandleBeforeCloseView() {
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true);
        }

        /// <summary>
        /// 获取可组队的玩家队列
        /// </summary>
        /// <returns>The friend list of my lvl.</returns>
        private List<PRelationInfo> getFriendListOfMyLvl(List<PRelationInfo> friendList)
        {
            // Keeps only players whose level is at least the team map's level. For example, with a
            // map level of 30, a level 28 friend is dropped and a level 30 friend is kept. Returns
            // a new list and leaves the input as it is.
            List<PRelationInfo> listFriend = new List<PRelationInfo>();
            SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
            byte lv = (byte)mapvo.lvl;
            // A level of 0 falls back to the map whose id is one lower and uses that map's level.
            if (lv == 0)
            {
                //如果为副本 则取前一副本的等级
                mapvo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId - 1);
                lv = (byte)mapvo.lvl;
            }
            //只取集群等级满足的玩家
            foreach (PRelationInfo friend in friendList)
            {
                if (friend.lvl >= lv)
                {
                    listFriend.Add(friend);
                }
            }
            return listFriend;
        }

        /// <summary>
        /// 获取可组队的工会队列
        /// </summary>
        /// <returns>The guild list of my lvl.</returns>
        private List<PGuildMember> getGuildListOfMyLvl(List<PGuildMember> guildList)
        {
            // Same level filter as getFriendListOfMyLvl, applied to guild members.
            List<PGuildMember> listFriend = new List<PGuildMember>();
            SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
            byte lv = (byte)mapvo.lvl;
            if (lv == 0)
            {
                //如果为副本 则取前一副本的等级
                mapvo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId - 1);
                lv = (byte)mapvo.lvl;
            }
            //只取集群等级满足的玩家
            foreach (PGuildMember friend in guildList)
            {
                if (friend.lvl >= lv)
                {
                    listFriend.Add(friend);
                }
            }
            return listFriend;
        }
       
        //标题
        public void OpenView(string title)
        {
            // The title must be stored before base.OpenView, because Init copies titlest into the
            // title label.
            titlest = title;
            base.OpenView();
        }
    }
}
