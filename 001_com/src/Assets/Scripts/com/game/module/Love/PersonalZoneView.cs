/*
 * Runs a player's personal zone page: profile numbers, lover title, signature, sex, constellation,
 * avatar and a paged message board with animated emotes. Opening the view clears the shared
 * message list and asks LoveControl for the zone info and the first message page. The view stays
 * hidden behind a waiting screen until both replies arrive through the LoveMode update events.
 * Later events with a code and a parameter patch single fields in place. Sex and constellation
 * choices are only held locally and are sent when the view closes or when the constellation picker
 * closes.
 */
using com.game.module.SkillViewNew;
using com.game.module.test;
using com.game.module.Love;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.game.consts;
using com.game.module.RoleReborn;

namespace Assets.Scripts.com.game.module.Love
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class PersonalZoneView : BaseView<PersonalZoneView>
    {
        private UILabel labelPopularity;
        private UILabel labelFlower;
        private UILabel labelGift;
        private UILabel labelFight;
        private UILabel labelLv;
        private UILabel labelFaction;
        private UILabel labelTitle;
        private UILabel labelBeforeName;
        private UILabel labelName;
        private UILabel labelTitleName;
        private UILabel labelSex;
        private GameObject goSexTog;
        private GameObject goI;
        private GameObject goOther;
        private GameObject goMsgInput;
        private GameObject goFace;
        private GameObject roleDisplay;
        private GameObject goFlowerTips;
        private GameObject goPopularityTips;
        private GameObject goGiftTips;
        private GameObject goNoMsg;
        private GameObject RoleAvatarGO;
        private UIInput inputMsg;
        private UIInput inputSign;
        private Button btn_AvatarOption;
        private Button btn_AvatarReturn;
        private global::com.game.module.main.HeadSpriteIcon roleAvatarImg;
        /// <summary>
        /// Emote ids that may follow a slash in message text; the keys are the child names under
        /// the emote package, filled in initFaces.
        /// </summary>
        private Dictionary<string, bool> dicFace = new Dictionary<string, bool>();
        /// <summary>
        /// Emote sprites currently shown in messages; Update steps their animation frames, and
        /// updateMsg empties the list before replaceFace adds them again.
        /// </summary>
        private List<UISprite> spFaces = new List<UISprite>();
        private SpinWithMouse swm;
        private Com.Game.Module.Role.RoleDisplay role;
        private ulong roleId;
        private string roleName;
        private byte loveState;
        private UIGrid gridMsg;
        private UIScrollView svMsg;
        /// <summary>
        /// Pool of message rows; entry 0 is the row built from "messages/0" and is the clone
        /// template for every extra row.
        /// </summary>
        private List<MsgItem> listMsgItems = new List<MsgItem>();
        /// <summary>
        /// Start local y of the message scroll view, the base of the next-page threshold in
        /// onDragProcess.
        /// </summary>
        private float svMsgY;
        private float itemH;
        /// <summary>
        /// True while a next-page request is pending; it blocks repeat requests until updateMsg
        /// clears it.
        /// </summary>
        private bool isGetMsg;
        private Button btnAddFri;
        private Button btnSayLove;
        private Button btnFlower;
        private Button btnLike;
        private Button btnGiftAdd;
        private Button btnManager;
        public Button btnHome;
        private UISprite hhhdHome;
        /// <summary>
        /// Frame counter for Update, used to step emote animations once every 5 frames.
        /// </summary>
        private uint updateFrame;
        private UISprite spVip;
        private ulong loveId;
        /// <summary>
        /// isInfoGet and isMsgGet record which of the two opening replies has arrived; setVisible
        /// shows the page only when both are true.
        /// </summary>
        private bool isInfoGet;
        private bool isMsgGet;
        private UIToggle togMale;
        private UIToggle togFemale;
        /// <summary>
        /// selectSex is the sex picked with the toggles and curSex is the value from the server;
        /// HandleBeforeCloseView compares the two.
        /// </summary>
        private LoveMode.ZoneSex selectSex;
        private LoveMode.ZoneSex curSex;
        private UILabel lbl_constName;
        private GameObject constBg;
        private GameObject constView;
        private GameObject xz;
        private Button btn_constSelect;
        private Button btn_constClose;
        private UIGrid constGrid;
        private bool openOrCloseConstView = false;
        /// <summary>
        /// Display names of the 12 constellations; an index into this array, kept as a string, is
        /// what the server sends and receives.
        /// </summary>
        private string[] constellationes = new string[] { LanguageManager.GetWord("PersonalZoneView_1100"), LanguageManager.GetWord("PersonalZoneView_1200"), LanguageManager.GetWord("PersonalZoneView_1300"), LanguageManager.GetWord("PersonalZoneView_1400"), LanguageManager.GetWord("PersonalZoneView_1500"), LanguageManager.GetWord("PersonalZoneView_1600"), LanguageManager.GetWord("PersonalZoneView_1700"), LanguageManager.GetWord("PersonalZoneView_1800"), LanguageManager.GetWord("PersonalZoneView_1900"), LanguageManager.GetWord("PersonalZoneView_2000"), LanguageManager.GetWord("PersonalZoneView_2100"), LanguageManager.GetWord("PersonalZoneView_2200") };
        private UIToggle[] consteToges = new UIToggle[12];
        private GameObject goBeforeNameView;
        private UILabel labelBeforeNames;
        private ManagerMode mode;
        private bool isFriLimit;
        private UIPanel parentPanel;
        private Proto.ZoneInfoMsg_76_1 zoneInfoMsg;
        /// <summary>
        /// Index of the chosen constellation as a decimal string, such as "3" for the fourth entry
        /// of constellationes.
        /// </summary>
        private string curConstName = string.Empty;

        public PersonalZoneView()
        {
        }

        public override string url
        {
            get
            {

                return "UI/Love/PersonalZoneView.assetbundle";


            }
        }

        public override bool isDestroy
        {
            get
            {

                return true;


            }
        }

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

        /// <summary>
        /// Init parents the view under parentPanel, so one of the OpenView overloads taking a panel
        /// must have set it before the view is first built.
        /// </summary>
        protected override void Init()
        {
            Vector3 vector;

            gameObject.transform.parent = parentPanel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;

            // The emote button only opens the emote panel; initFaces wires the emote clicks that
            // fill the input.
            this.FindInChild<Button>("messageInput/btnFace").onClick = delegate (GameObject o)
            {
                this.goFace.SetActive(true);
            };
            this.FindInChild<Button>("messageInput/btnMessage").onClick = new UIWidgetContainer.VoidDelegate(this.onBtnMsg);
            // Leaving message input restores the own/other button sets through resetWho and shows
            // the avatar again.
            this.FindInChild<Button>("messageInput/btnReturn").onClick = delegate (GameObject go)
            {
                this.resetWho();
                this.UpdateAvatar();
            };
            this.FindInChild<Button>("Other/btnMessage").onClick = new UIWidgetContainer.VoidDelegate(this.showInputMsg);
            this.btnAddFri = this.FindInChild<Button>("Other/Other/btnAddFri");
            this.btnAddFri.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.btnAddFri.onClick = delegate (GameObject o)
            {
                Singleton<Com.Game.Module.Friend.FriendControl>.Instance.SendFriendAskInfo(this.roleId);
            };
            this.btnSayLove = this.FindInChild<Button>("Other/Other/btnSayLove");
            this.btnSayLove.SetActive(false);
            this.btnLike = this.FindInChild<Button>("Other/Other/btnLike");
            this.btnLike.onClick = delegate (GameObject o)
            {
                // The waiting view is opened with the like button before the like request is sent.
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[]
                {
                    this.btnLike
                });
                Singleton<LoveControl>.Instance.Like(this.roleId);
            };
            this.btnFlower = this.FindInChild<Button>("Other/Other/btnFlower");
            this.btnFlower.transform.localPosition = new Vector3(250f, 0f, 0f);
            // Sending flowers closes LoveView first and then opens the flower view for the zone's
            // owner.
            this.FindInChild<Button>("Other/Other/btnFlower").onClick = delegate (GameObject o)
            {
                Singleton<LoveView>.Instance.CloseView();
                Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(this.roleId);
            };
            this.FindInChild<Button>("I/btnMessage").onClick = new UIWidgetContainer.VoidDelegate(this.showInputMsg);
            this.FindInChild<Button>("I/btnShake").onClick = delegate (GameObject o)
            {
                Singleton<ShakeView>.Instance.OpenView();
            };
            this.FindInChild<Button>("I/btnShow").onClick = new UIWidgetContainer.VoidDelegate(this.onShow);
            this.btnHome = this.FindInChild<Button>("I/btnHome");
            this.btnHome.onClick = new UIWidgetContainer.VoidDelegate(this.onHomeClick);
            this.hhhdHome = NGUITools.FindInChild<UISprite>(this.btnHome.gameObject, "red");
            this.btnManager = this.FindInChild<Button>("I/btnManager");
            this.btnManager.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnManager);
            this.btnGiftAdd = this.FindInChild<Button>("btnGiftAdd");
            this.btnGiftAdd.onClick = new UIWidgetContainer.VoidDelegate(this.onGiftAddClick);
            this.labelPopularity = this.FindInChild<UILabel>("popularity");
            this.labelFlower = this.FindInChild<UILabel>("flower");
            this.labelGift = this.FindInChild<UILabel>("gift");
            this.labelFight = this.FindInChild<UILabel>("fight");
            this.labelLv = this.FindInChild<UILabel>("lv");
            this.labelFaction = this.FindInChild<UILabel>("faction");
            this.labelTitle = this.FindInChild<UILabel>("title");
            this.labelTitleName = this.FindInChild<UILabel>("titleName");
            this.labelBeforeName = this.FindInChild<UILabel>("beforeName");
            // The former-name popup opens only when the label has text.
            this.FindInChild<UIWidgetContainer>("beforeName").onClick = delegate (GameObject o)
            {
                bool flag = !string.IsNullOrEmpty(this.labelBeforeName.text);
                if (flag)
                {
                    this.goBeforeNameView.SetActive(true);
                }
            };
            this.goSexTog = this.FindChild("sexTog");
            this.labelSex = this.FindInChild<UILabel>("sex");
            this.togMale = this.FindInChild<UIToggle>("sexTog/male");
            // Each sex toggle only records the choice; the request is sent in
            // HandleBeforeCloseView.
            this.togMale.onStateChange = delegate (bool b)
            {
                bool flag2 = b;
                if (flag2)
                {
                    this.setSex(LoveMode.ZoneSex.Male);
                }
            };
            this.togFemale = this.FindInChild<UIToggle>("sexTog/female");
            this.togFemale.onStateChange = delegate (bool b)
            {
                bool flag2 = b;
                if (flag2)
                {
                    this.setSex(LoveMode.ZoneSex.Female);
                }
            };
            this.goNoMsg = this.FindChild("noMsg");
            this.labelName = this.FindInChild<UILabel>("name");
            this.gridMsg = this.FindInChild<UIGrid>("messages");
            // Each message row's height; the grid's cell height is used to turn a row count into a
            // scroll offset.
            this.itemH = this.gridMsg.cellHeight;
            this.svMsg = this.FindInChild<UIScrollView>("messages");
            this.svMsg.onDragProcess = new UIScrollView.OnDragProcess(this.onDragProcess);
            // The scroll view and the grid share the "messages" object, so the scroll view's child
            // count is also the number of pooled rows.
            this.svMsgY = (vector = this.svMsg.gameObject.transform.localPosition).y;
            this.goI = this.FindChild("I");
            this.goOther = this.FindChild("Other");
            this.goMsgInput = this.FindChild("messageInput");
            this.goFace = this.FindChild("bq");
            this.goFace.SetActive(false);
            this.spVip = this.FindInChild<UISprite>("vip");
            // In TW_CHECK mode the VIP icon is hidden.
            bool flag = GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK;
            if (flag)
            {
                NGUITools.SetActive(this.spVip, false);
            }
            this.inputMsg = this.FindInChild<UIInput>("messageInput/input");
            this.inputSign = this.FindInChild<UIInput>("signInput");
            // The signature is sent when the input is submitted, not on each keystroke.
            EventDelegate.Add(this.inputSign.onSubmit, new EventDelegate.Callback(this.onSign));
            this.RoleAvatarGO = this.FindChild("RoleAvatar");
            this.swm = this.FindInChild<SpinWithMouse>("RoleAvatar/roleDisplay");
            this.roleDisplay = this.FindChild("RoleAvatar/roleDisplay");
            this.goPopularityTips = this.FindChild("popularityTips");
            this.goPopularityTips.SetActive(false);
            // Each tip panel is shown only while its icon is held down, since onPress passes the
            // pressed state straight to SetActive.
            this.FindInChild<UIWidgetContainer>("popularityIcon").onPress = delegate (GameObject a, bool b)
            {
                this.goPopularityTips.SetActive(b);
            };
            this.goFlowerTips = this.FindChild("flowerTips");
            this.goFlowerTips.SetActive(false);
            this.FindInChild<UIWidgetContainer>("flowerIcon").onPress = delegate (GameObject a, bool b)
            {
                this.goFlowerTips.SetActive(b);
            };
            this.goGiftTips = this.FindChild("giftTips");
            this.goGiftTips.SetActive(false);
            this.FindInChild<UIWidgetContainer>("giftIcon").onPress = delegate (GameObject a, bool b)
            {
                this.goGiftTips.SetActive(b);
            };
            // The row built from the scene's "messages/0" starts hidden and becomes pool entry 0.
            MsgItem msgItem = new MsgItem();
            msgItem.GameObject = this.FindChild("messages/0");
            msgItem.SetActive(false);
            this.listMsgItems.Add(msgItem);
            this.initFaces();
            this.role = new Com.Game.Module.Role.RoleDisplay();
            this.FindInChild<UIWidgetContainer>("title").onClick = new UIWidgetContainer.VoidDelegate(this.goLover);
            ViewManager.UnRegister(this);
            // Panels are stacked above parentPanel: page +1, messages +10, emote panel +11 and
            // +12, constellation picker +13, former-name popup +14, so every popup draws over the
            // message list.
            this.gameObject.GetComponent<UIPanel>().depth = this.parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(this.gameObject, "messages").depth = parentPanel.depth + 10;
            goFace.GetComponent<UIPanel>().depth = parentPanel.depth + 11;
            NGUITools.FindInChild<UIPanel>(goFace, "bq_package").depth = parentPanel.depth + 12;

            this.btn_AvatarOption = this.FindInChild<Button>("btn_AvatarOption");
            this.btn_AvatarOption.onClick = OnAvatarOptionClick;
            this.btn_AvatarOption.SetActive(true);
            this.btn_AvatarReturn = this.FindInChild<Button>("btn_AvatarReturn");
            this.btn_AvatarReturn.onClick = OnAvatarReturnClick;
            this.btn_AvatarReturn.SetActive(false);
            roleAvatarImg = NGUITools.AddMissingComponent<global::com.game.module.main.HeadSpriteIcon>(this.FindChild("RoleAvatarImg"));
            roleAvatarImg.gameObject.SetActive(false);

            goBeforeNameView = FindChild("beforeNameView");
            goBeforeNameView.SetActive(false);
            labelBeforeNames = this.FindInChild<UILabel>("beforeNameView/names");
            FindInChild<Button>("beforeNameView/btn_close").onClick = delegate (GameObject o)
            {
                goBeforeNameView.SetActive(false);
            };
            //星座选择
            constView = FindChild("constellationView");
            btn_constSelect = this.FindInChild<Button>("btn_constellation");
            // Flips the picker's open state and, before showing it, checks the toggle that matches
            // the current choice.
            btn_constSelect.onClick = delegate (GameObject go)
            {
                openOrCloseConstView = openOrCloseConstView ? false : true;
                updateConsteState(curConstName);
                constView.SetActive(openOrCloseConstView);
            };
            lbl_constName = this.FindInChild<UILabel>("constellationName");
            xz = FindChild("constellationView/Grid/xz0");
            xz.SetActive(false);
            constGrid = FindInChild<UIGrid>("constellationView/Grid");
            for (int i = 0; i < this.constellationes.Length; i++)
            {
                GameObject go = NGUITools.AddChild(constGrid.gameObject, xz);
                go.SetActive(true);
                go.name = i.ToString();
                NGUITools.FindInChild<UILabel>(go, "hh").text = constellationes[i];
                consteToges[i] = go.GetComponent<UIToggle>();
                UIToggle uIToggle = this.consteToges[i];
                uIToggle.onStateChange = (UIToggle.OnStateChange)System.Delegate.Combine(uIToggle.onStateChange, new UIToggle.OnStateChange(this.selectConstellation));
            }
            constGrid.Reposition();
            //星座确定
            FindInChild<Button>("constellationView/btn_close").onClick += closeConstellationView;
            FindInChild<UIWidgetContainer>("constellationView/bg").onClick += closeConstellationView;
            constView.SetActive(false);
            constView.GetComponent<UIPanel>().depth = this.parentPanel.depth + 13;
            goBeforeNameView.GetComponent<UIPanel>().depth = this.parentPanel.depth + 14;
        }

        /// <summary>
        /// The title opens the lover's zone by closing LoveView and reopening it on loveId; nothing
        /// happens when loveId is 0, which means no lover.
        /// </summary>
        private void goLover(GameObject go)
        {
            bool flag = loveId == 0uL;
            if (!flag)
            {
                Singleton<LoveView>.Instance.CloseView();
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone, loveId);
            }
        }

        private void setSex(LoveMode.ZoneSex zoneSex)
        {
            this.selectSex = zoneSex;
        }

        private void onSetCity()
        {
        }

        /// <summary>
        /// Showing off is limited to once every 5 seconds after LoveMode.SendTime. Guild members
        /// pick world or guild chat in a confirm dialog, and players without a guild always post to
        /// world chat.
        /// </summary>
        private void onShow(GameObject go)
        {
            bool flag = Time.time - Singleton<LoveMode>.Instance.SendTime > 5f;
            if (flag)
            {
                bool flag2 = global::com.game.vo.MeVo.instance.guildId > 0u;
                if (flag2)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("PersonalZoneView_100"), LanguageManager.GetWord("TrumpInfoView_1800"), delegate ()
                    {
                        show(Com.Game.Module.Chat.ChatType.World);
                    }, LanguageManager.GetWord("TrumpInfoView_1900"), delegate ()
                    {
                        show(Com.Game.Module.Chat.ChatType.Guild);
                    }, LanguageManager.GetWord("TrumpInfoView_1800"));
                }
                else
                {
                    show(Com.Game.Module.Chat.ChatType.World);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_2100"), MessageManager.ShowType.NORMAL);
            }
        }

        private void show(Com.Game.Module.Chat.ChatType type)
        {
            Singleton<LoveControl>.Instance.Show(type, 1);
        }

        /// <summary>
        /// Switches the board between normal and delete mode; setMode changes every pooled row and
        /// the button label.
        /// </summary>
        private void onBtnManager(GameObject go)
        {
            bool flag = this.mode == ManagerMode.Normal;
            if (flag)
            {
                this.setMode(ManagerMode.Manager);
            }
            else
            {
                this.setMode(ManagerMode.Normal);
            }
        }

        private void setMode(ManagerMode mode = ManagerMode.Normal)
        {
            this.mode = mode;
            bool flag = mode == ManagerMode.Normal;
            if (flag)
            {
                foreach (MsgItem current in this.listMsgItems)
                {
                    current.SetMode(MsgItem.Mode.Normal);
                }

                this.btnManager.label.text = LanguageManager.GetWord("PersonalZoneView_200");
            }
            else
            {
                foreach (MsgItem current2 in this.listMsgItems)
                {
                    current2.SetMode(MsgItem.Mode.Del);
                }

                this.btnManager.label.text = LanguageManager.GetWord("PersonalZoneView_300");
            }
        }

        /// <summary>
        /// Players with no partner (IsSingleDog) get a message instead of entering the love scene.
        /// </summary>
        private void onHomeClick(GameObject go)
        {
            bool isSingleDog = global::com.game.vo.MeVo.instance.IsSingleDog;
            if (isSingleDog)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_400"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                Singleton<LoveMode>.Instance.EnterLoveScene();
            }
        }

        /// <summary>
        /// Sends the sex only if the player picked one that differs from the server's value; a None
        /// selection is never sent.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            bool flag = this.selectSex != this.curSex && this.selectSex != LoveMode.ZoneSex.None;
            if (flag)
            {
                Singleton<LoveControl>.Instance.SetSex(this.selectSex);
            }
        }

        /// <summary>
        /// Players below level 40 only see a message. At level 40 and above, a quick-buy window
        /// priced with LoveMode's gift price opens, and the amount the player confirms is sent
        /// through AddGift.
        /// </summary>
        private void onGiftAddClick(GameObject go)
        {
            bool flag = global::com.game.vo.MeVo.instance.Level < 40u;
            if (flag)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_2700"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                QuickBuyVo value = new QuickBuyVo(LanguageManager.GetWord("PersonalZoneView_500"), (int)Singleton<LoveMode>.Instance.GetGiftPrice(), 10, 10, 100, StoreShopConst.MoneyType.Diam_Bind_First, LanguageManager.GetWord("PersonalZoneView_600"));
                Singleton<global::com.game.module.SkillViewNew.QuickBuyWindow>.Instance.OpenView(value, delegate (QuickBuyVo o)
                {
                    Singleton<LoveControl>.Instance.AddGift((uint)o.num);
                });
            }
        }

        /// <summary>
        /// Writing is refused only when isFriLimit is set, the zone belongs to someone else and
        /// that player is not a friend; otherwise both button sets are hidden and the input row is
        /// shown.
        /// </summary>
        private void showInputMsg(GameObject go)
        {
            bool flag = this.isFriLimit && this.roleId != MeVo.instance.Id && Singleton<Com.Game.Module.Friend.FriendMode>.Instance.findFriend(this.roleId) == null;
            if (flag)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_700"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                this.goI.SetActive(false);
                this.goOther.SetActive(false);
                this.goMsgInput.SetActive(true);
            }
        }

        /// <summary>
        /// Each OpenView overload sets roleId before base.OpenView. The overloads without a roleId
        /// use the local player, and only the two that take a panel change parentPanel.
        /// </summary>
        public override void OpenView()
        {
            this.roleId = MeVo.instance.Id;
            base.OpenView();
        }

        public void OpenView(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        public void OpenView(UIPanel parentPanel, ulong roleId)
        {
            this.roleId = roleId;
            this.parentPanel = parentPanel;
            base.OpenView();
        }

        public void OpenView(UIPanel parentPanel)
        {
            this.roleId = MeVo.instance.Id;
            this.parentPanel = parentPanel;
            base.OpenView();
        }

        /// <summary>
        /// Clears the shared message list and asks for the zone info and message page 1. The page
        /// is hidden only when neither reply has come yet; setVisible shows it once both have.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<LoveMode>.Instance.listMsg.Clear();
            Singleton<LoveControl>.Instance.GetInfo(this.roleId);
            Singleton<LoveControl>.Instance.GetMsg(this.roleId, 1);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            bool flag = !this.isMsgGet && !this.isInfoGet;
            if (flag)
            {
                gameObject.SetActive(false);
            }

            Singleton<LoveMode>.Instance.ZoneMsgTip = false;
        }

        /// <summary>
        /// Loads the next page when the list is dragged close to its end. The threshold is svMsgY +
        /// (rows − 5) × itemH; for example, with svMsgY 0, itemH 100 and 10 rows, the request
        /// starts once the view's local y reaches 500, which is five rows from the bottom.
        /// </summary>
        private void onDragProcess(Vector3 delta)
        {
            bool flag = this.isGetMsg;
            if (!flag)
            {
                int childCount = svMsg.transform.childCount;
                float num = this.svMsgY + (float)(childCount - 5) * this.itemH;
                bool flag2 = num <= this.svMsg.transform.localPosition.y;
                if (flag2)
                {
                    this.getNextMsg();
                }
            }
        }

        private void getNextMsg()
        {
            // Requests page + 1 only while pages remain; the page number is narrowed to a byte.
            bool flag = Singleton<LoveMode>.Instance.page < Singleton<LoveMode>.Instance.pageSum;
            if (flag)
            {
                this.isGetMsg = true;
                Singleton<LoveControl>.Instance.GetMsg(this.roleId, (byte)((int)Singleton<LoveMode>.Instance.page + 1));
            }
        }

        /// <summary>
        /// Empty input sends nothing; other text goes through the chat filter before sending, and
        /// the input is cleared afterward.
        /// </summary>
        private void onBtnMsg(GameObject go)
        {
            bool flag = !string.IsNullOrEmpty(this.inputMsg.value);
            if (flag)
            {
                string msg = Singleton<Com.Game.Module.Chat.ChatView>.Instance.FilterContent(this.inputMsg.value);
                Singleton<LoveControl>.Instance.Msg(this.roleId, msg);
                this.inputMsg.value = string.Empty;
            }
        }

        /// <summary>
        /// Listens to LoveMode for zone data and to RoleMode for avatar uploads;
        /// CancelUpdateHandler removes the same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<LoveMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<LoveMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
        }

        /// <summary>
        /// A message update redraws the board and marks the message half of the opening load as
        /// done.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            bool flag = sender == Singleton<LoveMode>.Instance && code == LoveMode.UPDATE_MESSAGE;
            if (flag)
            {
                this.updateMsg();
                this.isMsgGet = true;
                this.setVisible();
            }
        }

        /// <summary>
        /// Handles LoveMode codes: 0 full info, 2 popularity, 3 gift count, 4 signature, 7 deleted
        /// message id, 21 constellation index as a string, 22 sex. From RoleMode, only the avatar
        /// upload code is handled.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            bool flag = sender == Singleton<LoveMode>.Instance;
            if (flag)
            {
                bool flag2 = code == 0;
                if (flag2)
                {
                    this.updateInfo(param as Proto.ZoneInfoMsg_76_1);
                    this.isInfoGet = true;
                    this.setVisible();
                    return;
                }
                bool flag3 = code == 2;
                if (flag3)
                {
                    this.updatePopularity((uint)param);
                    return;
                }
                bool flag5 = code == 3;
                if (flag5)
                {
                    this.updateGift((uint)param);
                    return;
                }
                bool flag6 = code == 4;
                if (flag6)
                {
                    this.updateSign((string)param);
                    return;
                }
                bool flag9 = code == 7;
                if (flag9)
                {
                    this.delMsg((uint)param);
                    return;
                }
                bool flag10 = code == 21;
                if (flag10)
                {
                    // For a parameter of "3", the label shows constellationes[3] and "3" becomes
                    // the current choice.
                    this.lbl_constName.text = this.constellationes[int.Parse((string)param)];
                    this.curConstName = (string)param;
                    return;
                }
                bool flag11 = code == 22;
                if (flag11)
                {
                    LoveMode.ZoneSex zoneSex = (LoveMode.ZoneSex)param;
                    if (zoneSex == LoveMode.ZoneSex.Female)
                    {
                        this.togFemale.value = true;
                    }
                    else if (zoneSex == LoveMode.ZoneSex.Male)
                    {
                        this.togMale.value = true;
                    }
                    return;
                }
            }
            bool flag32 = sender == Singleton<Com.Game.Module.Role.RoleMode>.Instance;
            if (flag32)
            {
                bool flag33 = code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.Update_AVATAR_UPLOAD;
                if (flag33)
                {
                    this.UpdateAvatar();
                }
            }
        }

        /// <summary>
        /// Runs after each opening reply; only the second reply shows the page, refreshes the
        /// avatar and closes the waiting view.
        /// </summary>
        private void setVisible()
        {
            bool flag = this.isMsgGet && this.isInfoGet;
            if (flag)
            {
                this.gameObject.SetActive(true);
                this.UpdateAvatar();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Hides the row with the matching id and counts the rows still visible. With fewer than 4
        /// left the scroll position is reset, and with none the empty-board hint is shown.
        /// </summary>
        private void delMsg(uint msgId)
        {
            byte b = 0;
            foreach (MsgItem current in this.listMsgItems)
            {
                bool flag = current.id == msgId;
                if (flag)
                {
                    current.SetActive(false);
                }

                bool flag2 = current.GetActive();
                if (flag2)
                {
                    b += 1;
                }
            }

            this.gridMsg.Reposition();
            bool flag3 = b < 4;
            if (flag3)
            {
                this.svMsg.ResetPosition();
            }

            this.goNoMsg.SetActive(b <= 0);
        }

        private void updatePopularity(uint value)
        {
            this.labelPopularity.text = value.ToString();
        }

        private void updateGift(uint value)
        {
            this.labelGift.text = value.ToString();
        }

        /// <summary>
        /// On the player's own zone an empty signature does not overwrite the input; on another
        /// player's zone the value is always written.
        /// </summary>
        private void updateSign(string value)
        {
            bool flag = !string.IsNullOrEmpty(value) || this.roleId != MeVo.instance.Id;
            if (flag)
            {
                this.inputSign.value = value;
            }
        }

        private void onSign()
        {
            Singleton<LoveControl>.Instance.Sign(this.inputSign.value);
        }

        /// <summary>
        /// Fills every profile field from the zone info reply and keeps the reply for UpdateAvatar.
        /// The constellation label uses curConstName when one is set, and a default word when it is
        /// empty.
        /// </summary>
        private void updateInfo(Proto.ZoneInfoMsg_76_1 msg)
        {
            this.zoneInfoMsg = msg;
            this.labelName.text = msg.name;
            this.labelLv.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)msg.lvl);
            this.labelFaction.text = msg.guildName;
            this.labelFlower.text = msg.flower.ToString();
            this.updatePopularity(msg.hot);
            this.updateGift(msg.giftNum);
            LoveMode.ZoneSex sex = (LoveMode.ZoneSex)msg.sex;
            this.lbl_constName.text = string.IsNullOrEmpty(curConstName) ? LanguageManager.GetWord("PersonalZoneView_2300") : constellationes[int.Parse(curConstName)];
            // Sex values other than Male and Female show a third word and leave both toggles as
            // they are.
            bool flag10 = sex == LoveMode.ZoneSex.Male;
            if (flag10)
            {
                this.labelSex.text = LanguageManager.GetWord("PersonalZoneView_2400");
                this.togMale.value = true;
            }
            else
            {
                bool flag11 = sex == LoveMode.ZoneSex.Female;
                if (flag11)
                {
                    this.labelSex.text = LanguageManager.GetWord("PersonalZoneView_2500");
                    this.togFemale.value = true;
                }
                else
                {
                    this.labelSex.text = LanguageManager.GetWord("PersonalZoneView_2600");
                }
            }

            this.curSex = sex;
            // The reply names the partner but not whether they married: the player's own state is
            // known, another player's partner is called a lover.
            this.loveId = msg.loveId;
            this.loveState = (byte)(msg.loveId == 0uL ? LoveState.NoLover : msg.roleId == MeVo.instance.Id ? MeVo.instance.loveState : LoveState.Love);
            LoveState loveState = (LoveState)this.loveState;
            // With no lover, default title words are shown; otherwise LoveMode names the relation
            // and the title shows the lover's name.
            bool flag12 = loveState == LoveState.NoLover;
            if (flag12)
            {
                this.labelTitleName.text = LanguageManager.GetWord("PersonalZoneView_800");
                this.labelTitle.text = LanguageManager.GetWord("PersonalZoneView_900");
            }
            else
            {
                this.labelTitleName.text = Singleton<LoveMode>.Instance.GetLoveCallName(loveState);
                this.labelTitle.text = msg.loveName;
            }

            // resetWho runs after the info is stored so the button sets match whose zone this is.
            this.updateSign(msg.note);
            this.resetWho();
            this.UpdateAvatar();
        }
        /// <summary>
        /// Does nothing until zone info has arrived. On the player's own zone the local custom icon
        /// replaces the one in the reply, so a new upload shows at once. A custom icon hides the 3D
        /// avatar and shows the image. The switch-back button appears only for another player's
        /// custom icon outside TW_CHECK mode.
        /// </summary>
        private void UpdateAvatar()
        {
            if (zoneInfoMsg == null)
                return;

            if (zoneInfoMsg.roleId == MeVo.instance.Id)
                zoneInfoMsg.customIcon = MeVo.instance.custom_icon;

            bool isActive = !string.IsNullOrEmpty(zoneInfoMsg.customIcon);
            this.btn_AvatarReturn.SetActive(isActive && MeVo.instance.Id != zoneInfoMsg.roleId
                && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);

            RoleAvatarGO.SetActive(!isActive);
            if (isActive)
            {
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(this.roleId, zoneInfoMsg.job, zoneInfoMsg.customIcon, true);
            }
            else
            {
                roleAvatarImg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Swaps between the image and the 3D avatar. roleDisplay sits under RoleAvatarGO, so its
        /// activeInHierarchy follows the parent and the call flips RoleAvatarGO.
        /// </summary>
        void OnAvatarReturnClick(GameObject obj)
        {
            roleAvatarImg.gameObject.SetActive(!roleAvatarImg.gameObject.activeInHierarchy);
            RoleAvatarGO.SetActive(!roleDisplay.activeInHierarchy);
        }

        /// <summary>
        /// Choosing an avatar needs level 40 or VIP 2; the refusal message is formatted with those
        /// two numbers.
        /// </summary>
        void OnAvatarOptionClick(GameObject obj)
        {
            if (MeVo.instance.Level >= 40 || MeVo.instance.vip >= 2)
            {
                Singleton<global::com.game.module.takePhoto.AvatarSelectView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 40), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Disposes the role model and resets the load flags, the frame counter and both message
        /// lists. The row pool is emptied too, so entry 0, the clone template, must be added again
        /// by Init before messages are drawn.
        /// </summary>
        public override void Clear()
        {
            bool flag = this.role != null;
            if (flag)
            {
                this.role.Dispose();
                this.role = null;
            }

            this.isGetMsg = false;
            this.listMsgItems.Clear();
            this.updateFrame = 0u;
            Singleton<LoveMode>.Instance.listMsg.Clear();
            this.isInfoGet = false;
            this.isMsgGet = false;
            base.Clear();
        }

        /// <summary>
        /// Places a loaded model under roleDisplay: lowered by 80, turned 180 degrees around the
        /// vertical axis and scaled to 0.7. Its cloth collider is switched off and the spin control
        /// is aimed at it.
        /// </summary>
        private void roleLoadCallBack(GameObject go)
        {
            go.transform.parent = this.roleDisplay.transform;
            go.transform.localPosition = new Vector3(0f, -80f);
            go.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            go.transform.localScale *= 0.7f;
            this.role.GoCloth.GetComponent<BoxCollider>().enabled = false;
            this.swm.target = go.transform;
        }

        /// <summary>
        /// bySelf is true on the player's own zone. It turns on editing (signature, constellation,
        /// sex, gift add, avatar option) and hides the add-friend, message and other-player
        /// controls; the add-friend button is also hidden for existing friends.
        /// </summary>
        private void resetWho()
        {
            bool bySelf = this.roleId == MeVo.instance.Id;
            this.inputSign.enabled = bySelf;
            this.btn_constSelect.SetActive(bySelf);
            NGUITools.SetActive(this.labelSex, !bySelf);
            this.goI.SetActive(bySelf);
            this.goOther.SetActive(!bySelf);
            this.goMsgInput.SetActive(false);
            this.btnAddFri.SetActive(Singleton<Com.Game.Module.Friend.FriendMode>.Instance.findFriend(this.roleId) == null);
            this.btnGiftAdd.SetActive(bySelf);
            this.btn_AvatarOption.SetActive(bySelf && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            this.goSexTog.SetActive(bySelf);
            this.btn_AvatarReturn.SetActive(!bySelf);
        }

        /// <summary>
        /// Fits the row pool to LoveMode.listMsg. Extra rows are hidden, existing rows are reused
        /// and missing rows are cloned from entry 0. For example, with 3 rows and 5 messages, rows
        /// 0–2 are refilled and rows 3–4 cloned; with 5 rows and 2 messages, rows 2–4 are hidden.
        /// </summary>
        private void updateMsg()
        {
            this.setMode(ManagerMode.Normal);
            // spFaces is emptied because replaceFace adds the emote sprites of every redrawn row
            // again.
            this.spFaces.Clear();
            this.isGetMsg = false;
            List<PCustomDataType.PZoneMessage> listMsg = Singleton<LoveMode>.Instance.listMsg;
            int count = listMsg.Count;
            this.goNoMsg.SetActive(count <= 0);
            int count2 = this.listMsgItems.Count;
            int num = ((count > count2) ? count : count2);
            for (int i = 0; i < num; i++)
            {
                bool flag = i + 1 > count;
                if (flag)
                {
                    this.listMsgItems[i].SetActive(false);
                }
                else
                {
                    bool flag2 = i + 1 > count2;
                    if (flag2)
                    {
                        // The clone is made inside the grid so Reposition lays it out with the
                        // other rows.
                        GameObject gameObject = NGUITools.AddChild(this.gridMsg.gameObject, this.listMsgItems[0].GameObject);
                        MsgItem msgItem = new MsgItem();
                        msgItem.GameObject = gameObject;
                        this.listMsgItems.Add(msgItem);
                        msgItem.SetInfo(listMsg[i]);
                        msgItem.SetActive(true);
                        this.replaceFace(msgItem.LabelContent);
                    }
                    else
                    {
                        this.listMsgItems[i].SetActive(true);
                        this.listMsgItems[i].SetInfo(listMsg[i]);
                        this.replaceFace(this.listMsgItems[i].LabelContent);
                    }
                }
            }

            this.gridMsg.Reposition();
        }

        /// <summary>
        /// Closing the picker sends the choice only if it is a number below 12 and differs from
        /// LoveMode.constName; a choice the server already has is not sent again.
        /// </summary>
        private void closeConstellationView(GameObject go)
        {
            this.openOrCloseConstView = false;
            constView.SetActive(false);
            if (!string.IsNullOrEmpty(curConstName.Trim()) && int.Parse(curConstName) < 12 && curConstName != Singleton<LoveMode>.Instance.constName)
            {
                Singleton<LoveControl>.Instance.SetCity(curConstName);
            }
        }

        /// <summary>
        /// Only a toggle turning on counts. Its object name, set to the index at creation, picks
        /// the matching name for the label and for curConstName.
        /// </summary>
        private void selectConstellation(bool state)
        {
            if (state)
            {
                for (int i = 0; i < constellationes.Length; i++)
                {
                    if (i == int.Parse(UIToggle.current.name))
                    {
                        curConstName = i.ToString();
                        this.lbl_constName.text = constellationes[i];
                    }
                }
            }
        }

        /// <summary>
        /// Checks the toggle whose index string equals constName and stops at the first match;
        /// empty or out-of-range values leave the toggles unchanged.
        /// </summary>
        private void updateConsteState(string constName)
        {
            if (!string.IsNullOrEmpty(constName.Trim()) && int.Parse(constName) < 12)
            {
                for (int i = 0; i < constellationes.Length; i++)
                {
                    if (i.ToString() == constName)
                    {
                        consteToges[i].value = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each sprite under bq_package becomes a clickable emote from ChatAtlas. A click appends
        /// "/" and the sprite's name to the input and closes the panel, so clicking "001" adds
        /// "/001". Each name is also recorded in dicFace so replaceFace can find it in messages.
        /// </summary>
        private void initFaces()
        {
            NGUITools.FindInChild<UIWidgetContainer>(this.goFace, "mask").onClick = delegate (GameObject p)
            {
                this.goFace.SetActive(false);
            };
            Transform faceTransform = NGUITools.FindInChild<Transform>(this.goFace, "bq_package");
            for (int i = 0; i < faceTransform.childCount; i++)
            {
                Transform childAtTransform = faceTransform.GetChild(i);
                childAtTransform.GetComponent<UISprite>().atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("ChatAtlas");
                childAtTransform.GetComponent<Button>().onClick = delegate (GameObject o)
                {
                    this.inputMsg.value = string.Concat(new object[]
                    {
                        this.inputMsg.value,
                        "/",
                        o.name
                    });
                    this.goFace.SetActive(false);
                };
                this.dicFace[childAtTransform.name] = true;
            }
        }

        public override void Update()
        {
            // The home button's red dot follows LoveMode.ShowLoveHomeTips every frame.
            NGUITools.SetActive(this.hhhdHome, (!Singleton<LoveMode>.Instance.ShowLoveHomeTips ? false : true));
            this.updateFrame += 1u;
            // Emote frames move on only every 5th frame.
            bool flag = this.updateFrame % 5u != 0u;
            if (!flag)
            {
                uint num = 0u;
                foreach (UISprite current in this.spFaces)
                {
                    // Sprite names have the form that setFace builds: "bq" and a 3-character id,
                    // then " (n)". Characters 0–4 are the id part and character 7 is the frame
                    // digit. For example, "bq001 (3)" becomes "bq001 (4)", and goes back to frame
                    // 1 once the count passes ChatMode's frame total for "bq001".
                    string spriteName = current.spriteName;
                    string text = spriteName.Substring(0, 5);
                    char value = spriteName[7];
                    num = uint.Parse(value.ToString());
                    num += 1u;
                    bool flag2 = (long)num > Singleton<Com.Game.Module.Chat.ChatMode>.Instance.emotionFrameDic[text];
                    if (flag2)
                    {
                        num = 1u;
                    }

                    current.spriteName = text + " (" + num + ")";
                }
            }
        }

        /// <summary>
        /// Finds every "/" followed by a known 3-character emote id in the rendered text, recording
        /// each id and the slash's index. With no emotes, all child sprites of the label are
        /// hidden. Otherwise each "/id" is replaced by 8 spaces and an emote sprite is placed over
        /// the gap. For "hi/001", the id is "001" at index 2, and its x is the printed width of
        /// "hi" plus 12 × fontScale.
        /// </summary>
        private void replaceFace(UILabel label)
        {
            string processedText = label.processedText;
            // fontScale and CalculatePrintedSize both read NGUIText's shared static settings.
            float fontScale = NGUIText.fontScale;
            List<string> list = new List<string>();
            List<int> list2 = new List<int>();
            for (int i = 0; i < processedText.Length; i++)
            {
                bool flag = processedText[i] == '/' && i + 3 < processedText.Length;
                if (flag)
                {
                    string text = processedText.Substring(i + 1, 3);
                    bool flag2 = this.dicFace.ContainsKey(text);
                    if (flag2)
                    {
                        list.Add(text);
                        list2.Add(i);
                    }
                }
            }

            bool flag3 = list.Count == 0;
            if (flag3)
            {
                for (int j = 0; j < label.transform.childCount; j++)
                {
                    label.transform.GetChild(j).gameObject.SetActive(false);
                }
            }
            else
            {
                foreach (string current in list)
                {
                    // Replace removes every copy of the same id at once, so a repeated emote is
                    // not replaced twice.
                    label.text = label.text.Replace("/" + current, "        ");
                }

                List<Vector2> list3 = new List<Vector2>();
                foreach (int current2 in list2)
                {
                    string text2 = processedText.Substring(0, current2);
                    Vector2 vector = NGUIText.CalculatePrintedSize(text2);
                    vector.x += (float)((int)(fontScale * 12f));
                    vector.y = 0f;
                    list3.Add(vector);
                }

                // Emote size is 28 × fontScale, rounded down to an integer.
                this.createFaces(label, list, list3, (int)(fontScale * 28f));
            }
        }

        /// <summary>
        /// Makes sure the label has a "face" sprite child to use as a template, then fits the
        /// label's children to the emote list. Extras are hidden, existing children are reused and
        /// missing ones are cloned. The child count is read after the template is made, so on the
        /// first call with two emotes the template serves emote 0 and one clone serves emote 1.
        /// </summary>
        private void createFaces(UILabel label, List<string> faceIds, List<Vector2> pos, int size)
        {
            Transform transform = label.transform;
            bool flag = NGUITools.FindChild(label.gameObject, "face") == null;
            if (flag)
            {
                GameObject gameObject = new GameObject("face", new Type[]
                {
                    typeof(UISprite)
                });
                gameObject.transform.parent = transform;
                gameObject.transform.localScale = Vector3.one;
            }

            UISprite component = NGUITools.FindChild(label.gameObject, "face").GetComponent<UISprite>();
            component.depth = label.depth + 1;
            component.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("ChatAtlas");
            this.ResetSpriteSize(component, size);
            int count = faceIds.Count;
            int transCount = transform.childCount;
            int num = ((count > transCount) ? count : transCount);
            for (int i = 0; i < num; i++)
            {
                bool flag2 = i + 1 > count;
                if (flag2)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    bool flag3 = i + 1 > transCount;
                    if (flag3)
                    {
                        GameObject gameObject2 = NGUITools.AddChild(label.gameObject, component.gameObject);
                        this.setFace(gameObject2, pos[i], faceIds[i]);
                    }
                    else
                    {
                        this.setFace(transform.GetChild(i).gameObject, pos[i], faceIds[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Each placed emote starts at frame 1 and joins spFaces so Update animates it.
        /// </summary>
        private void setFace(GameObject go, Vector2 pos, string faceId)
        {
            go.SetActive(true);
            go.transform.localPosition = pos;
            UISprite component = go.GetComponent<UISprite>();
            component.spriteName = "bq" + faceId + " (1)";
            this.spFaces.Add(component);
        }

        /// <summary>
        /// Makes the sprite a square of the given size: wide art is fixed by height, tall art by
        /// width. If the atlas has no data for the current sprite name, the size is left unchanged.
        /// </summary>
        private void ResetSpriteSize(UISprite sprite, int size)
        {
            UISpriteData sprite2 = sprite.atlas.GetSprite(sprite.spriteName);
            bool flag = sprite2 != null;
            if (flag)
            {
                bool flag2 = sprite2.width > sprite2.height;
                if (flag2)
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.aspectRatio = 1f;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1f;
                    sprite.width = size;
                }
            }
        }

        /// <summary>
        /// Normal shows messages as usual, and Manager puts every row in delete mode.
        /// </summary>
        private enum ManagerMode
        {
            Normal = 0,
            Manager = 1,
        }
    }
}
