/*
 * Runs the team dungeon lobby screen. It has three teammate slots that show rotatable 3D role
 * models, and a popup menu for the selected teammate. The leader can switch the target dungeon,
 * start matching and kick members, while other members can only quit. TeamCopyMode's dataUpdated
 * event drives the refreshes: depending on the code it rebuilds the slots, the map name or the
 * change-dungeon button, shows or hides the matching overlay, or closes the view. Each slot
 * GameObject is renamed to its member's id so that click handlers can find the member by parsing
 * the name. Role models are hidden while the matching overlay is up or while the chat, other-info
 * or flower view sits in front.
 */
namespace Com.Game.Module.TeamCopy
{
    using Assets.Scripts.com.game.module.Flower;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using UnityEngine;

    public class TeamCopyMatchView : BaseView<TeamCopyMatchView>
    {
        public TeamCopyMatchView.NAVIGATION_TYPE currentClickNavID = TeamCopyMatchView.NAVIGATION_TYPE.NAV_INVITE_FRIEND;
        private Button btnChangeCopy;
        private Button btnInviteWorld;
        private Button btnFight;
        private Button btnQuit;
        private Button btnAddFriend;
        private Button btnClose;
        private Com.Game.Module.Role.RoleDisplay[] RoleModels;
        private List<SpinWithMouse> spins;
        private Button btn_liaotian;
        private UILabel labMapName;
        private List<GameObject> teams;
        public GameObject matching;
        private UILabel matchTime;
        /// <summary>
        /// Id of the teammate whose popup menu was last opened by SelectTeammate. It stays 0 until
        /// then, and the menu actions check for a value above 0 before using it.
        /// </summary>
        private ulong selectRole;
        private GameObject menu;
        private GameObject changeCopy;
        private UISprite hhhd_chat;
        private Button btnCancel;
        /// <summary>
        /// Time.time after which Update next redraws the matching label, stepped forward by 0.5 s
        /// each time.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Time.time after which Update next syncs the chat red dot, stepped forward by 1 s each
        /// time.
        /// </summary>
        private float nextShowTipsTime;
        /// <summary>
        /// Dungeons the leader can switch to, rebuilt by SetBtnChangeCopy and read by
        /// initChangeCopyView to build the change panel's rows.
        /// </summary>
        private List<PTeamDungeon> dungeonList = new List<PTeamDungeon>();
        /// <summary>
        /// Once this is true, the change panel's rows are not built again, so later rebuilds of
        /// dungeonList do not change the rows already shown.
        /// </summary>
        private bool hasInitChangeCopyView;

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyMatchView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
        /// Looks up every widget by hierarchy path and wires its handler. Slots team1 to team3
        /// become indices 0 to 2, and that index is shared by teams, spins, RoleModels and
        /// TeamInfo.list.
        /// </summary>
        protected override void Init()
        {
            this.btnClose = base.FindInChild<Button>("head/btn_close");
            this.btnChangeCopy = base.FindInChild<Button>("btn_change_copy");
            this.btnInviteWorld = base.FindInChild<Button>("btn_inviteworld");
            this.btnFight = base.FindInChild<Button>("btn_fight");
            this.btnQuit = base.FindInChild<Button>("btn_quit");
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
            this.btnChangeCopy.onClick = new UIWidgetContainer.VoidDelegate(this.ChangeCopyClick);
            this.btnInviteWorld.onClick = new UIWidgetContainer.VoidDelegate(this.InviteWorldOnClick);
            this.btnFight.onClick = new UIWidgetContainer.VoidDelegate(this.FightOnClick);
            this.btnQuit.onClick = new UIWidgetContainer.VoidDelegate(this.QuitOnClick);
            //聊天
            this.btn_liaotian = base.FindInChild<Button>("btn_liaotian");
            this.btn_liaotian.onClick += new UIWidgetContainer.VoidDelegate(this.ChatOnClick);
            this.hhhd_chat = NGUITools.FindInChild<UISprite>(this.btn_liaotian.gameObject, "hhhd");
            // The red dot starts hidden and is then driven once per second by Update.
            NGUITools.SetActive((UIRect)this.hhhd_chat, false);

            this.labMapName = base.FindInChild<UILabel>("maphead/mapname");
            this.changeCopy = this.FindChild("changecopy");
            this.changeCopy.SetActive(false);
            this.menu = this.FindChild("main/tanchuang");
            this.menu.SetActive(false);
            NGUITools.FindInChild<Button>(this.menu, "temp/btn_close").onClick = delegate (GameObject go)
            {
                this.menu.SetActive(false);
            };
            NGUITools.FindInChild<Button>(this.menu, "temp/btn_xiangxi").onClick = new UIWidgetContainer.VoidDelegate(this.DetailOnClick);
            NGUITools.FindInChild<Button>(this.menu, "temp/btn_siliao").onClick = new UIWidgetContainer.VoidDelegate(this.SiliaoOnClick);
            NGUITools.FindInChild<Button>(this.menu, "temp/btn_flower").onClick = new UIWidgetContainer.VoidDelegate(this.FlowerOnClick);
            // The button found at temp/btn_kickout is relabelled from the language table and wired
            // to KickoutOnClick, which sends a friend request for selectRole.
            this.btnAddFriend = NGUITools.FindInChild<Button>(this.menu, "temp/btn_kickout");
            this.btnAddFriend.label.text = LanguageManager.GetWord("TeamCopyMatchView_600", new string[0]);
            this.btnAddFriend.onClick = new UIWidgetContainer.VoidDelegate(this.KickoutOnClick);
            this.spins = new List<SpinWithMouse>();
            this.teams = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
            {
                GameObject item = this.FindChild("main/team" + i);
                this.teams.Add(item);
                item.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.SelectTeammate);
                NGUITools.FindInChild<Button>(item, "btn_invite").onClick = new UIWidgetContainer.VoidDelegate(this.InviteTeammate);
                this.spins.Add(item.GetComponent<SpinWithMouse>());
            }
            this.RoleModels = new Com.Game.Module.Role.RoleDisplay[3];
            this.matching = this.FindChild("matching");
            this.matchTime = base.FindInChild<UILabel>("matching/time");
            this.matching.SetActive(false);
            this.btnCancel = base.FindInChild<Button>("matching/btn_cel");
            // A leader cancels the pending match, while any other member leaves the team instead.
            // Either way the overlay is hidden locally and the models are shown again through
            // ShowMatchView.
            this.btnCancel.onClick = delegate (GameObject obj)
            {
                if (Singleton<TeamCopyMode>.Instance.IsLeader)
                {
                    Singleton<TeamCopyMode>.Instance.CancelMatch();
                }
                else
                {
                    Singleton<TeamCopyMode>.Instance.QuitTeam();
                }
                this.ShowMatchView(false);
            };
        }

