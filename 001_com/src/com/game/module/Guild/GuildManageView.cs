/*
 * A guild management panel: Init looks up child widgets under fixed paths and binds their click
 * handlers, and HandleAfterOpenView closes the other-guild sub-panel and fills this one from
 * GuildMode's record for the player's guild. The recruit type and level limit are held in
 * curGuildType and curLevelLimit, stepped by the arrow buttons and kept in range by SetText before
 * they are shown or sent. While the handlers are registered, GuildMode verify-list updates refill
 * the panel. Without permission, the two modify buttons are greyed and disabled. Leaving the guild
 * goes through a confirmation tip before GuildMode.LeaveGuild is called.
 */
namespace Com.Game.Module.Guild
{
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using Com.Game.Module.Chat;
    using Proto;
    using System;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// XLua's Hotfix attribute lets Lua patches replace this class's methods at runtime.
    /// </summary>
    [Hotfix]
    public class GuildManageView : BaseView<GuildManageView>
    {
        private Button btnClose;
        private Button btnOtherGuild;
        private Button btnQuitGuild;
        private Button btnMobaiReward;
        private Button btnApplyGuild;
        private Button btnGuildLog;
        private Button btn_mail;
        private Button btnModifySureMenxun;
        private Button btnModifySureCondition;
        private UISprite hhhd_ApplyGuild;
        private UIInput inpMenxun;
        private UILabel labMobaiedTime;
        private UILabel labMobaiedReward;
        /// <summary>
        /// Recruit types shown by the type label; SetText wraps between 1 and 3, and only
        /// ACCEPT_TYPE_ALL is sent as auto-accept.
        /// </summary>
        public const int ACCEPT_TYPE_ALL = 1;
        public const int ACCEPT_TYPE_NEED_AUTH = 2;
        public const int ACCEPT_TYPE_FORBIDDEN = 3;
        private UILabel guildType;
        private UILabel levelLimit;
        private Button btnNextLevel;
        private Button btnPreLevel;
        private Button btnNextType;
        private Button btnPreType;
        /// <summary>
        /// Read from the guild's data as the view fills, then changed by the arrow buttons and SetText.
        /// </summary>
        private int curGuildType;
        /// <summary>
        /// Level limit for joining; SetText clamps it to 20..100 before it is shown or cast to byte
        /// for sending.
        /// </summary>
        private int curLevelLimit;
        /// <summary>
        /// Confirmation dialog for leaving the guild, hidden at the end of Init until the leave
        /// button shows it.
        /// </summary>
        private GameObject quitGuildTip;
        private Button btnQuitGuild1;
        private Button btnQuitGuild2;
        private Button btnQuitGuildSure;

        public GuildManageView()
        {
        }

        protected override void Init()
        {
            btnOtherGuild = this.FindInChild<Button>("qita/btn_other");
            btnQuitGuild = this.FindInChild<Button>("qita/btn_tuichu");
            btnMobaiReward = this.FindInChild<Button>("mobai/btn_reward");
            btnApplyGuild = this.FindInChild<Button>("qita/btn_apply");
            btnGuildLog = this.FindInChild<Button>("qita/btn_log");
            hhhd_ApplyGuild = this.FindInChild<UISprite>("qita/btn_apply/hhhd");
            btnClose = this.FindInChild<Button>("btn_close");
            btn_mail = this.FindInChild<Button>("qita/btn_mail");
            btnModifySureMenxun = this.FindInChild<Button>("xiugai-menxun/btn_modify");
            btnModifySureCondition = this.FindInChild<Button>("shezhi/btn_modify");
            inpMenxun = this.FindInChild<UIInput>("xiugai-menxun/inp_menxun");
            // Caps the notice label at three lines; newlines are still stripped from the text
            // before it is sent.
            inpMenxun.label.maxLineCount = 3;
            btnModifySureMenxun.onClick = ModifySureOnClick;
            labMobaiedTime = this.FindInChild<UILabel>("mobai/time");
            labMobaiedReward = this.FindInChild<UILabel>("mobai/reward");
            guildType = this.FindInChild<UILabel>("shezhi/zplx/label");
            levelLimit = this.FindInChild<UILabel>("shezhi/djxz/label");
            btnNextLevel = this.FindInChild<Button>("shezhi/djxz/btn_next");
            btnPreLevel = this.FindInChild<Button>("shezhi/djxz/btn_pre");
            btnNextType = this.FindInChild<Button>("shezhi/zplx/btn_next");
            btnPreType = this.FindInChild<Button>("shezhi/zplx/btn_pre");
            btnModifySureCondition.onClick = ModifySetOnClick;
            btnNextLevel.onClick = NextLevelOnClick;
            btnPreLevel.onClick = PreLevelOnClick;
            btnNextType.onClick = NextTypeOnClick;
            btnPreType.onClick = PreTypeOnClick;
            quitGuildTip = FindChild("tuichu");
            btnQuitGuild1 = this.FindInChild<Button>("tuichu/content/btn_cancel");
            btnQuitGuild2 = this.FindInChild<Button>("tuichu/btn_return");
            btnQuitGuildSure = this.FindInChild<Button>("tuichu/content/btn_sure");
            // Both the cancel and return buttons only hide the confirmation; neither leaves the
            // guild.
            btnQuitGuild1.onClick = btnQuitGuild2.onClick = QuitGuildOnClick;
            btnQuitGuildSure.onClick = QuitGuildSureOnClick;
            quitGuildTip.SetActive(false);
            // OtherGuildView takes the "zplb" child of this panel as its game object, so it lives
            // inside this panel, and HandleAfterOpenView closes it on each open.
            Singleton<OtherGuildView>.Instance.gameObject = FindChild("zplb");
            btnOtherGuild.onClick = OtherGuildOnClick;
            btnQuitGuild.onClick = LeaveOnClick;
            btnMobaiReward.onClick = MobaiRewardOnClick;
            btnApplyGuild.onClick = ApplyGuildOnClick;
            btnGuildLog.onClick = GuildLogOnClick;
            btnClose.onClick = CloseOnClick;
            btn_mail.onClick = OnMailClick;
        }

