/*
 * Runs the window for inviting people to a wedding. Four toggles on the left each pick a source:
 * the friend list, guild members fetched under key 3, MarryGuests or MarryApplyList. UpdatePanel
 * turns the chosen source into MarryInviteData rows, sorts them online-first and hands them to one
 * MarryInvitePanel, which is bound to panel0 or panel1. Init wires the buttons and sends the data
 * requests. After that, DataUpdated reacts to MarryMode and GuildMode codes by rebuilding the
 * list, refreshing the invite counters or resetting the OK button. What the OK button does depends
 * on whether the player is on the marry map and on the wedding state.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Friend;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Guild;
using Proto;
using PCustomDataType;
using com.game.module.map;
using com.game.vo;

    namespace com.game.module.marry
    {
        public class MarryInviteView : BaseView<MarryInviteView>
        {
            private UIToggle ckb_hy;
            private UIToggle ckb_zp;
            private UIToggle ckb_bk;
            private UIToggle ckb_sq;
            /// <summary>
            /// Reused buffer: UpdatePanel clears and refills it on every rebuild and passes it to
            /// invitePanel.SetData.
            /// </summary>
            private List<MarryInviteData> dataList=new List<MarryInviteData>();
            /// <summary>
            /// Last toggle that switched on; it stays null until a toggle fires, and while it is
            /// null UpdatePanel does nothing.
            /// </summary>
            private UIToggle curTog;
            private Button btn_ok;
            private Button btn_add;
            private UILabel myInvite;
            private UILabel loveInvite;
            /// <summary>
            /// Created in Init without a gameObject; OnStateChange later points it at panel0 or
            /// panel1 as the active tab needs.
            /// </summary>
            private MarryInvitePanel invitePanel;
            /// <summary>
            /// Extra grid cell that is shown only when the guild source reports more pages (page
            /// &lt; sum); clicking it asks for more members.
            /// </summary>
            private GameObject addMore;

            public override string url
            {
                get { return "UI/Marry/MarryInvite.assetbundle"; }
            }

            public override ViewLayer layerType
            {
                get { return ViewLayer.MiddleLayer; }
            }

            public override bool isDestroy
            {
                get { return true; }
            }

            protected override void Init()
            {
                invitePanel = new MarryInvitePanel();

                FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
                {
                    CloseView();
                }; 

                ckb_hy = FindInChild<UIToggle>("left/ckb_hy");
                ckb_hy.onStateChange = OnStateChange;
                ckb_zp = FindInChild<UIToggle>("left/ckb_zp");
                ckb_zp.onStateChange = OnStateChange;
                ckb_bk = FindInChild<UIToggle>("left/ckb_bk");
                ckb_bk.onStateChange = OnStateChange;
                ckb_sq = FindInChild<UIToggle>("left/ckb_sq");
                ckb_sq.onStateChange = OnStateChange;

                btn_ok = FindInChild<Button>("btn_ok");
                btn_ok.onClick = OnOk;

                btn_add = FindInChild<Button>("btn_add");
                btn_add.onClick = AddLimit;

                myInvite = FindInChild<UILabel>("myInvite");
                loveInvite = FindInChild<UILabel>("sheInvite");

                // Set the OK button from the wedding state already held by MarryMode, so it is
                // right before any update arrives; code 2 re-runs this later.
                SetOkBtnState();
                GuildMode.Instance.CheckMemberInfos();
                MarryMode.Instance.GetMarryInviteData();
                MarryControl.Instance.GetInviteLimitInfo();

                // The cell starts hidden and is revealed only by UpdatePanel's guild branch.
                addMore = FindChild("panel0/scroll/grid/z");
                addMore.SetActive(false);
                addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;

                // Both list panels start hidden until the first toggle turns on and OnStateChange
                // activates one of them.
                FindChild("panel0").SetActive(false);
                FindChild("panel1").SetActive(false);
            }

            /// <summary>
            /// Requests guild members under key 3 and opens the waiting view. UpdatePanel also
            /// calls this with null when no guild data is cached yet.
            /// </summary>
            private void AddMoreOnClick(GameObject go)
            {
                GuildMode.Instance.GetMemberList(3);
                Com.Game.Module.Waiting.WaitingView.Instance.OpenView();
            }

            /// <summary>
            /// Drops the member list kept under key 3, the same key that GetMemberList and
            /// GetGuildMembers use here, each time the view opens.
            /// </summary>
            protected override void HandleAfterOpenView()
            {
                GuildMode.Instance.ClearMemberList(3);
            }

            /// <summary>
            /// Reads price row 4506 and shows only the first diam entry in an OK/Cancel alert;
            /// IncInviteLimit is sent only if the player confirms.
            /// </summary>
            void AddLimit(GameObject obj)
            {
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4506);
                uint[] diams = vo.diam;
                // The price text is wrapped in NGUI colour markup, [FED600] to open and [-] to
                // close.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryInviteView_100"), string.Format("[FED600]{0}[-]", diams[0] + LanguageManager.GetWord("MarryInviteView_200"))), "OK_CANCEL", () =>
                {
                    MarryControl.Instance.IncInviteLimit();
                }, NGUIText.Alignment.Automatic);
            }

            /// <summary>
            /// On the marry map, only state 2 does anything: it starts the ritual, closes the view
            /// and shows a message. Off that map, states 2 and 3 change scene to 41000u. Any other
            /// state does nothing, which matches the cases where SetOkBtnState hides or disables
            /// the button.
            /// </summary>
            private void OnOk(GameObject obj)
            {
                if (MapParser.Instance.IsMarryMap)
                {
                    if (MarryMode.Instance.MarryWeddingStateMsg.state == 2)
                    {
                        MarryControl.Instance.StartWeddingRitual();
                        CloseView();
                        MessageManager.Show( LanguageManager.GetWord("MarryInviteView_900"));
                    }
                }
                else
                {
                    if (MarryMode.Instance.MarryWeddingStateMsg.state == 2 || MarryMode.Instance.MarryWeddingStateMsg.state == 3)
                    {
                        MapMode.Instance.changeScene(41000u);
                    }
                }
                
            }

            /// <summary>
            /// Maps map and wedding state to the button. On the marry map with state 2 it shows
            /// text 300, enabled; on the marry map otherwise it is hidden. Off the map, state 2 or
            /// 3 shows text 400, enabled; state 1 shows text 500, disabled; anything else hides it.
            /// For example, state 3 off the marry map gives an enabled button that changes scene.
            /// </summary>
            private void SetOkBtnState()
            {
                // The button is shown first so that only the hiding branches have to turn it off
                // again.
                btn_ok.SetActive(true);
                if (MapParser.Instance.IsMarryMap)
                {
                    if (MarryMode.Instance.MarryWeddingStateMsg.state == 2)
                    {
                        btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_300");
                        btn_ok.isEnabled = true;
                    }
                    else
                    {
                        btn_ok.SetActive(false);
                    }
                }
                else  if (MarryMode.Instance.MarryWeddingStateMsg.state == 2 || MarryMode.Instance.MarryWeddingStateMsg.state == 3)
                {
                    btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_400"); 
                    btn_ok.isEnabled = true;
                }
                else if (MarryMode.Instance.MarryWeddingStateMsg.state == 1)
                {
                    btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_500"); 
                    btn_ok.isEnabled = false;
                }
                else
                {
                    btn_ok.SetActive(false);
                }
            }

            /// <summary>
            /// All four toggles share this handler, and it fires on both on and off. Only the "on"
            /// call acts, and UIToggle.current tells which toggle caused it.
            /// </summary>
            private void OnStateChange(bool state)
            {
                if (state)
                {
                    curTog = UIToggle.current;
                    GameObject pnl = null;
                    if (UIToggle.current == ckb_sq)
                    {
                        pnl = FindChild("panel1");
                    }
                    else
                    {
                        pnl = FindChild("panel0");
                    }

                    // The panel is swapped only when it changes, so moving between the three tabs
                    // that use panel0 keeps panel0 active and just reloads the rows.
                    if (pnl!=null && invitePanel.gameObject != pnl)
                    {
                        if (invitePanel.gameObject != null)
                        {
                            invitePanel.gameObject.SetActive(false);
                        }
                        invitePanel.gameObject = pnl;
                        invitePanel.gameObject.SetActive(true);
                    }
                    
                    UpdatePanel();
                }
            }

            /// <summary>
            /// Rebuilds dataList from the source that matches curTog, then sorts it and pushes it
            /// to the panel.
            /// </summary>
            private void UpdatePanel()
            {
                if (curTog == null)
                {
                    return;
                }

                // Hidden on every rebuild; only the guild branch can show it again.
                addMore.SetActive(false);
                dataList.Clear();
                if (curTog == ckb_hy)
                {
                    // Friends are listed except current guests and the player's loveId.
                    foreach (var vo in FriendMode.Instance.friendsList)
                    {
                        if (CheckIsGuest(vo.roleId))
                        {
                            continue;
                        }

                        if (vo.roleId == MeVo.instance.loveId)
                        {
                            continue;
                        }
                        
                        MarryInviteData data = new MarryInviteData();
                        data.txt = vo.name;
                        data.job = vo.job;
                        data.id = vo.roleId;
                        data.lvl = vo.lvl;
                        data.customIcon = vo.customIcon;
                        data.isOnline = vo.isOnline == 1;
                        dataList.Add(data);
                    }
                }
                else if (curTog == ckb_zp)
                {
                    Proto.GuildBoxRoleMsg_31_53 guildMembers = GuildMode.Instance.GetGuildMembers(3);
                    // With no cached data it asks the server and returns before SetData, so the
                    // panel is not given the cleared list until the guild update arrives.
                    if (guildMembers == null)
                    {
                        AddMoreOnClick(null);
                        return;
                    }
                    
                    // Entries with id 0 are dropped; the player, the partner and existing guests
                    // are skipped below.
                    List<PGuildMember> members = guildMembers.list.FindAll(o => o.id != 0);
                    if (members != null)
                    {
                        foreach (PGuildMember vo in members)
                        {
                            if (CheckIsGuest(vo.id))
                            {
                                continue;
                            }

                            if (vo.id == MeVo.instance.Id)
                            {
                                continue;
                            }

                            if (vo.id == MeVo.instance.loveId)
                            {
                                continue;
                            }
                            
                            MarryInviteData data = new MarryInviteData();
                            data.txt = vo.name;
                            data.job = vo.job;
                            data.id = vo.id;
                            data.lvl = vo.lvl;
                            // A guild member counts as online when lastLogoutTime is 0.
                            data.isOnline = vo.lastLogoutTime == 0;
                            data.customIcon = string.Empty;
                            dataList.Add(data);
                        }
                    }

                    // For example, page 1 of sum 3 shows the extra cell, while page 3 of 3 leaves
                    // it hidden.
                    if (guildMembers.page < guildMembers.sum)
                    {
                        addMore.SetActive(true);
                    }
                }
                else if (curTog == ckb_bk)
                {
                    // Guest rows have no id set and are all marked online; state is 2 for a guest
                    // who has entered and 1 otherwise.
                    if (MarryMode.Instance.MarryGuests != null)
                    {
                        foreach (var vo in MarryMode.Instance.MarryGuests.Values)
                        {
                            MarryInviteData data = new MarryInviteData();
                            data.txt = vo.name;
                            data.job = vo.job;
                            data.lvl = vo.level;
                            data.isOnline = true;
                            data.state = (byte)(vo.isEnter ? 2 : 1);
                            data.customIcon = string.Empty;
                            dataList.Add(data);
                        }
                    }
                }
                else if (curTog == ckb_sq)
                {
                    // Applicants who are already guests are left out.
                    if (MarryMode.Instance.MarryApplyList != null)
                    {
                        foreach (var vo in MarryMode.Instance.MarryApplyList)
                        {
                            if (CheckIsGuest(vo.roleId))
                            {
                                continue;
                            }
                            
                            MarryInviteData data = new MarryInviteData();
                            data.txt = vo.name;
                            data.job = vo.job;
                            data.id = vo.roleId;
                            data.lvl = vo.level;
                            data.isOnline = vo.isOnline;
                            data.customIcon = string.Empty;
                            dataList.Add(data);
                        }
                    }
                }

                dataList.Sort(MarryInviteSort);
                invitePanel.SetData(dataList);
            }

            /// <summary>
            /// Comparator that puts online rows before offline ones and treats rows with the same
            /// status as equal; List.Sort is not stable, so order inside each group can change.
            /// </summary>
            private int MarryInviteSort(MarryInviteData vo,MarryInviteData vo2)
            {
                if (vo.isOnline == vo2.isOnline)
                {
                    return 0;
                }
                if (vo.isOnline)
                {
                    return -1;
                }
                if (vo2.isOnline)
                {
                    return 1;
                }
                return 0; 
            }

            /// <summary>
            /// Returns false when there is no guest map at all, so with no guests nobody is
            /// filtered out.
            /// </summary>
            private bool CheckIsGuest(ulong id)
            {
                if (MarryMode.Instance.MarryGuests == null)
                {
                    return false;
                }

                return MarryMode.Instance.MarryGuests.ContainsKey(id);
            }

            /// <summary>
            /// Both modes feed the same DataUpdated handler, which tells them apart by sender;
            /// CancelUpdateHandler removes exactly these two subscriptions.
            /// </summary>
            public override void RegisterUpdateHandler()
            {
                MarryMode.Instance.dataUpdated += DataUpdated;
                GuildMode.Instance.dataUpdated += DataUpdated;
            }

            public override void CancelUpdateHandler()
            {
                MarryMode.Instance.dataUpdated -= DataUpdated;
                GuildMode.Instance.dataUpdated -= DataUpdated;
            }

            /// <summary>
            /// GuildMode's UPDATE_GUILD_MEMBERS2 and MarryMode code 5 rebuild the list, code 6
            /// refreshes the counters and code 2 resets the OK button; other codes are ignored.
            /// </summary>
            public override void DataUpdated(object sender, int code)
            {
                if (sender == GuildMode.Instance)
                {
                    if (code == GuildMode.Instance.UPDATE_GUILD_MEMBERS2)
                    {
                        UpdatePanel();
                    }
                }
                else if (sender == MarryMode.Instance)
                {
                    if (code == 5)
                    {
                        UpdatePanel();
                    }else if (code == 6)
                    {
                        // The button shows InviteNum against InviteLimit; the labels show the
                        // player's InviteNum and EnterNum, and the partner's LoveInviteNum and
                        // LoveEnterNum.
                        btn_add.label.text = string.Format(LanguageManager.GetWord("MarryInviteView_600"),
                            MarryMode.Instance.InviteNum, MarryMode.Instance.InviteLimit);
                        myInvite.text = string.Format(LanguageManager.GetWord("MarryInviteView_700"), MarryMode.Instance.InviteNum, MarryMode.Instance.EnterNum);
                        loveInvite.text = string.Format(LanguageManager.GetWord("MarryInviteView_800"), MarryMode.Instance.LoveInviteNum, MarryMode.Instance.LoveEnterNum);
                    }else if (code == 2)
                    {
                        SetOkBtnState();
                    }
                }
            }
        }
    }