        private void ChatOnClick(GameObject go)
        {
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.OpenTeamChatView();
        }

        /// <summary>
        /// The slot's name holds the member id written by UpdateTeammate. An empty slot is named
        /// "none", which fails TryParse, so clicking it does nothing. Clicking your own slot also
        /// does nothing.
        /// </summary>
        private void SelectTeammate(GameObject go)
        {
            ulong num2;
            if (!ulong.TryParse(go.name, out num2))
            {
                return;
            }
            if (num2 != MeVo.instance.Id)
            {
                this.selectRole = num2;
                // Only x is copied from the slot, so the menu lines up horizontally under the
                // clicked teammate and keeps its own y and z.
                Vector3 position = this.menu.transform.localPosition;
                Vector3 vector2 = go.transform.localPosition;
                position.x = vector2.x;
                this.menu.transform.localPosition = position;
                this.menu.SetActive(true);
                // The friend-request button is shown only when the local player leads the team.
                this.btnAddFriend.SetActive(Singleton<TeamCopyMode>.Instance.IsLeader);
            }
        }

        private void InviteTeammate(GameObject go)
        {
            Singleton<TeamCopySelectView>.Instance.OpenView(LanguageManager.GetWord("TeamCopyMatchView_900", new string[0]));
        }

        /// <summary>
        /// If the selected role is already a friend, a message is shown and the method returns
        /// early, leaving the menu open. Otherwise a friend request is sent and the menu is closed.
        /// </summary>
        private void KickoutOnClick(GameObject go)
        {
            if (Singleton<Com.Game.Module.Friend.FriendMode>.Instance.findFriend(this.selectRole) != null)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMatchView_700", new string[0]), MessageManager.ShowType.NORMAL);
                return;
            }
            if (this.selectRole > 0L)
            {
                Singleton<Com.Game.Module.Friend.FriendControl>.Instance.SendFriendAskInfo(this.selectRole);
            }
            this.menu.SetActive(false);
        }

        private void DetailOnClick(GameObject go)
        {
            this.menu.SetActive(false);
            if (this.selectRole > 0L)
            {
                Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(this.selectRole);
            }
        }

        /// <summary>
        /// A chat info request is sent only if the selected id is still in the team list, so a
        /// teammate who left after the menu opened gets no request.
        /// </summary>
        private void SiliaoOnClick(GameObject go)
        {
            this.menu.SetActive(false);
            if (this.selectRole > 0L)
            {
                int num = 0;
                while (num < Singleton<TeamCopyMode>.Instance.TeamInfo.list.Count)
                {
                    if (Singleton<TeamCopyMode>.Instance.TeamInfo.list[num].id == this.selectRole)
                    {
                        Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(this.selectRole);
                        break;
                    }
                    num++;
                }
            }
        }

        private void InviteWorldOnClick(GameObject go)
        {
            // The world invite with the arguments 1 and 0 is sent only after the mode's
            // CheckCanInvite(0) check passes.
            if (Singleton<TeamCopyMode>.Instance.CheckCanInvite(0L))
            {
                Singleton<TeamCopyMode>.Instance.TeamInvite(1, 0L);
            }
        }

        private void FightOnClick(GameObject go)
        {
            // Requests a match with the first argument 2 for the team's current mapId. The fight
            // button is then handed to the waiting view's DelayOpenView.
            Singleton<TeamCopyMode>.Instance.Match(2, Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] {this.btnFight });
        }

        private void QuitOnClick(GameObject go)
        {
            this.QuitTeam();
        }

        /// <summary>
        /// The quit and close buttons both go through this confirmation dialog. Only its OK button
        /// reaches ConfirmQuit, and Cancel leaves the team and the view as they are.
        /// </summary>
        private void QuitTeam()
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyMatchView_200"), "OK_CANCEL", new ClickCallback(this.ConfirmQuit), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// Leaves the team first and then closes the view.
        /// </summary>
        private void ConfirmQuit()
        {
            Singleton<TeamCopyMode>.Instance.QuitTeam();
            base.CloseView();
        }

        private void CloseOnClick(GameObject go)
        {
            this.QuitTeam();
        }

        private void FlowerOnClick(GameObject go)
        {
            if (this.selectRole > 0L)
            {
                Singleton<FlowerView>.Instance.OpenView(this.selectRole);
            }
            this.menu.SetActive(false);
        }

        /// <summary>
        /// Does nothing until TeamInfo exists. Slots with an index below the member count are
        /// filled; the rest are reset to an empty invite slot. Example: with 2 members, slots 0 and
        /// 1 are filled and slot 2 shows its invite button.
        /// </summary>
        private void UpdateTeamList()
        {
            if (Singleton<TeamCopyMode>.Instance.TeamInfo == null)
            {
                return;
            }
            this.updateTargetCopy();
            this.btnFight.SetActive(Singleton<TeamCopyMode>.Instance.IsLeader);
            this.btnQuit.SetActive(!Singleton<TeamCopyMode>.Instance.IsLeader);
            for (int i = 0; i < this.teams.Count; i++)
            {
                if (Singleton<TeamCopyMode>.Instance.TeamInfo.list.Count > i)
                {
                    this.UpdateTeammate(i);
                }
                else
                {
                    NGUITools.FindChild(this.teams[i], "has").SetActive(false);
                    NGUITools.FindInChild<Button>(this.teams[i], "btn_invite").SetActive(true);
                    // Writing "none" here makes SelectTeammate's TryParse fail for this slot. The
                    // disabled collider below also stops clicks from reaching it.
                    this.teams[i].name = "none";
                    if (this.RoleModels[i] != null)
                    {
                        // The model is disposed and its spin target cleared, so that an empty slot
                        // shows no model and has nothing to rotate.
                        this.RoleModels[i].Dispose();
                        this.RoleModels[i] = null;
                    }
                    this.spins[i].target = null;
                    this.teams[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        private void updateTargetCopy()
        {
            // The map name shown comes from the SysMapVo whose id matches the team's mapId.
            SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
            this.labMapName.text = dataById.name;
        }

        /// <summary>
        /// Fills slot i from TeamInfo.list[i]. The list entry with pos 1 gets the leader mark.
        /// </summary>
        private void UpdateTeammate(int i)
        {
            this.teams[i].GetComponent<BoxCollider>().enabled = true;
            NGUITools.FindChild(this.teams[i], "has").SetActive(true);
            NGUITools.FindInChild<Button>(this.teams[i], "btn_invite").SetActive(false);
            NGUITools.FindChild(this.teams[i], "has/leader").SetActive(Singleton<TeamCopyMode>.Instance.TeamInfo.list[i].pos == 1);
            Button button = NGUITools.FindInChild<Button>(this.teams[i], "has/btn_kick");
            // The kick button appears only when the local player is leader and this member is not.
            // Its handler climbs from btn_kick through has to the slot and parses the slot's name,
            // which is set to the member id below. The handler is assigned with = on each refresh,
            // so handlers do not pile up.
            if (Singleton<TeamCopyMode>.Instance.IsLeader && (Singleton<TeamCopyMode>.Instance.TeamInfo.list[i].pos != 1))
            {
                button.SetActive(true);
                button.onClick = delegate (GameObject go)
                {
                    ulong result = ulong.Parse(go.transform.parent.parent.gameObject.name);
                    if (result != MeVo.instance.Id)
                    {
                        Singleton<TeamCopyMode>.Instance.KickOther(result);
                    }
                };
            }
            else
            {
                button.SetActive(false);
            }
            NGUITools.FindInChild<UILabel>(this.teams[i], "has/name").text = Singleton<TeamCopyMode>.Instance.TeamInfo.list[i].name;
            NGUITools.FindInChild<UILabel>(this.teams[i], "has/zhanlihead/zhanli").text = null;
            this.teams[i].name = Singleton<TeamCopyMode>.Instance.TeamInfo.list[i].id.ToString();
            // The existing model is kept only when the slot already holds a display with the same
            // job. A new member with the same job therefore keeps the old model, and a job change
            // or an empty slot replaces it.
            bool flag = true;
            if (this.RoleModels[i] != null)
            {
                com.u3d.bases.display.vo.DisplayVo vo = this.RoleModels[i].GetVo();
                if (vo.job == Singleton<TeamCopyMode>.Instance.TeamInfo.list[i].job)
                {
                    flag = false;
                }
            }
            if (flag)
            {
                if (this.RoleModels[i] != null)
                {
                    this.RoleModels[i].Dispose();
                    this.RoleModels[i] = null;
                }
                this.RoleModels[i] = new Com.Game.Module.Role.RoleDisplay();
            }
        }

        /// <summary>
        /// Expects RoleModels[index] to hold a display whose GoBase and GoCloth already exist. The
        /// model is parented to the slot's modelContainer, turned 180 degrees about the up axis and
        /// scaled by 150. Its cloth collider is switched off so it does not take raycasts.
        /// </summary>
        public void LoadRoleCallBack(GameObject go, int index)
        {
            this.RoleModels[index].GoBase.transform.parent = NGUITools.FindChild(this.teams[index], "modelContainer").transform;
            NGUITools.SetActive(this.RoleModels[index].GoBase, true);
            this.RoleModels[index].GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            this.RoleModels[index].GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
            this.RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
            this.RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;
            // Keeps a newly loaded model hidden while the matching overlay is active, and lets
            // ShowModel's front-panel checks apply to it as well.
            this.ShowModel(!this.matching.activeSelf, 0);
            // Dragging on the slot now spins the model's first child at speed 3.
            this.spins[index].target = this.RoleModels[index].GoBase.transform.GetChild(0);
            this.spins[index].speed = 3f;
        }

        /// <summary>
        /// While the matching overlay is visible, the label is rebuilt every 0.5 s with 0 to 3
        /// trailing dots, taken from whole seconds mod 4. Example: at Time.time 5.7, 5 % 4 = 1
        /// gives one dot, and at 7.2 it gives three.
        /// </summary>
        public override void Update()
        {
            if ((this.matching != null) && (this.matching.activeInHierarchy && (Time.time > this.nextTime)))
            {
                this.nextTime = Time.time + 0.5f;
                string str = LanguageManager.GetWord("TeamCopyMatchView_300", new string[0]);
                int num = ((int) Time.time) % 4;
                for (int i = 0; i < num; i++)
                {
                    str = str + ".";
                }
                this.matchTime.text = str;
            }
            if (Time.time > this.nextShowTipsTime)
            {
                this.nextShowTipsTime = Time.time + 1f;
                // The chat red dot follows ChatMode.TeamTip, checked at most once per second.
                NGUITools.SetActive((UIRect)this.hhhd_chat, Singleton<Com.Game.Module.Chat.ChatMode>.Instance.TeamTip);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateTeamCopyView);
        }

        /// <summary>
        /// Must be paired with RegisterUpdateHandler. The removal matches because delegates built
        /// from the same instance method compare equal.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateTeamCopyView);
        }

        /// <summary>
        /// Code 1 refreshes the change-dungeon button, 3 hides the matching overlay, 4 rebuilds the
        /// slots, 6 closes the view and 0x12 (18) refreshes the map name. Any other code is
        /// ignored.
        /// </summary>
        private void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    this.SetBtnChangeCopy();
                    return;

                case 3:
                    this.ShowMatchView(false);
                    return;

                case 4:
                    this.UpdateTeamList();
                    return;

                case 6:
                    this.CloseView();
                    return;

                case 7:
                    // The matching overlay is shown only while the team has fewer than three
                    // members. Its cancel label depends on whether the local player leads the
                    // team.
                    if (Singleton<TeamCopyMode>.Instance.TeamInfo.list.Count < 3)
                    {
                        this.ShowMatchView(true);
                        this.btnCancel.label.text = Singleton<TeamCopyMode>.Instance.IsLeader ? LanguageManager.GetWord("TeamCopyMatchView_400", new string[0]) : LanguageManager.GetWord("TeamCopyMatchView_500", new string[0]);
                    }
                    return;

                case 0x12:
                    this.updateTargetCopy();
                    return;
            }
        }

        /// <summary>
        /// The fight and quit buttons are set here even if UpdateTeamList returned early. The line
        /// after reads TeamInfo.mapId, so TeamInfo must already be set when the view opens.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.UpdateTeamList();
            this.SetBtnChangeCopy();
            if (Singleton<TeamCopyMode>.Instance.IsLeader)
            {
                this.btnFight.SetActive(true);
                this.btnQuit.SetActive(false);
            }
            else
            {
                this.btnFight.SetActive(false);
                this.btnQuit.SetActive(true);
            }
            Singleton<TeamCopyMode>.Instance.RequestCanInvite(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
            Singleton<Com.Game.Module.Guild.GuildMode>.Instance.ClearMemberList(2);
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing this view also closes the chat view.
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.CloseView();
        }

        /// <summary>
        /// Shows or hides every loaded role model, but only while this view is open. A visible
        /// request is turned into hide when the chat, other-info or flower view is open with a
        /// world z greater than this view's. An unCheckPanel of 1, 2 or 3 skips the chat,
        /// other-info or flower check, and 0 checks all three.
        /// </summary>
        public void ShowModel(bool visible, byte unCheckPanel = 0)
        {
            if ((unCheckPanel != 1) && (Singleton<Com.Game.Module.Chat.ChatView>.Instance.IsOpened && ((this.gameObject != null) && (Singleton<Com.Game.Module.Chat.ChatView>.Instance.gameObject != null))))
            {
                Vector3 position;
                float z = Singleton<Com.Game.Module.Chat.ChatView>.Instance.gameObject.transform.position.z;
                position = this.gameObject.transform.position;
                if (z > position.z)
                {
                    visible = false;
                }
            }
            if ((unCheckPanel != 2) && (Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.IsOpened && ((this.gameObject != null) && (Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.gameObject != null))))
            {
                Vector3 vector2;
                float num3 = Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.gameObject.transform.position.z;
                vector2 = this.gameObject.transform.position;
                if (num3 > vector2.z)
                {
                    visible = false;
                }
            }
            if ((unCheckPanel != 3) && (Singleton<FlowerView>.Instance.IsOpened && ((this.gameObject != null) && (Singleton<FlowerView>.Instance.gameObject != null))))
            {
                Vector3 vector3;
                float num5 = Singleton<FlowerView>.Instance.gameObject.transform.position.z;
                vector3 = this.gameObject.transform.position;
                if (num5 > vector3.z)
                {
                    visible = false;
                }
            }
            if ((this.RoleModels != null) && base.IsOpened)
            {
                for (int i = 0; i < this.RoleModels.Length; i++)
                {
                    if ((this.RoleModels[i] != null) && (this.RoleModels[i].GoBase != null))
                    {
                        this.RoleModels[i].GoBase.SetActive(visible);
                    }
                }
            }
        }

        public override void Destroy()
        {
            // After the base teardown, each role display is disposed and its array entry cleared.
            base.Destroy();
            if (this.RoleModels != null)
            {
                for (int i = 0; i < this.RoleModels.Length; i++)
                {
                    if (this.RoleModels[i] != null)
                    {
                        this.RoleModels[i].Dispose();
                        this.RoleModels[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// The overlay and the models are shown in opposite states, although ShowModel may still
        /// keep the models hidden because of a panel in front.
        /// </summary>
        private void ShowMatchView(bool value)
        {
            this.matching.SetActive(value);
            this.ShowModel(!value, 0);
        }

        /// <summary>
        /// For the leader, builds dungeonList from the group's dungeons that IsOpen accepts and
        /// that still have uses left (totalTimes &gt; useTimes). The button is shown only when
        /// there is more than one choice. Non-leaders never see the button.
        /// </summary>
        private void SetBtnChangeCopy()
        {
            List<PTeamDungeon> list;
            if (Singleton<TeamCopyMode>.Instance.IsLeader)
            {
                Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(Singleton<TeamCopyMode>.Instance.group, out list);
                this.dungeonList = new List<PTeamDungeon>();
                string message = string.Empty;
                foreach (PTeamDungeon dungeon in list)
                {
                    if (Singleton<TeamCopyMode>.Instance.IsOpen(dungeon.id, out message) && (dungeon.totalTimes > dungeon.useTimes))
                    {
                        this.dungeonList.Add(dungeon);
                    }
                }
                this.btnChangeCopy.SetActive(this.dungeonList.Count > 1);
                PTeamDungeon item = list.Find(((PTeamDungeon i) =>(i.id == Singleton<TeamCopyMode>.Instance.TeamInfo.mapId)));
                // If the current dungeon's uses are spent and another choice exists, a switch to
                // the first entry of dungeonList is requested. Example: current map totalTimes 3,
                // useTimes 3, plus another open dungeon at 3 and 1, gives a request for that other
                // dungeon.
                if (((item != null) && (item.totalTimes <= item.useTimes)) && (this.dungeonList.Count > 0))
                {
                    // Every entry of dungeonList already passed the uses check, so this loop takes
                    // the first entry. A num of 0 means no switch is requested.
                    uint num = 0;
                    foreach (PTeamDungeon dungeon3 in this.dungeonList)
                    {
                        if (dungeon3.totalTimes > dungeon3.useTimes)
                        {
                            num = dungeon3.id;
                            break;
                        }
                    }
                    if (num != 0)
                    {
                        Singleton<TeamCopyMode>.Instance.Request49_18(num);
                    }
                }
            }
            else
            {
                this.btnChangeCopy.SetActive(false);
            }
        }

        /// <summary>
        /// Toggles the change-dungeon panel and builds its rows only the first time it becomes
        /// visible.
        /// </summary>
        private void ChangeCopyClick(GameObject go)
        {
            this.changeCopy.SetActive(!this.changeCopy.activeSelf);
            if (this.changeCopy.activeSelf && !this.hasInitChangeCopyView)
            {
                this.initChangeCopyView();
                this.hasInitChangeCopyView = true;
            }
        }

        /// <summary>
        /// Hides every existing row, then reuses rows by index and clones row 0 for any extras, so
        /// the table needs at least one child row. Each row's name holds its dungeon id, which the
        /// click handler parses back.
        /// </summary>
        private void initChangeCopyView()
        {
            UISprite child = NGUITools.FindInChild<UISprite>(this.changeCopy, "diban");
            UIScrollView parent = NGUITools.FindInChild<UIScrollView>(this.changeCopy, "ScrollView");
            UITable component = NGUITools.FindInChild<UITable>(this.changeCopy, "ScrollView/Table");
            for (int i = 0; i < component.transform.childCount; i++)
            {
                component.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int j = 0; j < this.dungeonList.Count; j++)
            {
                GameObject go = null;
                if (j < component.transform.childCount)
                {
                    go = component.transform.GetChild(j).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(component.gameObject, component.transform.GetChild(0).gameObject);
                }
                go.SetActive(true);
                go.name = this.dungeonList[j].id +string.Empty;
                // go is declared inside the loop, so each handler captures its own row. Picking
                // the current map shows a message; any other map is requested and the panel
                // closes.
                go.GetComponent<Button>().onClick = delegate (GameObject e) {
                    uint mapId = uint.Parse(go.name);
                    if (Singleton<TeamCopyMode>.Instance.TeamInfo.mapId == mapId)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamCopyMatchView_800", new string[0]), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        Singleton<TeamCopyMode>.Instance.Request49_18(mapId);
                        this.changeCopy.SetActive(false);
                    }
                };
                NGUITools.FindInChild<UILabel>(go, "label").text = BaseDataMgr.instance.GetDataById<SysMapVo>(this.dungeonList[j].id).name;
            }
            component.Reposition();
            // ResetPosition runs 0.01 s later through vp_Timer instead of right after Reposition.
            vp_Timer.In(0.01f, delegate {
                parent.ResetPosition();
            }, null);
            // Backing height is 28 plus 49 per table row. Example: 5 dungeons in 2 columns gives
            // ceil(2.5) = 3 rows, so 28 + 147 = 175.
            child.height = 0x1c + (0x31 * Mathf.CeilToInt(((float) this.dungeonList.Count) / ((float) component.columns)));
        }

        public enum NAVIGATION_TYPE
        {
            NAV_INVITE_FRIEND = 1,
            NAV_INVITE_GUILD = 2
        }
    }
}