        private void OnMailClick(GameObject go)
        {
        }

        /// <summary>
        /// Type wraps around while level clamps: pressing next at type 3 gives 4, which becomes 1,
        /// but pressing next at level 100 gives 101, which stays 100. The type label text comes
        /// from the key "Guild.AceeptType" plus the number, for example "Guild.AceeptType2".
        /// </summary>
        private void SetText()
        {
            if (curGuildType > ACCEPT_TYPE_FORBIDDEN)
            {
                curGuildType = ACCEPT_TYPE_ALL;
            }
            if (curGuildType < ACCEPT_TYPE_ALL)
            {
                curGuildType = ACCEPT_TYPE_FORBIDDEN;
            }
            if (curLevelLimit < 20)
            {
                curLevelLimit = 20;
            }
            if (curLevelLimit > 100)
            {
                curLevelLimit = 100;
            }
            guildType.text = LanguageManager.GetWord("Guild.AceeptType" + curGuildType);
            levelLimit.text = curLevelLimit.ToString();
        }

        /// <summary>
        /// Each arrow changes its value by one and relies on SetText to keep it in range; nothing
        /// reaches the server until the modify button is pressed.
        /// </summary>
        private void NextLevelOnClick(GameObject go)
        {
            curLevelLimit++;
            SetText();
        }

        private void PreLevelOnClick(GameObject go)
        {
            curLevelLimit--;
            SetText();
        }

        private void NextTypeOnClick(GameObject go)
        {
            curGuildType++;
            SetText();
        }

        private void PreTypeOnClick(GameObject go)
        {
            curGuildType--;
            SetText();
        }

        /// <summary>
        /// Re-clamps the current values and sends them as the guild's settings (31_17), then shows
        /// the success message. 31_17 holds only the auto-accept flag, so review and forbidden
        /// both go as 0. Nothing is sent or shown while the guild record is missing.
        /// </summary>
        private void ModifySetOnClick(GameObject go)
        {
            // Permission is checked first; without it only the refusal message is shown and the
            // stored record is left alone.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                if (item != null && item.info != null)
                {
                    SetText();
                    // SetText has just clamped the limit to 20..100, so the byte cast keeps its
                    // value.
                    item.other.lvlLimit = (byte)curLevelLimit;
                    // The record itself is updated before the request is sent, so the panel and
                    // GuildMode's cache show the new values at once.
                    item.other.autoAcceptStudent = (byte)(curGuildType == ACCEPT_TYPE_ALL ? 1 : 0);
                    Singleton<GuildMode>.Instance.ModifySetting(item.other.lvlLimit, item.other.autoAcceptStudent);
                    MessageManager.Show(LanguageManager.GetWord("GuildManageView_100"), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_200"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Two handlers are added to the same event; CancelUpdateHandler removes them with
        /// delegates to the same methods, which compare equal, so the two calls must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(UpdateMyGuildVerifyListHandle);
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(UpdateRewardHandle);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateMyGuildVerifyListHandle);
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateRewardHandle);
        }

