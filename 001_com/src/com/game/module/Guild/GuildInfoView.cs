/*
 * Drives the guild panel: an info tab with name, creator, level, id, member and trainee counts, an
 * editable notice and a rename dialog, a build tab with officer counts, fund, fee, health, active
 * value and the upgrade and hiring buttons, and a paged member list. Init finds every widget by
 * child path and wires the click handlers, then HandleAfterOpenView fills the member list and
 * selects the info tab. All displayed data is read from the GuildMode singleton for
 * MeVo.instance.guildId, and the view refreshes when GuildMode raises dataUpdated with an update
 * code, each registered handler acting only on its own codes. Notice edits go back through
 * ModifyGuildNotice from a ten-second poll in Update and once more before the view closes.
 */
using System.Collections.Generic;
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.Tips;
using com.game.Public;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Guild
{
    public class GuildInfoView : BaseView<GuildInfoView>
    {
        Button btnInfo;
        Button btnBuild;
        GameObject infoObj;
        GameObject buildObj;

        // info page ///////////////////////////////
        UILabel labGuildName;
        UILabel labCreator;
        UILabel labLevel;
        UILabel labGuildId;
        UILabel labMemberNum;
        UILabel labTraineeNum;
        UIWidgetContainer traineeHelp;
        UIWidgetContainer levelHelp;

        UIWidgetContainer changeNameHelp;
        GameObject changeNameCreatePanel;
        UIInput changeNameInput;
        Button changeNameButton;

        UIInput inpNotice;

        // build ///////////////////////////////////
        UILabel labVicePresident;
        UILabel labElite;
        UILabel labFund;
        UILabel labFee;
        UILabel labHealth;
        UILabel labActive;

        UIWidgetContainer fundHelp;
        UIWidgetContainer healthHelp;
        UIWidgetContainer activeHelp;
        UIWidgetContainer addFund;

        Button btnUpgrade;
        Button btnHiring;

        UIGrid grid;
        UIScrollView scrollView;
        /// <summary>
        /// Pool of row wrappers; entry 0 wraps the template row from the prefab, UpdateMemberInfo
        /// adds clones to it, and rows beyond the current list are hidden rather than removed.
        /// </summary>
        List<GuildMemberSimgleItem> memberItemList;
        /// <summary>
        /// Template row that every clone is instantiated from; it stays inactive after Init.
        /// </summary>
        GameObject memberItemObj;

        Button btnBackGuild;

        UILabel labOnlineNum;
        GameObject addMore;

        /// <summary>
        /// Notice text last loaded or sent; CheckNoticeChange sends only when the input differs
        /// from it, so loading a notice is not mistaken for an edit.
        /// </summary>
        string lastNotice = string.Empty;
        /// <summary>
        /// Set on open so that only the first member render after opening scrolls back to the top;
        /// later page loads keep the scroll position.
        /// </summary>
        bool resetScrollView;
        /// <summary>
        /// Time.time of the last notice poll; it starts at 0, so the first check runs once
        /// Time.time reaches 10 seconds.
        /// </summary>
        float lastCheck;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnInfo = FindInChild<Button>("memu/btn_info");
            btnBuild = FindInChild<Button>("memu/btn_build");
            infoObj = FindChild("info");
            buildObj = FindChild("build");
            
            btnInfo.onClick = MenuOnClick;
            btnBuild.onClick = MenuOnClick;
            //----------------------------------------------
            labGuildName = FindInChild<UILabel>("info/guildname/value");
            labCreator = FindInChild<UILabel>("info/creator/value");
            labLevel = FindInChild<UILabel>("info/level/value");
            labGuildId = FindInChild<UILabel>("info/guildid/value");
            labMemberNum = FindInChild<UILabel>("info/membernum/value");
            labTraineeNum = FindInChild<UILabel>("info/traineenum/value");
            inpNotice = FindInChild<UIInput>("info/menxun/inp_menxun");

            levelHelp = FindInChild<UIWidgetContainer>("info/level/help");

            changeNameHelp = FindInChild<UIWidgetContainer>("info/guildname/changename");
            changeNameCreatePanel = FindChild("info/create");
            changeNameInput = FindInChild<UIInput>("info/create/inp_zongpaimingcheng");
            changeNameButton = FindInChild<Button>("info/create/btn_create");
            var cancelButton = FindInChild<Button>("info/create/btn_cancel");
            // The rename panel and its trigger start hidden; UpdateMemberInfo shows the trigger
            // only when the loaded member list belongs to the player's own guild.
            changeNameCreatePanel.SetActive(false);
            changeNameHelp.gameObject.SetActive(false);
            changeNameHelp.onClick = go =>
            {
                changeNameCreatePanel.SetActive(true);
            };

            cancelButton.onClick = go =>
            {
                changeNameCreatePanel.SetActive(false);
            };
            

            changeNameButton.onClick = go =>
            {
                // Length is counted after Trim: English allows 3 to 15 characters, other versions
                // 2 to 7, so "  ab " trims to "ab" (2) and passes only outside the English
                // version.
                var str = changeNameInput.label.text.Trim();
                var len = str.Length;
                var minLen = GameConst.IsEnglishVer() ? 3 : 2;
                var maxLen = GameConst.IsEnglishVer() ? 15 : 7;

                if (len < minLen || len > maxLen)
                {
                    MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"));
                }
                else if (Singleton<ChatView>.Instance.ContainsFilterName(str))
                {
                    MessageManager.Show(LanguageManager.GetWord("GuildView_1000"));
                    changeNameInput.label.text = string.Empty;
                }
                else
                {
                    // The panel closes before the request is sent, and the trimmed text is read
                    // again from the label for the call.
                    changeNameCreatePanel.SetActive(false);
                    Singleton<GuildMode>.Instance.ChangeGuildName(changeNameInput.label.text.Trim());
                }
            };

            levelHelp.onClick = (GameObject obj) =>
            {
                // The level tooltip text is the rules field of the SysGuideLimitVo record with id
                // 193; the other help tooltips use language keys instead.
                var help = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(193);

                // Each tooltip is anchored at the world position of the help widget that was
                // clicked.
                Singleton<TextTipsView>.Instance.openView(help.rules, PopupRule.A_AutoRule, levelHelp.transform.position.x, levelHelp.transform.position.y);
            };
            traineeHelp = FindInChild<UIWidgetContainer>("info/traineenum/help");
            traineeHelp.onClick = (GameObject obj) =>
            {
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_TraineeHelp"), PopupRule.A_AutoRule, traineeHelp.transform.position.x, traineeHelp.transform.position.y);
            };
            //---------------------------------------------------
            labVicePresident = FindInChild<UILabel>("build/fuhuizhang/value");
            labElite = FindInChild<UILabel>("build/jingying/value");
            labFund = FindInChild<UILabel>("build/fund/value");
            labFee = FindInChild<UILabel>("build/maintainfee/value");
            labHealth = FindInChild<UILabel>("build/health/value");
            labActive = FindInChild<UILabel>("build/active/value");

            fundHelp = FindInChild<UIWidgetContainer>("build/fund/help");
            healthHelp = FindInChild<UIWidgetContainer>("build/health/help");
            activeHelp = FindInChild<UIWidgetContainer>("build/active/help");
            addFund = FindInChild<UIWidgetContainer>("build/maintainfee/add");

            btnUpgrade = FindInChild<Button>("build/btn_upgrade");
            btnHiring = FindInChild<Button>("build/btnHiring");

            fundHelp.onClick = go => { };
            healthHelp.onClick = go => { };
            activeHelp.onClick = go => { };
            btnUpgrade.onClick = UpgradeOnClick;
            btnHiring.onClick = onHiringClick;

            fundHelp.onClick = (GameObject obj) =>
            {
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_FundHelp"), PopupRule.A_AutoRule, fundHelp.transform.position.x, fundHelp.transform.position.y);
            };

            healthHelp.onClick = (GameObject obj) =>
            {
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_HealthHelp"), PopupRule.A_AutoRule, healthHelp.transform.position.x, healthHelp.transform.position.y);
            };

            activeHelp.onClick = (GameObject obj) =>
            {
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_ActiveHelp"), PopupRule.A_AutoRule, activeHelp.transform.position.x, activeHelp.transform.position.y);
            };

            addFund.onClick = (GameObject obj) =>
            {
                // The price comes from the diam array of the SysPriceVo record with id 4740; its
                // first two elements fill the confirm text, so the array needs at least two
                // entries, and AddFeeOnClick runs only on OK.
                uint[] arr = BaseDataMgr.instance.GetDataById<SysPriceVo>(4740).diam;
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildInfoView_100"), arr[0], arr[1]), "OK_CANCEL", AddFeeOnClick);
            };

            grid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("memberlist/ScrolView");

            memberItemList = new List<GuildMemberSimgleItem>();
            // The template row is wrapped and pooled first, then deactivated, so an empty list
            // shows no rows.
            memberItemObj = grid.transform.Find("item").gameObject;
            GuildMemberSimgleItem item = new GuildMemberSimgleItem();
            item.Init(memberItemObj);
            memberItemList.Add(item);
            memberItemObj.SetActive(false);
            // The "z" child at the end of the grid loads the next page of members when clicked.
            addMore = FindChild("memberlist/ScrolView/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;

            btnBackGuild = FindInChild<Button>("btn_back_map");
            labOnlineNum = FindInChild<UILabel>("membernum");

            btnBackGuild.onClick = BackGuildOnClick;
            // The back-to-guild button is hidden when the current map is already the guild map.
            btnBackGuild.SetActive(!MapParser.Instance.IsGuildMap);
        }

        void onHiringClick(GameObject go)
        {
            // A hiring cost of 0 makes the click do nothing, with no confirm shown.
            if (Singleton<GuildMode>.Instance.hiringCost == 0) return;

            // The confirm text shows the cost and the hiring count from GuildMode; Hiring is sent
            // only on OK.
            string str = string.Format(LanguageManager.GetWord("GuildInfoView_200"), Singleton<GuildMode>.Instance.hiringCost, Singleton<GuildMode>.Instance.hiringTimes);
            ConfirmMgr.Instance.ShowOkCancelAlert(str, "OK_CANCEL", () => {
                Singleton<GuildMode>.Instance.Hiring();
            } );
        }

        void AddFeeOnClick()
        {
            // The waiting overlay opens before the fund purchase request; this class does not
            // close it.
            Singleton<WaitingView>.Instance.OpenView();
            Singleton<GuildMode>.Instance.BuyFund();
        }

        void AddMoreOnClick(GameObject go)
        {
            // The reply to this page request is expected as UPDATE_GUILD_MEMBERS, which
            // UpdateMemberHandle renders through UpdateMemberInfo.
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
        }

        void BackGuildOnClick(GameObject go)
        {
            Singleton<MapMode>.Instance.changeScene(42000, false);
        }

        void MenuOnClick(GameObject go)
        {
            // Only the info button selects the info tab; any other sender, meaning the build
            // button, selects the build tab.
            bool b = btnInfo.gameObject == go;
            btnInfo.SetHighLightState(b);
            btnBuild.SetHighLightState(!b);

            infoObj.SetActive(b);
            buildObj.SetActive(!b);

		    // Both tabs are refilled on every switch, since UpdateMyGuildInfo writes the labels of
		    // both pages.
		    UpdateMyGuildInfo();
        }

        void UpgradeOnClick(GameObject go)
        {
            Singleton<GuildUpgradeView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The flag must be set before UpdateMemberInfo so that this first render resets the
            // scroll view.
            resetScrollView = true;
            UpdateMemberInfo();
            // Selecting the info tab also fills all guild labels through UpdateMyGuildInfo.
            MenuOnClick(btnInfo.gameObject);
		    // The hiring button is shown only to members who pass the GuildMode permission check.
		    btnHiring.SetActive(Singleton<GuildMode>.Instance.CheckPermission());
        }

        protected override void HandleBeforeCloseView()
        {
            // Flushes any notice edit made since the last ten-second poll, so it is not lost on
            // close.
            CheckNoticeChange();
        }

        public override void RegisterUpdateHandler()
        {
            // All four handlers share one event, and CancelUpdateHandler must remove the same four
            // so that a closed view stops reacting.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildInfoHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMemberHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateUpgradeHandle;
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildInfoHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMemberHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateUpgradeHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            var mode = Singleton<GuildMode>.Instance;
            // Only updates raised by GuildMode itself are handled; the hiring code refreshes just
            // the fund label, guarding against missing guild or detail data.
            if (sender == mode)
            {
                if (code == mode.UPDATE_HIRING)
                {
                    var guildInfo = mode.GetGuildItem(MeVo.instance.guildId);
                    if (guildInfo != null && guildInfo.other != null)
                        labFund.text = guildInfo.other.fund.ToString();
                }
            }
        }

        void UpdateMyGuildInfoHandle(object sender, int type)
        {
            var mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_GUILD_INFO == type)
            {
                UpdateMyGuildInfo();
            }
        }

        void UpdateMemberHandle(object sender, int type)
        {
            var mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_GUILD_MEMBERS == type)
            {
                UpdateMemberInfo();
            }
            else if (mode.UPDATE_MEMBER_MANAGER == type)
            {
                // A ManagerPos of 0 reloads the whole list; any other position is patched in place
                // on the rows for ManagerRoleId.
                if (mode.ManagerPos == 0)
                {
                    UpdateMemberInfo();
                }
                else
                {
                    for (int i = 0; i < memberItemList.Count; i++)
                    {
                        memberItemList[i].SetMemberPosition(mode.ManagerRoleId, mode.ManagerPos);
                    }
                }
            }
        }

        void UpdateUpgradeHandle(object sender, int type)
        {
            var mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_GUILD_LEVEL_UP == type)
            {
                // After a level-up the upgrade dialog closes and the guild's base info is
                // requested again rather than patched locally.
                Singleton<GuildUpgradeView>.Instance.CloseView();
                mode.GetGuildBaseInfo(MeVo.instance.guildId);
            }
        }

        void UpdateMyGuildInfo()
        {
            var item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // With no cached guild or base info the method returns early and the labels keep their
            // old values; item.other is used below without a null check.
            if (item == null || item.info == null) return;

            // The level config row for the current level supplies max_member, max_elite and
            // consume_fund.
            var otherInfo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint)item.info.lvl);
            labGuildName.text = item.info.name;
            labCreator.text = item.other.creatorName;
            labLevel.text = item.info.lvl.ToString();
            labGuildId.text = item.info.id.ToString();
            // For example, 12 members with max_member 30 shows "12/30"; trainees use a fixed cap
            // of 20, vice-presidents 3 and health 100.
            labMemberNum.text = string.Format("{0}/{1}", item.info.memberNum, otherInfo.max_member);
            labTraineeNum.text = string.Format("{0}/{1}", item.other.studentNum, 20);
            labActive.text = item.other.activeValue.ToString();

            // The notice is loaded only into an empty input, so refreshes do not overwrite an
            // unsent local edit; guild id 10000 shows a localized text instead of the server
            // notice.
            if (string.IsNullOrEmpty(inpNotice.value))
            {
                if (item.info.id == 10000)
                {
                    inpNotice.value = LanguageManager.GetWord("GuildInfoView_700");
                }
                else
                {
                    inpNotice.value = item.info.notice;
                }

                // Syncing lastNotice here keeps the next poll from sending the notice that was
                // just loaded.
                lastNotice = inpNotice.value;
            }
            // The notice input and its edit icon are enabled only for members with permission.
            inpNotice.enabled = Singleton<GuildMode>.Instance.CheckPermission();
            NGUITools.FindChild(inpNotice.gameObject, "edit").SetActive(Singleton<GuildMode>.Instance.CheckPermission());

            labVicePresident.text = string.Format("{0}/{1}", item.other.secondChairmanNum, 3);
            labElite.text = string.Format("{0}/{1}", item.other.eliteNum, otherInfo.max_elite);
            labFund.text = item.other.fund.ToString();
            labFee.text = string.Format(LanguageManager.GetWord("GuildInfoView_300"),otherInfo.consume_fund);
            labHealth.text = string.Format("{0}/{1}", item.other.health, 100);
            labOnlineNum.text = string.Format(LanguageManager.GetWord("GuildInfoView_400"), item.other.onlineNum);

            // At max level the upgrade button is relabeled and disabled; below it, it is relabeled
            // and enabled again.
            if (Singleton<GuildMode>.Instance.CheckIsMaxLevel(item.info.lvl))
            {
                btnUpgrade.label.text = LanguageManager.GetWord("GuildInfoView_500");
                btnUpgrade.isEnabled = false;
            }
            else
            {
                btnUpgrade.label.text = LanguageManager.GetWord("GuildInfoView_600");
                btnUpgrade.isEnabled = true;
            }

        }

        public override void Update()
        {
            // Polls for notice edits at most once every ten seconds of game time.
            if (Time.time - lastCheck >= 10f)
            {
                lastCheck = Time.time;
                CheckNoticeChange();
            }
        }

        void CheckNoticeChange()
        {
            // Without permission, or when the text equals lastNotice, nothing is sent.
            if (!Singleton<GuildMode>.Instance.CheckPermission()) return;

            if (lastNotice == inpNotice.value) return;

            var item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (item != null && item.info != null)
            {
                // lastNotice and the cached notice are updated before the request so that the same
                // text is not sent again; if the guild is not cached, nothing is recorded and the
                // next poll retries.
                lastNotice = inpNotice.value;
                item.info.notice = inpNotice.value;
                Singleton<GuildMode>.Instance.ModifyGuildNotice(inpNotice.value);
            }
        }

        void UpdateMemberInfo()
        {
            var listMsg = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
            // With no member list cached nothing changes, including the rename trigger.
            if (listMsg == null) return;

            var myGuildId = MeVo.instance.guildId;
            if (listMsg.guildId == myGuildId)
            {
                changeNameHelp.gameObject.SetActive(true);
            }
            var roleNum = listMsg.list.Count;
            var curNum = memberItemList.Count;
            // Grows the pool by the shortfall only: 25 members with 10 pooled rows makes 15
            // clones, and none when the pool is already large enough.
            for (int i = 0; i < roleNum - curNum; i++)
            {
                var obj = UnityEngine.Object.Instantiate(memberItemObj) as GameObject;
                obj.gameObject.name = memberItemObj.gameObject.name;
                // Clones are parented next to the template under the grid, with the transform
                // reset and the NGUI layer set, so that the grid can lay them out.
                obj.transform.parent = memberItemObj.transform.parent.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
                GuildMemberSimgleItem item = new GuildMemberSimgleItem();
                item.Init(obj);
                memberItemList.Add(item);
            }

            // The first roleNum rows get member data with their list index; surplus rows from a
            // larger earlier list are hidden.
            for (int i = 0; i < memberItemList.Count; i++)
            {
                if (i < roleNum)
                {
                    memberItemList[i].SetMemberInfo(listMsg.list[i], i);
                }
                else
                {
                    memberItemList[i].guildMemberGameObejct.SetActive(false);
                }
            }

            var itemMsg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // The load-more entry stays visible while the loaded page is below the page total.
            addMore.SetActive(listMsg.page < listMsg.sum);

            // Repositioning runs after the rows are shown or hidden, so that hidden rows leave no
            // gaps.
            grid.Reposition();

            if (resetScrollView)
            {
                scrollView.ResetPosition();
                resetScrollView = false;
            }
        }
        
    }
}
