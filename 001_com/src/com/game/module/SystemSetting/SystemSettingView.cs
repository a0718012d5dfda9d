/*
 * Settings panel for music, sound effects, hiding other players, main chat, four voice channels,
 * quality, the friend gift limit, account buttons, a password form and push notification switches.
 * Init finds the children, sets labels and button visibility by build and platform, and registers
 * toggle handlers. The handlers write each change straight into SystemSettingMode.
 * HandleAfterOpenView copies SystemSettingMode state back into the toggles. HandleBeforeCloseView
 * sends the friend limit, saves settings locally and commits any changed push settings. Push state
 * is a string of '1'/'0' characters, matched to toggles by the number in each toggle's name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.SystemSetting;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Debug = UnityEngine.Debug;
using com.game.Public.Confirm;
using LitJson;
using UnityEngine;
using com.game.consts;
using static com.game.Main;
using com.game.module.login;
using com.game.start;
using UnityEngine.Serialization;

namespace Com.Game.Module.SystemSetting
{

    public class SystemSettingView : BaseView<SystemSettingView>
    {
        private UIToggle togMusic; //背景音乐开关
        private UIToggle togAudio; //游戏音乐及音效开关
        private UIToggle togPlayer; // 隐藏其他玩家
        private UIToggle togChat; // 主界面聊天栏
        private UIToggle togVWorld; // 世界聊天语音开关
        private UIToggle togVGuild; // 公会聊天语音开关
        private UIToggle togVTeam; // 队伍聊天语音开关
        private UIToggle togVPrivate; // 私聊聊天语音开关
        private UIToggle togQuality0; // 智能
        private UIToggle togQuality1; // 极佳

        private UIToggle togFriLimit; // 禁止缘分中好友的赠送

        private UILabel labAccid; // 账号id
        private UILabel labVersion;
        private Button btnChangeAccount;
        private Button btnChangeRole;
        private Button btnCDKey;
        private Button btnCustomer; 
        private Button btnTwBind; 

        private GameObject passwordObj;
        private UIInput inpOldPsw;
        private UIInput inpNewPsw;
        private UIInput inpNewPsw1;
        private Button btnConfirmChgPsw;

        private GameObject objSet;
        private GameObject objPush;
        /// <summary>
        /// Last known push state, one '1' or '0' per push toggle. Empty means not loaded yet, which
        /// makes SetPushToggles fetch it from the server.
        /// </summary>
        private string pushSetting = string.Empty;
        /// <summary>
        /// Push toggles, taken from children of the "push" object whose names contain "ckb", in
        /// child order; CheckCommitPush builds its string in this same order.
        /// </summary>
        private List<UIToggle> pushSets = new List<UIToggle>();

        private UISprite diban;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            // Closing the password form only hides it; what was typed stays in the inputs.
            this.FindInChild<Button>("password/bg/btn_close").onClick =
                (GameObject go) =>
                {
                    this.passwordObj.SetActive(false);
                };
            this.labAccid = this.FindInChild<UILabel>("window/txt_userId");
            this.labVersion = this.FindInChild<UILabel>("window/txt_version");
            this.passwordObj = this.FindChild("password");
            this.passwordObj.SetActive(false);
            this.inpOldPsw = this.FindInChild<UIInput>("password/inp_oldpsw");
            this.inpNewPsw = this.FindInChild<UIInput>("password/inp_psw");
            this.inpNewPsw1 = this.FindInChild<UIInput>("password/inp_psw_confirm");
            this.togMusic = this.FindInChild<UIToggle>("window/chkMusic");
            this.togAudio = this.FindInChild<UIToggle>("window/chkAudio");
            this.togPlayer = this.FindInChild<UIToggle>("window/chkPlayer");
            this.togChat = this.FindInChild<UIToggle>("window/ckbOpenChat");
            this.togVWorld = this.FindInChild<UIToggle>("window/ckbWorldVoice");
            this.togVGuild = this.FindInChild<UIToggle>("window/ckbGuildVoice");
            this.togVTeam = this.FindInChild<UIToggle>("window/ckbTeamVoice");
            this.togVPrivate = this.FindInChild<UIToggle>("window/ckbPrivateVoice");
            this.togQuality0 = this.FindInChild<UIToggle>("window/ckbQuality_0");
            this.togQuality1 = this.FindInChild<UIToggle>("window/ckbQuality_1");

            this.togFriLimit = this.FindInChild<UIToggle>("window/ckbFriLimit");

            this.btnChangeAccount = this.FindInChild<Button>("window/BtnChangeAccount");
            this.btnChangeRole = this.FindInChild<Button>("window/BtnChangeRole");
            
            this.btnTwBind = this.FindInChild<Button>("window/BtnTwBind");

            this.btnChangeAccount.onClick = ChangeAccountOnClick;
            this.btnChangeRole.onClick = ChangeRoleOnClick;
            
            this.btnCustomer = this.FindInChild<Button>("window/btn_customer");
            this.btnConfirmChgPsw = this.FindInChild<Button>("password/btn_change");
        
            this.btnCustomer.onClick = CustomerOnClick;
            this.btnConfirmChgPsw.onClick = ConfirmChgPswOnClick;

            this.btnTwBind.onClick = TwBindOnClick;

            this.diban = this.FindInChild<UISprite>("window/diban");

            // From here on, every value change on these toggles writes through to
            // SystemSettingMode.
            this.togMusic.onChange.Add(new EventDelegate(this.MusicOnClick));
            this.togAudio.onChange.Add(new EventDelegate(this.AudioOnClick));
            this.togPlayer.onChange.Add(new EventDelegate(this.PlayerOnClick));
            this.togChat.onChange.Add(new EventDelegate(this.OpenChatOnClick));
            this.togVWorld.onChange.Add(new EventDelegate(this.WorldVoiceOnClick));
            this.togVGuild.onChange.Add(new EventDelegate(this.GuildVoiceOnClick));
            this.togVTeam.onChange.Add(new EventDelegate(this.TeamVoiceOnClick));
            this.togVPrivate.onChange.Add(new EventDelegate(this.PrivateVoiceOnClick));
            // The starting quality toggle is set before its handlers are added, so this first
            // assignment does not write GameQuality back.
            if (SystemSettingMode.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                this.togQuality0.value = true;
            }
            else
            {
                this.togQuality1.value = true;
            }
            this.togQuality0.onChange.Add(new EventDelegate(this.togQuality0Click));
            this.togQuality1.onChange.Add(new EventDelegate(this.togQuality1Click));

            // Runs before the build checks below, so those checks can replace the change-account
            // text that InitLabel sets.
            InitLabel();
            ShowChangeAccountBtn();

            if (GameConst.IsYingYongBao() || GameConst.IsIdPlayTw()) //应用宝和繁体版使用本地转换的换号按钮文本
            {
                this.btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView_400");
            }

            // In this build the bind button is enabled only while RoleMode reports that binding is
            // needed. In other builds the customer and bind buttons are hidden, and the
            // change-account button keeps the visibility that ShowChangeAccountBtn gave it.
            if (GameConst.IsIdPlayTw())
            {
                if (RoleMode.Instance.TwCheckNeedBind())
                {
                    this.btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_600");
                    this.btnTwBind.isEnabled = true;
                }
                else
                {
                    this.btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_700");
                    this.btnTwBind.isEnabled = false;
                }
                this.btnCustomer.SetActive(true);
                this.btnChangeAccount.SetActive(true);
                this.btnTwBind.SetActive(true);
            }
            else
            {
                this.btnCustomer.SetActive(false);
                this.btnTwBind.SetActive(false);
            }

            // Any exception from loading stored settings is ignored, so the rest of Init still
            // runs.
            try
            {
                SystemSettingMode.Instance.ReadSystemSettingFromLocal();
            }
            catch (Exception e)
            {
            }
            this.btnChangeRole.SetActive(false);
            this.objSet = this.FindChild("window");
            this.objPush = this.FindChild("push");
            // The push panel starts hidden; CheckCommitPush returns early while it stays inactive.
            this.objPush.SetActive(false);

            this.pushSets = new List<UIToggle>();
            for (int i = 0; i < this.objPush.transform.childCount; i++)
            {
                var child = this.objPush.transform.GetChild(i);
                if (child && child.gameObject.name.Contains("ckb"))
                {
                    this.pushSets.Add(child.gameObject.GetComponent<UIToggle>());
                }
            }

            // Cleared so the first SetPushToggles call fetches the state from the server.
            pushSetting = string.Empty;
        }

        /// <summary>
        /// Picks the change-account button's visibility. iOS uses an allow list of SDK types,
        /// Android uses a deny list plus two build checks, and every other platform hides the
        /// button. For example, Android with SDK type "000011" hides it, and iOS with "100007"
        /// shows it.
        /// </summary>
        private void ShowChangeAccountBtn()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (MySDKManager.SDKType == "100007"
                    || MySDKManager.SDKType == "100008"
                    || MySDKManager.SDKType == "100021"
                    || MySDKManager.SDKType == "100009"
                    || MySDKManager.SDKType == "100010"
                    || MySDKManager.SDKType == "100013")
                {
                    this.btnChangeAccount.SetActive(true);
                    Debug.Log("User center on.");
                }
                else
                {
                    this.btnChangeAccount.SetActive(false);
                    Debug.Log("User center off.");
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (MySDKManager.SDKType != "000011"
                    && MySDKManager.SDKType != "000064"
                    && MySDKManager.SDKType != "009999"
                    && MySDKManager.SDKType != "000013"
                    && MySDKManager.SDKType != "000018"
                    && MySDKManager.SDKType != "000104"
                    && MySDKManager.SDKType != "000026"
                    && MySDKManager.SDKType != "000019"
                    && MySDKManager.SDKType != "000017"
                    && MySDKManager.SDKType != "000016"
                    && MySDKManager.SDKType != "000015"
                    && MySDKManager.SDKType != "000501"
                    && MySDKManager.SDKType != "000502"
                    && GameConst.IsEngMob() == false
                    && MySDKManager.SDKType != "000014"
                    && GameConst.IsFantiVer() == false
                    )
                {
                    this.btnChangeAccount.SetActive(true);
                    Debug.Log("User center on.");
                }
                else
                {
                    this.btnChangeAccount.SetActive(false);
                    Debug.Log("User center off.");
                }
            }
            else
            {
                this.btnChangeAccount.SetActive(false);
                Debug.Log("User center off.");
            }

            // Checked last, so a debug start hides the button whatever the platform branches
            // decided.
            if (AppStart.IsDebug()==true)
            {
                this.btnChangeAccount.SetActive(false);
            }
        }

        void InitLabel()
        {
            this.togMusic.FindInChild<UILabel>("label").text
                = LanguageManager.GetWord("SystemSettingView.Music");
            this.togAudio.FindInChild<UILabel>("label").text
                = LanguageManager.GetWord("SystemSettingView.Audio");
            this.togPlayer.FindInChild<UILabel>("label").text
                = LanguageManager.GetWord("SystemSettingView.OtherPlayer");
            this.btnChangeAccount.label.text
                = LanguageManager.GetWord("SystemSettingView.ChangeAccount");
        }

		/// <summary>
		/// Requests the instance data, fills the account and version labels, then copies
		/// SystemSettingMode state into the toggles. Any non-zero volume shows as on.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
            SystemSettingMode.Instance.RequestMy_instance();
            ShowText();
		    // The player and chat toggles are the inverse of the stored "hide" flags.
		    this.togPlayer.value = !SystemSettingMode.Instance.HidePlayer;
            this.togAudio.value = (SystemSettingMode.Instance.EffectVolumn != 0);
            this.togMusic.value = (SystemSettingMode.Instance.SceneVolumn != 0);
            this.togChat.value = !SystemSettingMode.Instance.HideMainViewChat;
            this.togVWorld.value = SystemSettingMode.Instance.WorldVoice;
            this.togVGuild.value = SystemSettingMode.Instance.GuildVoice;
            this.togVTeam.value = SystemSettingMode.Instance.TeamVoice;
            this.togVPrivate.value = SystemSettingMode.Instance.PrivateVoice;
            this.togFriLimit.value = LoveMode.Instance.IsFriLimit;
            if (SystemSettingMode.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                this.togQuality0.value = true;
            }
            else
            {
                this.togQuality1.value = true;
            }
        }

        /// <summary>
        /// Sends the friend gift limit, saves settings locally, closes FenXianView, and then
        /// commits push settings if they changed.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            LoveControl.Instance.SetFriLimit(this.togFriLimit.value);
            SystemSettingMode.Instance.SaveSystemSettingToLocal();
            FenXianView.Instance.CloseView();
            CheckCommitPush();
        }

        /// <summary>
        /// One build opens the SDK login view, while the others open the SDK user center. In the
        /// YingYongBao build the Tencent login flag is also cleared.
        /// </summary>
        private void ChangeAccountOnClick(GameObject go)
        {
            if (GameConst.IsIdPlayTw())
            {
                AppNet.main.ShowSDKLoginView(true);
            }
            else
            {
                MySDKManager.SDKUserCenter();
            }

            if (GameConst.IsYingYongBao())
            {
                AppNet.main.TecentLogined = false;
            }
        }

        private void TwBindOnClick(GameObject go)
        {
            if (GameConst.IsIdPlayTw())
            {
                RoleMode.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
            }
        }

        private void ChangeRoleOnClick(GameObject go)
        {
            
        }

        private void CustomerOnClick(GameObject go)
        {
            MySDKManager.extFunc("CustomerService", string.Empty);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure with a tip: old password empty, either
        /// new field empty, then the two new values differing. The change API is called only when
        /// all three checks pass.
        /// </summary>
        private void ConfirmChgPswOnClick(GameObject go)
        {
            if (string.IsNullOrEmpty(this.inpOldPsw.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("old password is empty");
                return;
            }
            if (string.IsNullOrEmpty(this.inpNewPsw.value) || string.IsNullOrEmpty(this.inpNewPsw1.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
                return;
            }
            if ( this.inpNewPsw.value != this.inpNewPsw1.value)
            {
                EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
                return;
            }
            EngAndroidSDKManager.GetInstance().CallChgPswApi(this.inpOldPsw.value, this.inpNewPsw.value);
        }

        private void CDKeyOnClick(GameObject go)
        {
            com.game.module.LoginAward.CdKeyView.Instance.OpenView();
        }
        
        /// <summary>
        /// Switching on sets a fixed level of 50 and switching off sets 0, so an earlier non-zero
        /// level is not kept.
        /// </summary>
        private void MusicOnClick()
        {
    
            if (togMusic.value)
            {
                SystemSettingMode.Instance.SceneVolumn = 50;
            }
            else
            {
                SystemSettingMode.Instance.SceneVolumn = 0;
            }
        }
            

        private void WorldVoiceOnClick()
        {
           SystemSettingMode.Instance.WorldVoice = this.togVWorld.value;
        }

        private void GuildVoiceOnClick()
        {
            SystemSettingMode.Instance.GuildVoice = this.togVGuild.value;
        }

        private void TeamVoiceOnClick()
        {
            SystemSettingMode.Instance.TeamVoice = this.togVTeam.value;
        }

        private void PrivateVoiceOnClick()
        {
            SystemSettingMode.Instance.PrivateVoice = this.togVPrivate.value;
        }

        /// <summary>
        /// Only the toggle that turns on writes GameQuality, so the toggle turning off in the same
        /// switch does not overwrite it.
        /// </summary>
        private void togQuality0Click()
        {
            if (this.togQuality0.value)
            {
                SystemSettingMode.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_FILTER;
            }
        }
        private void togQuality1Click()
        {
            if (this.togQuality1.value)
            {
                SystemSettingMode.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_GOOD;
            }
        }
        /// <summary>
        /// Switching on sets a fixed effect level of 70 and switching off sets 0.
        /// </summary>
        private void AudioOnClick()
        {
            
            if (togAudio.value)
            {
                SystemSettingMode.Instance.EffectVolumn =  70;
            }
            else
            {
                SystemSettingMode.Instance.EffectVolumn = 0;
            }
        }

        /// <summary>
        /// Stored inverted: a checked toggle means other players are shown, so HidePlayer is false.
        /// </summary>
        private void PlayerOnClick()
        {
            SystemSettingMode.Instance.HidePlayer = !togPlayer.value;
        }

        private void OpenChatOnClick()
        {
            SystemSettingMode.Instance.HideMainViewChat = !togChat.value;
        }
        
        private void ShowText()
        {
            
             // Prefixes the localized captions to the player's id and to the local client version
             // string.
             this.labAccid.text = LanguageManager.GetWord("SystemSettingView.AccountId") + MeVo.instance.Id.ToString();
             this.labVersion.text = LanguageManager.GetWord("SystemSettingView_100") + ClientUpdate.localVersionStr;
        }

        #region 部队编号

        public void UpdateMyInstance()
        {
            var @by = SystemSettingMode.Instance.My_instance;
            var t = SystemSettingMode.Instance.getListNum(@by);
        }

        #endregion

        #region 推送设置
        /// <summary>
        /// Works in two phases. While pushSetting is empty, it shows the waiting view and posts the
        /// device id. The callback closes the waiting view and picks the state, then calls this
        /// method again; pushSetting is now set, so the second call fills the toggles.
        /// </summary>
        void SetPushToggles()
        {
            if (this.pushSetting == string.Empty)
            {
                WaitingView.Instance.OpenView(true, null);
                List<string> keys = new List<string>();
                List<string> values = new List<string>();
                keys.Add("imei");
                values.Add(GetPushDeviceId());

                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.GET_PUSH_SETTING_URL, keys, values,
                    (result) =>
                    {
                        WaitingView.Instance.CloseView();
                        JsonData msg = JsonMapper.ToObject(result);
                        // Falls back to the last saved state, or to eight '1' characters if
                        // nothing is saved, so every toggle numbered 1 to 8 reads as on.
                        pushSetting = PlayerPrefs.GetString("LastPushSetting", "11111111");
                        if (msg.IsObject)
                        {
                            // The server's "msg" replaces the fallback only when the reply is a
                            // JSON object with code 1.
                            int code = (int) msg["code"];
                            if (code == 1)
                            {
                                pushSetting = msg["msg"].ToString();
                            }
                        }
                        SetPushToggles();
                    }, 20), true);
                return;
            }

            // Each toggle takes its slot from its name. For "ckb3", index is 3 and it reads
            // pushSetting[2], so with "10100000" it is on. An index beyond the string's length
            // leaves the toggle off.
            for (int i = 0; i < pushSets.Count; i++)
            {
                var ckb = pushSets[i];
                int index = int.Parse(ckb.gameObject.name.Replace("ckb", string.Empty));
                ckb.value = (pushSetting.Length >= index && pushSetting[index - 1] == '1');
            }
        }
        /// <summary>
        /// Skips when there is no device id, such as in a debug start, or when the push panel is
        /// hidden. Otherwise it builds the current string and posts it only if it differs from
        /// pushSetting.
        /// </summary>
        void CheckCommitPush()
        {
            if (this.GetPushDeviceId() == string.Empty || !this.objPush.activeSelf)
            {
                return;
            }
            // Built in list order, so it matches the name-index mapping that SetPushToggles reads
            // only when the children are ordered ckb1, ckb2 and so on.
            var curSet = string.Empty;
            for (int i = 0; i < pushSets.Count; i++)
            {
                var ckb = pushSets[i];
                curSet += ckb.value ? "1" : "0";
            }
            if (curSet != pushSetting)
            {
                Debug.LogWarning("CheckCommitPush:" + this.pushSetting + "," + curSet);
                List<string> keys = new List<string>();
                List<string> values = new List<string>();
                keys.Add("setting");
                values.Add(curSet.ToString());
                keys.Add("imei");
                values.Add(GetPushDeviceId());
                keys.Add("channel");
                values.Add(MySDKManager.SDKType.ToString());
                // The new state is saved to prefs and to pushSetting before the request is sent.
                // The empty callback means the server's reply does not affect them.
                PlayerPrefs.SetString("LastPushSetting", curSet);
                pushSetting = curSet;
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.SET_PUSH_SETTING_URL, keys, values,
                    (result) =>
                    {
                    }, 20), true);
            }
        }

        /// <summary>
        /// Returns empty in a debug start, which stops CheckCommitPush; otherwise it returns the
        /// device's unique identifier.
        /// </summary>
        string GetPushDeviceId()
        {
            if (AppStart.IsDebug() == true)
            {
                return string.Empty;
            }

            return SystemInfo.deviceUniqueIdentifier;
        }
        #endregion

        private static LoginControl.RequestCommonAuthCallback gwp;
    }
}
