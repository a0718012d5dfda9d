/*
 * Drives a three-tab guild panel for members, join applications and the guild log. MenuOnClick
 * shows one list object, hides the others, and redraws the shown list from data cached in the
 * GuildMode singleton. When that cache is empty, the view asks GuildMode to fetch it and waits;
 * GuildMode later raises dataUpdated with a type code, and the handlers added in
 * RegisterUpdateHandler redraw only the list whose code matches, usually only while its tab is
 * visible. Each list reuses a pool of item objects cloned from a hidden template, which grows but
 * never shrinks. Update polls the apply badge and runs the cooldown countdowns started by the
 * refresh and clear buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 帮会成员界面
    /// </summary>
    public class GuildMemberView : BaseView<GuildMemberView>
    {
        //菜单
        private Button btnMember;
        private Button btnApply;
        private Button btnLog;

        //成员界面
        private GameObject memberObj;
        private GameObject applyObj;
        private GameObject logObj;
        //成员列表
        private UIGrid memberGrid;
        private UIScrollView memberScrollView;
        private List<GuildMemberItem> memberItemList;
        private GameObject memberItemObj;
        private GameObject memberAddMore;
        //按钮
        private Button btnMemberManage;
        private Button btnGuildList;
        private Button btnQuitGuild;
        private Button btnBatchDel;
        /// <summary>
        /// Set before a redraw that should scroll the member list back to its start;
        /// UpdateMemberInfo clears it after doing one reset.
        /// </summary>
        private bool resetMemberScrollView = false;
        /// <summary>
        /// Toggled by the batch-delete button and reset to false each time the view opens.
        /// </summary>
        public bool IsBatchMode = false;

        //申请界面
        //申请者列表
        private UIGrid applyGrid;
        private UIScrollView applyScrollView;
        private List<GuildApplyItem> applyItemList;
        private GameObject applyItemObj;
        //按钮
        private UIToggle togAutoAccept;
        private Button btnRefreshApply;
        private Button btnClearApply;
        private UILabel labAcceptTip;

        //日志
        private UIGrid logGrid;
        private UIScrollView logScrollView;
        private List<GameObject> logItemList;
        private GameObject logItemObj;
        private Button btnRefreshLog;
        private GameObject logAddMore;
        private GameObject applyNoneObj;
        private GameObject logNoneObj;

        private UISprite hhhd_GuildApply;
        /// <summary>
        /// Same one-shot scroll reset as resetMemberScrollView, consumed by UpdateMyGuildLogList.
        /// </summary>
        private bool resetLogScrollView = false;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnMember = FindInChild<Button>("memu/btn_member");
            btnApply = FindInChild<Button>("memu/btn_apply");
            btnLog = FindInChild<Button>("memu/btn_log");
            memberObj = FindChild("memberlist");
            applyObj = FindChild("applylist");
            logObj = FindChild("loglist");
            btnMember.onClick = MenuOnClick;
            btnApply.onClick = MenuOnClick;
            btnLog.onClick = MenuOnClick;
            // Badge on the apply tab; hidden here, then shown or hidden by Update from
            // GuildMode.ShowApplyTips.
            hhhd_GuildApply = FindInChild<UISprite>("memu/btn_apply/hhhd");
            NGUITools.SetActive(hhhd_GuildApply, false);

            applyNoneObj = FindChild("applylist/none");
            applyNoneObj.SetActive(false);

            logNoneObj = FindChild("loglist/none");
            logNoneObj.SetActive(false);

            //成员列表
            memberGrid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
            memberScrollView = FindInChild<UIScrollView>("memberlist/ScrolView");
            memberItemList = new List<GuildMemberItem>();
            // The scene's own item under the grid is both the clone prototype and the first pooled
            // entry, so the pool starts at one and later redraws clone only the missing rest.
            memberItemObj = memberGrid.transform.Find("item").gameObject;
            var itemScript = new GuildMemberItem();
            itemScript.Init(memberItemObj);
            memberItemList.Add(itemScript);
            memberItemObj.SetActive(false);

            // The load-more widget lives inside the member grid next to the items; clicking it
            // asks GuildMode for member info of the player's guild again.
            memberAddMore = FindChild("memberlist/ScrolView/grid/z");
            memberAddMore.GetComponent<UIWidgetContainer>().onClick = MemberAddMoreOnClick;


            btnMemberManage = FindInChild<Button>("memberlist/btn_manager");
            btnGuildList = FindInChild<Button>("memberlist/btn_guild_list");
            btnQuitGuild = FindInChild<Button>("memberlist/btn_quit");
            btnBatchDel = FindInChild<Button>("memberlist/btn_batch_del");
            btnMemberManage.onClick = MemberManageOnClick;
            btnGuildList.onClick = GuildListOnClick;
            btnQuitGuild.onClick = QuitGuildOnClick;
            btnBatchDel.onClick = BatchDelOnClick;

            //申请列表
            applyGrid = FindInChild<UIGrid>("applylist/ScrolView/grid");
            applyScrollView = FindInChild<UIScrollView>("applylist/ScrolView");
            // Every reposition of the apply grid snaps its scroll view back to the start, so this
            // list needs no reset flag, unlike the member and log lists.
            applyGrid.onReposition = applyScrollView.ResetPosition;

            applyItemList = new List<GuildApplyItem>();
            applyItemObj = applyGrid.transform.Find("item").gameObject;
            var itemApplyScript = new GuildApplyItem();
            itemApplyScript.Init(applyItemObj);
            applyItemList.Add(itemApplyScript);
            applyItemObj.SetActive(false);

            btnRefreshApply = FindInChild<Button>("applylist/btn_refresh");
            btnClearApply = FindInChild<Button>("applylist/btn_clear");
            togAutoAccept = FindInChild<UIToggle>("applylist/ckbAutoEnter");
            labAcceptTip = FindInChild<UILabel>("applylist/ckbAutoEnter/label");

            // UIToggle reports changes through its onChange delegate list, not an onClick field
            // like the buttons.
            togAutoAccept.onChange.Add(new EventDelegate(AutoAcceptOnClick));
            btnRefreshApply.onClick = RefreshApplyOnClick;
            btnClearApply.onClick = ClearApplyOnClick;

            //日志
            logGrid = FindInChild<UIGrid>("loglist/ScrolView/grid");
            logScrollView = FindInChild<UIScrollView>("loglist/ScrolView");
            // Log entries are pooled as bare GameObjects and filled by SetOneLogItem instead of an
            // item class.
            logItemList = new List<GameObject>();
            logItemObj = logGrid.transform.Find("item").gameObject;
            logItemList.Add(logItemObj);
            logItemObj.SetActive(false);

            btnRefreshLog = FindInChild<Button>("loglist/btn_refresh");
            btnRefreshLog.onClick = RefreshLogOnClick;
            logAddMore = FindChild("loglist/ScrolView/grid/z");
            logAddMore.GetComponent<UIWidgetContainer>().onClick = LogAddMoreOnClick;
        }
        private void MemberAddMoreOnClick(GameObject go)
        {
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
        }

        private void MemberManageOnClick(GameObject go)
        {
            Singleton<GuildMemberManageView>.Instance.OpenView();
        }
        private void QuitGuildOnClick(GameObject go)
        {
            // With this id the leave request is sent at once; otherwise LeaveGuild runs only from
            // the OK callback of the confirm dialog.
            if (MeVo.instance.guildId == 10000)//如果是无帮会
            {
                LeaveGuild();
                return;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildMemberView_100"), "OK_CANCEL", new ClickCallback(LeaveGuild));
        }
        private void BatchDelOnClick(GameObject go)
        {
            // The branch is picked by comparing the button's current label with a localized word,
            // so which branch the next click takes depends on the text each branch writes.
            if (btnBatchDel.label.text == LanguageManager.GetWord("GuildMemberView_200"))//如果是批量删除
            {
                IsBatchMode = true;
                btnBatchDel.label.text = LanguageManager.GetWord("GuildMemberView_300");
            }
            else
            {
                IsBatchMode = false;
                btnBatchDel.label.text = LanguageManager.GetWord("GuildMemberView_400");
            }
            // Every pooled item, hidden ones included, updates its delete tag after the mode
            // changes.
            for (var i = 0; i < memberItemList.Count; i++)
            {
                memberItemList[i].ShowDelTag();
            }
        }
        private void LeaveGuild()
        {
            Singleton<GuildMode>.Instance.LeaveGuild();
        }
        private void GuildListOnClick(GameObject go)
        {
            Singleton<GuildJoinView>.Instance.OpenView();
        }
        private void AutoAcceptOnClick()
        {
            // Needs the cached guild item and its info; if either is missing, the toggle change is
            // not sent.
            var guildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (guildInfo == null || guildInfo.info == null)
            {
                return;
            }
            // The cached item is updated first so the cache and the request carry the same flag, 1
            // for on and 0 for off; the level limit is resent unchanged.
            guildInfo.other.autoAcceptStudent = (byte)(togAutoAccept.value ? 1 : 0);
            Singleton<GuildMode>.Instance.ModifySetting(guildInfo.other.lvlLimit, guildInfo.other.autoAcceptStudent);
        }
        private void RefreshApplyOnClick(GameObject go)
        {
            // Only players with permission may refresh; others get a message and no cooldown
            // starts.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<WaitingView>.Instance.OpenView(true);
                Singleton<GuildMode>.Instance.VerifyGuildList();
                // The cooldown end is kept on GuildMode while the label starts at 5: a click at
                // Time.time 100 stores 106, and the first Update tick after 101 shows (int)(106 -
                // 101.02) = 4.
                Singleton<GuildMode>.Instance.LastApplyRefreshTime = Time.time + 6;
                btnRefreshApply.isEnabled = false;
                // These two fields hand the countdown to Update, which ticks about once a second
                // from this timestamp.
                RefreshApplyLastTime = Time.time;
                isRefreshApplyOnClick = true;
                btnRefreshApply.label.text = LanguageManager.GetWord("GuildMemberView_800") + "(" + "5" + ")";

            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildMemberView_500"));
            }
        }
        float RefreshApplyLastTime;
        bool isRefreshApplyOnClick = false;

        float ClearApplyLastTime;
        bool isClearApplyOnClick = false;

        private void ClearApplyOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.ClearVerifyList();
                Singleton<WaitingView>.Instance.OpenView(true);
                // Same scheme as the refresh button: a click at Time.time 200 stores 231, the
                // label starts at 30, and a tick at 201.01 shows (int)29.99 = 29.
                Singleton<GuildMode>.Instance.LastApplyClearTime = Time.time + 31;
                btnClearApply.isEnabled = false;
                ClearApplyLastTime = Time.time;
                isClearApplyOnClick = true;
                btnClearApply.label.text = LanguageManager.GetWord("GuildMemberView_900") + "(" + "30" + ")";
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildMemberView_600"));
            }
        }

        private void RefreshLogOnClick(GameObject go)
        {
            // Clearing LogData before GetLogList makes the next redraw start from a fresh list;
            // the load-more handler below leaves LogData as it is.
            Singleton<WaitingView>.Instance.DelayOpenView(btnRefreshLog);
            Singleton<GuildMode>.Instance.LogData = null;
            Singleton<GuildMode>.Instance.GetLogList();
        }
        private void LogAddMoreOnClick(GameObject go)
        {
            Singleton<WaitingView>.Instance.OpenView(true);
            Singleton<GuildMode>.Instance.GetLogList();
        }
        private void MenuOnClick(GameObject go)
        {
            // When go is one of the three tab buttons, exactly one flag is true, so one list is
            // shown and one tab highlighted.
            bool hightMem = btnMember.gameObject == go;
            bool hightLig = btnApply.gameObject == go;
            bool hightLog = btnLog.gameObject == go;
            btnMember.SetHighLightState(hightMem);
            btnApply.SetHighLightState(hightLig);
            btnLog.SetHighLightState(hightLog);
            memberObj.SetActive(hightMem);
            applyObj.SetActive(hightLig);
            logObj.SetActive(hightLog);
            if (hightMem)
            {
                UpdateMemberInfo();
            }
            else if (hightLig)
            {
                UpdateApplyInfo();
                // The guild settings are drawn first, then the applicant list, which may start a
                // fetch if none is cached.
                UpdateMyGuildVerifyList();
            }
            //update log info
            else if (hightLog)
            {
                // Opening the log tab always drops the cached log and scrolls back to the top;
                // UpdateMyGuildLogList then finds null and requests it, and the redraw comes
                // through UpdateMyGuildLogListHandle.
                resetLogScrollView = true;
                Singleton<GuildMode>.Instance.LogData = null;
                UpdateMyGuildLogList();
            }
        }

        private void UpgradeOnClick(GameObject go)
        {
            Singleton<GuildUpgradeView>.Instance.OpenView();
        }


        protected override void HandleAfterOpenView()
        {
            // Selecting the member tab already redraws once; the flag is set after that, so the
            // second UpdateMemberInfo below is the call that resets the scroll position.
            MenuOnClick(btnMember.gameObject);
            resetMemberScrollView = true;
            IsBatchMode = false;
            // The batch-delete button is shown only to players with permission.
            btnBatchDel.SetActive(Singleton<GuildMode>.Instance.CheckPermission());
            UpdateMemberInfo();
        }

        float nextShowTipsTime = 0;

        public override void Update()
        {

            // The badge is polled from GuildMode at most once per second of game time rather than
            // every frame.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                NGUITools.SetActive(hhhd_GuildApply, Singleton<GuildMode>.Instance.ShowApplyTips);
            }

            if (isClearApplyOnClick)
            {
                if (btnClearApply.enabled)
                {
                    btnClearApply.isEnabled = false;
                }
                // The label updates about once a second. The int cast truncates, so it reads 0
                // once less than a second remains; then the text, enabled state and white
                // background are restored and the countdown stops.
                if (Time.time > ClearApplyLastTime + 1)
                {
                    ClearApplyLastTime = Time.time;
                    int timeCountdown = (int)(Singleton<GuildMode>.Instance.LastApplyClearTime - Time.time);
                    if (btnClearApply != null && btnClearApply.label != null)
                    {
                        btnClearApply.label.text = LanguageManager.GetWord("GuildMemberView_900") + "(" + timeCountdown.ToString() + ")";

                        if (timeCountdown <= 0)
                        {
                            btnClearApply.label.text = LanguageManager.GetWord("GuildMemberView_900");
                            btnClearApply.isEnabled = true;
                            btnClearApply.background.color = new Color(1f, 1f, 1f, 1f);
                            isClearApplyOnClick = false;
                        }
                    }
                }
            }
            // Same countdown logic as the clear button, driven by LastApplyRefreshTime.
            if (isRefreshApplyOnClick)
            {
                if (btnRefreshApply.enabled)
                {
                    btnRefreshApply.isEnabled = false;
                }
                if (Time.time > RefreshApplyLastTime + 1)
                {
                    RefreshApplyLastTime = Time.time;
                    int timeCountdown = (int)(Singleton<GuildMode>.Instance.LastApplyRefreshTime - Time.time);
                    if (btnRefreshApply != null && btnClearApply.label != null)
                    {
                        btnRefreshApply.label.text = LanguageManager.GetWord("GuildMemberView_800") + "(" + timeCountdown.ToString() + ")";

                        if (timeCountdown <= 0)
                        {
                            btnRefreshApply.label.text = LanguageManager.GetWord("GuildMemberView_800");
                            btnRefreshApply.isEnabled = true;
                            btnRefreshApply.background.color = new Color(1f, 1f, 1f, 1f);
                            isRefreshApplyOnClick = false;
                        }
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            // All three handlers share one event and each filters by type code;
            // CancelUpdateHandler removes the same three so a closed view gets no redraws.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMemberHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildLogListHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMemberHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildLogListHandle;
        }

        void UpdateMyGuildLogListHandle(object sender, int type)
        {
            // Log data arriving while another tab is shown is ignored; MenuOnClick refetches on
            // the next switch to the log tab.
            if (Singleton<GuildMode>.Instance.UPDATE_LOG_LIST == type
                && logObj.activeSelf)
            {
                UpdateMyGuildLogList();
            }
        }
        void UpdateMemberHandle(object sender, int type)
        {
            // A member-list update redraws only while the member tab is visible, but a manager
            // update is handled whichever tab is shown.
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS == type
                && memberObj.activeSelf)
            {
                UpdateMemberInfo();
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_MEMBER_MANAGER == type)
            {
                if (Singleton<GuildMode>.Instance.ManagerPos == 0)//0是踢
                {
                    UpdateMemberInfo();
                }
                else//不为0更改职位
                {
                    // A position change does not rebuild the list: every pooled item gets the same
                    // role id and new position, and SetMemberPosition decides whether it applies.
                    for (var i = 0; i < memberItemList.Count; i++)
                    {
                        memberItemList[i].SetMemberPosition(Singleton<GuildMode>.Instance.ManagerRoleId, Singleton<GuildMode>.Instance.ManagerPos);
                    }
                }
            }
        }
        void UpdateMyGuildVerifyListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type
                && applyObj.activeSelf)
            {
                UpdateApplyInfo();
                UpdateMyGuildVerifyList();
            }
        }

        private void UpdateMemberInfo()
        {
            // Returns with nothing changed when GuildMode has no member list cached for the
            // player's guild.
            var msg = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
            if (msg == null)
            {
                return;
            }
            int newCnt = msg.list.Count;
            int oldCnt = memberItemList.Count;

            // The pool only grows: with 1 pooled item and 3 members the loop clones 2, and a
            // negative difference runs zero times.
            for (int i = 0; i < (newCnt - oldCnt); i++)
            {
                GameObject go = GameObject.Instantiate(memberItemObj) as GameObject;
                go.name = memberItemObj.gameObject.name;
                // Clones go under the template's parent grid, with identity local transform and
                // the NGUI layer, matching the template's placement.
                go.transform.parent = memberItemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                GuildMemberItem script = new GuildMemberItem();
                script.Init(go);
                memberItemList.Add(script);
            }

            // Entries past the member count stay pooled but hidden; with 3 items and 2 members,
            // index 2 is hidden.
            for (int i = 0; i < memberItemList.Count; i++)
            {
                if (i < newCnt)
                {
                    memberItemList[i].SetMemberInfo(msg.list[i], i);
                }
                else
                {
                    memberItemList[i].guildMemberGameObejct.SetActive(false);
                }
            }
            var guildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Another page exists while page is below sum, so the load-more widget shows only
            // then.
            memberAddMore.SetActive(msg.page < msg.sum);
            // Reposition runs after every item is filled or hidden, so the layout reflects the
            // final set.
            memberGrid.Reposition();
            if (resetMemberScrollView)
            {
                memberScrollView.ResetPosition();
                resetMemberScrollView = false;
            }
        }

        private void UpdateMyGuildVerifyList()
        {
            List<PGuildApplyMember> verifyList = Singleton<GuildMode>.Instance.VerifyList;
            // A null list means no data yet: a fetch starts behind the waiting view and the list
            // is drawn later by UpdateMyGuildVerifyListHandle. An empty list instead draws and
            // shows the none marker.
            if (verifyList == null)
            {
                Singleton<WaitingView>.Instance.OpenView(true);
                Singleton<GuildMode>.Instance.VerifyGuildList();
                return;
            }
            int oldCnt = applyItemList.Count;
            int newCnt = verifyList.Count;
            // Same grow-only pool rule as the member list; here the script is initialised before
            // the clone is placed.
            for (int i = 0; i < (newCnt - oldCnt); i++)
            {
                GameObject go = GameObject.Instantiate(applyItemObj) as GameObject;
                GuildApplyItem script = new GuildApplyItem();
                script.Init(go);
                go.name = applyItemObj.gameObject.name;
                go.transform.parent = applyItemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                applyItemList.Add(script);
            }

            for (int i = 0; i < applyItemList.Count; i++)
            {
                if (i < newCnt)
                {
                    applyItemList[i].SetMemberInfo(verifyList[i], i);
                }
                else
                {
                    applyItemList[i].guildMemberGameObejct.SetActive(false);
                }
            }

            applyGrid.Reposition();

            // The none marker shows only when there are zero applicants.
            applyNoneObj.SetActive(newCnt == 0);
        }

        private void UpdateApplyInfo()
        {
            var guildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Nothing is drawn until the guild item is cached.
            if (guildInfo == null)
            {
                return;
            }
            // The tip label formats the guild's level limit into a localized template.
            labAcceptTip.text = string.Format(LanguageManager.GetWord("GuildMemberView_700"), guildInfo.other.lvlLimit);

            // The toggle mirrors the cached flag, where 1 means on, and stays interactive only for
            // players with permission.
            togAutoAccept.value = (guildInfo.other.autoAcceptStudent == 1);
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                togAutoAccept.enabled = true;
            }
            else
            {
                togAutoAccept.enabled = false;
            }
        }

        private void UpdateMyGuildLogList()
        {
            //为了不位移，先隐藏
            logAddMore.SetActive(false);
            GuildLogMsg_31_15 logData = Singleton<GuildMode>.Instance.LogData;
            if (logData == null)
            {
                // A null LogData starts a fetch and returns, leaving the load-more widget hidden
                // until the data arrives.
                Singleton<WaitingView>.Instance.OpenView(true);
                Singleton<GuildMode>.Instance.GetLogList();
                return;
            }
            int oldCnt = logItemList.Count;
            int newCnt = logData.list.Count;
            // Same grow-only pool rule as the other lists; SetOneLogItem reactivates each reused
            // entry.
            for (int i = 0; i < (newCnt - oldCnt); i++)
            {
                GameObject go = GameObject.Instantiate(logItemObj) as GameObject;
                go.name = logItemObj.gameObject.name;
                go.transform.parent = logItemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                logItemList.Add(go);
            }
            for (int i = 0; i < logItemList.Count; i++)
            {
                if (i < newCnt)
                {
                    SetOneLogItem(logItemList[i], logData.list[i], i);
                }
                else
                {
                    logItemList[i].SetActive(false);
                }
            }
            // The load-more widget hidden at the top comes back only when more pages remain.
            logAddMore.SetActive(logData.page < logData.sum);

            logNoneObj.SetActive(newCnt == 0);

            logGrid.Reposition();

            // The reset flag is set when the log tab opens, so paging with load-more keeps the
            // current scroll position.
            if (resetLogScrollView)
            {
                logScrollView.ResetPosition();
                resetLogScrollView = false;
            }
        }

        private void SetOneLogItem(GameObject logObj, PGuildLog data, int index)
        {
            logObj.SetActive(true);
            // TimeUtil turns the entry's time value into a date, shown as year-month-day and
            // hour:minute.
            var date = TimeUtil.GetTime(data.time);
            NGUITools.FindInChild<UILabel>(logObj, "time").text = string.Format("{0:yyyy-MM-dd        HH:mm}", date);
            NGUITools.FindInChild<UILabel>(logObj, "content").text = Singleton<GuildMode>.Instance.GetLogContent(data);
            var sprite = NGUITools.FindInChild<UISprite>(logObj, "bg");
            // Backgrounds alternate between two sprites by even or odd index.
            sprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";

            // Padding the index to four digits, so index 7 becomes item_0007, keeps the text order
            // of the names equal to the index order for up to 10000 entries.
            logObj.name = "item_" + index.ToString().PadLeft(4, '0');
        }

    }
}