        private void UpdateMyGuildVerifyListHandle(object sender, int type)
        {
            // Only verify-list updates refresh the panel; all other update types are ignored here.
            if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
            {
                UpdateMyGuildVerifyList();
            }
        }

        private void UpdateRewardHandle(object sender, int type)
        {
        }

        private void UpdateMyGuildVerifyList()
        {
            // The worship count is appended to the localised prefix as is, with no formatting.
            labMobaiedTime.text = LanguageManager.GetWord("GuildManageView_300") + Singleton<GuildMode>.Instance.worshipedTime;
            labMobaiedReward.text = Singleton<GuildMode>.Instance.worshipReward.ToString();
            // The red dot on the apply button shows only for players with permission while the
            // verify list has entries.
            NGUITools.SetActive(hhhd_ApplyGuild, Singleton<GuildMode>.Instance.CheckPermission() && Singleton<GuildMode>.Instance.VerifyList.Count > 0);
            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (item != null && item.info != null)
            {
                // Loading the notice and the settings overwrites any unsaved text in the input box and
                // any unsaved steps of the arrows. Auto-accept (1) is the type that lets anyone join.
                inpMenxun.text = item.info.notice;
                curLevelLimit = item.other.lvlLimit;
                // Any flag other than 1 loads as need-auth, so the forbidden type is never read
                // from the record and can only be reached with the arrows.
                curGuildType = item.other.autoAcceptStudent == 1 ? ACCEPT_TYPE_ALL : ACCEPT_TYPE_NEED_AUTH;
                SetText();
            }
        }

        private void LeaveOnClick(GameObject go)
        {
            // The leave button only opens the confirmation; leaving happens in
            // QuitGuildSureOnClick.
            quitGuildTip.SetActive(true);
        }

        private void QuitGuildOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
        }

        private void QuitGuildSureOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
            LeaveGuild();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void ModifySureOnClick(GameObject go)
        {
            // The notice is read from the input's label and trimmed, then checked against the chat
            // filter before newlines are removed.
            string notice = inpMenxun.label.text.Trim();
            if (Singleton<ChatView>.Instance.ContainsFilter(notice))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            notice = notice.Replace("\n", string.Empty);
            // Length is counted after newlines are removed, so "ab\ncd" counts as 4; anything over
            // 20 characters is rejected.
            if (notice.Length > 20)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_500"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Permission is checked last, so filter and length messages appear even for players
            // without permission.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.ModifyGuildNotice(notice);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_600"), MessageManager.ShowType.NORMAL);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Closing the other-guild sub-panel first makes the panel open on its own content, and
            // the refill below loads the current notice and settings.
            Singleton<OtherGuildView>.Instance.CloseView();
            UpdateMyGuildVerifyList();
            bool hasPermission = Singleton<GuildMode>.Instance.CheckPermission();
            // Buttons are greyed and disabled together; the click handlers still check permission
            // themselves.
            Color color = hasPermission ? Color.white : Color.gray;
            btnModifySureCondition.label.color = color;
            btnModifySureMenxun.label.color = color;
            NGUITools.SetButtonEnabled(btnModifySureMenxun, hasPermission);
            NGUITools.SetButtonEnabled(btnModifySureCondition, hasPermission);
        }

        private void LeaveGuild()
        {
            Singleton<GuildMode>.Instance.LeaveGuild();
        }

        private void OtherGuildOnClick(GameObject go)
        {
            Singleton<OtherGuildView>.Instance.OpenView();
        }

        private void SettingOnClick(GameObject go)
        {
            if (!Singleton<GuildMode>.Instance.CheckPermission())
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_700"), MessageManager.ShowType.NORMAL);
            }
        }

        private void MobaiRewardOnClick(GameObject go)
        {
            // Sends the worship reward request; this view shows the reward only through the
            // verify-list refresh.
            Singleton<GuildMode>.Instance.GetMobaiReward();
        }

        private void ApplyGuildOnClick(GameObject go)
        {
            if (!Singleton<GuildMode>.Instance.CheckPermission())
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_800"), MessageManager.ShowType.NORMAL);
            }
        }

        private void GuildLogOnClick(GameObject go)
        {
        }

        public override string url
        {
            get
            {
                // Same asset bundle as GuildMemberManageView.
                return "UI/Guild/GuildMemberManage.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
