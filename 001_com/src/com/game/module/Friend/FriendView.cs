/*
 * Runs the friend and private-chat window: four tabs (friends, recent, revenge, add) swap the
 * title and the visible sub-view, a left list of FriendItem rows is built through ItemAsynCreater
 * from FriendMode.friendsList, PrivateChatMode.StrangerList or FriendMode.searchResultList, and
 * clicking a row resolves a TalkVo and fills the right panel with that role's info and chat
 * history. The OpenView overloads store the chat target (curTalkVo, issiliaoopen) or the add flag
 * before the base view opens. HandleAfterOpenView then turns one tab on, which leads to
 * OnToggleSelected, onBtnBackClick, updateFriendList and autoSelectFirstOne. After that, model
 * events arriving through DataUpdated rebuild the list or redraw messages, and curTalkVo is the
 * selection every button handler acts on.
 */
namespace Com.Game.Module.Friend
{
    using Assets.Scripts.com.game.module.Flower;
    using Assets.Scripts.com.game.module.Friend;
    using Assets.Scripts.com.game.module.Love;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.Waiting;
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.Public.UICommon;
    using com.game.manager;
    using com.game.module.Community;
    using com.game.module.main;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.sound;
    using com.game.utils;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class FriendView : ChatTopPanelView<FriendView>
    {
        private List<GameObject> friendGoList;
        /// <summary>
        /// Message bubbles cloned into the chat panel, in display order; ShowMsgs clears it on a
        /// full redraw and compares msgIndex with its count to decide between cloning a new bubble
        /// and reusing one.
        /// </summary>
        public List<GameObject> msgList = new List<GameObject>();
        private GameObject friendGridTemplete = null;
        private GameObject selectGo = null;
        /// <summary>
        /// Creates and owns the left list's row objects; its itemList is indexed by list position,
        /// and each row's GameObject name is parsed as a role id elsewhere in this class.
        /// </summary>
        private ItemAsynCreater itemCreater;
        private UIScrollView friendScrollView;
        private UIGrid friendGrid;
        private UIToggle togMyFriend;
        private UIToggle togStranger;
        private UIInput iptSearch;
        private UILabel txtNone;
        private Button btnSearch;
        private Button btnBack;
        private GameObject friendTips = null;
        private GameObject rencentTips = null;
        private GameObject noneGo;
        private GameObject applyTips;
        private UIPanel MsgPannel = null;
        private GameObject rightGo;
        private GameObject msgTemplateLeft = null;
        private GameObject msgTemplateRight = null;
        private GameObject timeTemplate = null;
        private UIScrollView chatScrollView;
        private UISprite headIcon;
        private UILabel txtLv;
        private UILabel txtName;
        private UILabel txtIntimate;
        private Button btnFriendAdd;
        private Button btnFriendDelete;
        private Button btn_personalZone;
        private Button btnHead;
        private Button btnIntimate;
        private Button btnSendFlower;
        private Button btnDivorce;
        private UIPanel FriendTipsPanel;
        private Button btn_send;
        private Button btn_biaoqing;
        private Button btn_sound;
        private Button btn_keyboard;
        private Button btn_record;
        public UIInput msgInput;
        /// <summary>
        /// Holds the local player's id after OpenView(ChatVo) and the flower target after
        /// onbtnSendFlower.
        /// </summary>
        private ulong roleId = 0L;
        private RevengeView revengeView;
        private AddFriendView addFriendView;
        private GameObject rightNoReborn;
        private UIToggle rencentTog;
        private UIToggle friendTog;
        private UIToggle revengeTog;
        private UIToggle addTog;
        private GameObject friendGo;
        private UILabel rightLvl;
        private UILabel rightReborn;
        private HeadSpriteIcon headIconImg;
        private UISprite hendPhoto;
        /// <summary>
        /// True while the left list shows search results instead of friends or strangers;
        /// setIsSearching keeps the back and search buttons in step with it.
        /// </summary>
        private bool isSearching;
        private UILabel txtTitle;
        /// <summary>
        /// Chat target passed in by OpenView(ChatBasicInfoReqMsg_10_10) and kept until its row is
        /// selected. While it is set, onFriendItemClick uses it instead of looking the row up, and
        /// the auto-select code picks its row by name rather than the first row.
        /// </summary>
        public TalkVo issiliaoopen = null;
        private bool isaddfriend;
        /// <summary>
        /// Together with _beginTime and _beginIndex, drives the staggered reveal in Update: while
        /// set, two more rows are shown every 0.3 seconds, starting at _beginIndex, until all
        /// friends are visible.
        /// </summary>
        private bool beginInit;
        private float _beginTime;
        private int _beginIndex;
        private bool _needScrollView;
        /// <summary>
        /// Time.time after which Update next asks PrivateChatMode to write the chat log, which
        /// happens every 15 seconds.
        /// </summary>
        private float nextLogTime;
        /// <summary>
        /// Time.time of the last stranger-info request; Update sends another one once 30 seconds
        /// have passed while the view is active.
        /// </summary>
        private float renStrangerTime;
        /// <summary>
        /// Server timestamp before which another role search is refused; set to now plus 3 whenever
        /// a search is sent.
        /// </summary>
        private int timeTemp;
        /// <summary>
        /// Set by the delete confirmation so that the next list rebuild keeps the scroll position
        /// and the FriendMode code 1 handler skips auto-selecting the first row; cleared on open
        /// and by that handler.
        /// </summary>
        private bool isdeletefriend;
        /// <summary>
        /// Last row clicked in the left list; the delete confirmation deselects this row's toggle.
        /// </summary>
        private GameObject deleteObj;
        /// <summary>
        /// Role id captured when the delete dialog opens, because the confirm callback clears
        /// curTalkVo before the request is built.
        /// </summary>
        private ulong deleteroleId = 0L;
        /// <summary>
        /// Role currently shown in the right panel; every action button and ShowMsgs read it, and
        /// it is null when nothing is selected.
        /// </summary>
        private TalkVo curTalkVo = null;
        /// <summary>
        /// Horizontal offset of incoming bubbles; outgoing bubbles use its negation, so with -215
        /// they sit at -215 and +215.
        /// </summary>
        private float nextPosX = -215f;
        /// <summary>
        /// Y where the next time label or bubble is placed; each one moves it down by that item's
        /// height.
        /// </summary>
        private float nextPosY = 0f;
        /// <summary>
        /// Y of the first item after a full redraw.
        /// </summary>
        private float startPosY = 123f;
        /// <summary>
        /// Summed height of all time labels and bubbles drawn since the last full redraw; compared
        /// against the panel's clip height to find how far content overflows.
        /// </summary>
        private float magTotalHeight;
        /// <summary>
        /// Count of records laid out since the last full redraw, incremented before each bubble is
        /// placed.
        /// </summary>
        private int msgIndex = 0;
        /// <summary>
        /// Timestamp of the record that last got a time label; 0 forces a label before the next
        /// record.
        /// </summary>
        private int lastTime = 0;

        /// <summary>
        /// Looks up every widget by path, wires the click, press and toggle callbacks, and hides
        /// the templates and tip markers, so it must run before any other member touches these
        /// fields.
        /// </summary>
        protected override void Init()
        {
            this.txtTitle = base.FindInChild<UILabel>("title/label", true);
            this.revengeView = new RevengeView();
            this.revengeView.buildView(base.FindChild("revenge", true));
            this.addFriendView = new AddFriendView();
            this.addFriendView.buildView(base.FindChild("addfriend", true));
            this.friendTog = base.FindInChild<UIToggle>("toggles/ckb_friend", true);
            this.revengeTog = base.FindInChild<UIToggle>("toggles/ckb_revenge", true);
            this.rencentTog = base.FindInChild<UIToggle>("toggles/ckb_rencent", true);
            this.addTog = base.FindInChild<UIToggle>("toggles/ckb_add", true);
            // All four tab toggles share one callback, which uses UIToggle.current to tell which
            // tab changed.
            this.addTog.onStateChange = this.friendTog.onStateChange = this.revengeTog.onStateChange = this.rencentTog.onStateChange = new UIToggle.OnStateChange(this.OnToggleSelected);
            this.friendGo = base.FindChild("friend", true);
            base.FindInChild<Button>("btn_close", true).onClick = delegate (GameObject go) {
                this.CloseView();
            };
            this.friendGoList = new List<GameObject>();
            this.selectGo = base.FindChild("friend/left/select", true);
            this.selectGo.SetActive(false);
            this.friendGrid = base.FindInChild<UIGrid>("friend/left/ScrollView/Grid", true);
            // The first grid child serves as the row template; it is hidden so only clones appear
            // in the list.
            this.friendGridTemplete = base.FindChild("friend/left/ScrollView/Grid/1", true);
            this.friendGridTemplete.SetActive(false);
            NGUITools.FindInChild<UISprite>(this.friendGridTemplete, "head/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindChild(this.friendGridTemplete, "head/icon");
            // The creator attaches to the grid object and clones the template as children of the
            // grid; interval is left at 5 for its asynchronous creation.
            this.itemCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(this.friendGrid.gameObject);
            this.itemCreater.interval = 5;
            this.itemCreater.parent = this.friendGrid.gameObject;
            this.itemCreater.itemTemplete = this.friendGridTemplete;
            this.friendScrollView = base.FindInChild<UIScrollView>("friend/left/ScrollView", true);
            this.togMyFriend = base.FindInChild<UIToggle>("friend/left/btn_my_friend", true);
            this.togStranger = base.FindInChild<UIToggle>("friend/left/btn_stranger", true);
            this.iptSearch = base.FindInChild<UIInput>("friend/left/txt_found", true);
            // Search text is limited to 7 characters, and every edit runs LimitSpecialChar, which
            // returns to the normal list once the field becomes empty.
            this.iptSearch.characterLimit = 7;
            this.iptSearch.defaultText = LanguageManager.GetWord("PrivateChatView_100");
            this.iptSearch.onChange.Add(new EventDelegate(new EventDelegate.Callback(this.LimitSpecialChar)));
            this.btnSearch = base.FindInChild<Button>("friend/left/btn_search", true);
            this.btnSearch.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnSearchClick);
            this.btnBack = base.FindInChild<Button>("friend/left/btn_back", true);
            this.btnBack.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnBackClick);
            // Each tab has a child named "hhhd" used as an unread or pending marker; Update shows
            // or hides all three every frame.
            this.friendTips = NGUITools.FindChild(this.friendTog.gameObject, "hhhd");
            this.friendTips.SetActive(false);
            this.rencentTips = NGUITools.FindChild(this.rencentTog.gameObject, "hhhd");
            this.rencentTips.SetActive(false);
            this.applyTips = NGUITools.FindChild(this.addTog.gameObject, "hhhd");
            this.applyTips.SetActive(false);
            this.noneGo = base.FindChild("friend/left/none", true);
            this.noneGo.SetActive(false);
            this.txtNone = base.FindInChild<UILabel>("friend/left/none/label", true);
            this.rightGo = base.FindChild("friend/right", true);
            this.rightGo.SetActive(true);
            // Friend-request accept and refuse buttons live on a panel that starts hidden; both
            // reply for curTalkVo's role.
            this.FriendTipsPanel = base.FindInChild<UIPanel>("friend/right/FriendTipsPanel", true);
            NGUITools.SetActive(this.FriendTipsPanel, false);
            NGUITools.FindInChild<Button>(this.FriendTipsPanel.gameObject, "btn_accept", true).onClick = new UIWidgetContainer.VoidDelegate(this.onBtnFriendAccept);
            NGUITools.FindInChild<Button>(this.FriendTipsPanel.gameObject, "btn_refuse", true).onClick = new UIWidgetContainer.VoidDelegate(this.onBtnFriendRefuse);
            // MsgPannel and chatScrollView come from the same object, so bubbles added as children
            // of the scroll view are the children that ShowMsgs later shifts through
            // MsgPannel.transform.
            this.MsgPannel = base.FindInChild<UIPanel>("friend/right/TXT", true);
            this.chatScrollView = base.FindInChild<UIScrollView>("friend/right/TXT", true);
            this.rightGo.SetActive(false);
            this.headIcon = base.FindInChild<UISprite>("friend/right/head/icon", true);
            // The right panel's head sprite gets a HeadSpriteIcon so showRightViewRoleInfo can
            // fill it from the selected role's id, job and custom icon.
            this.headIconImg = NGUITools.AddMissingComponent<HeadSpriteIcon>(base.FindChild("friend/right/head/icon", true));
            this.hendPhoto = base.FindInChild<UISprite>("friend/right/head/background", true);
            this.txtName = base.FindInChild<UILabel>("friend/right/name", true);
            this.txtLv = base.FindInChild<UILabel>("friend/right/lvl", true);
            this.txtIntimate = base.FindInChild<UILabel>("friend/right/intimate", true);
            this.btnIntimate = base.FindInChild<Button>("friend/right/btnIntimate", true);
            this.btn_personalZone = base.FindInChild<Button>("friend/right/btn_personalZone", true);
            this.btnFriendDelete = base.FindInChild<Button>("friend/right/btn_friend_delete", true);
            this.btnDivorce = base.FindInChild<Button>("friend/right/btn_divorce", true);
            this.btnSendFlower = base.FindInChild<Button>("friend/right/btn_sendFlower", true);
            this.btnFriendAdd = base.FindInChild<Button>("friend/right/btn_friend_add", true);
            // Opens the rules window for intimacy with rules id 113 and the localized title.
            this.btnIntimate.onClick = delegate (GameObject go1) {
                RulesView.instance.ShowWindow(LanguageManager.GetWord("PrivateChatView_200"), 113, null);
            };
            this.btnHead = base.FindInChild<Button>("friend/right/head", true);
            this.btn_personalZone.onClick = new UIWidgetContainer.VoidDelegate(this.onbtn_personalZoneClick);
            this.btnFriendDelete.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnFriendDeleteClick);
            this.btnSendFlower.onClick = new UIWidgetContainer.VoidDelegate(this.onbtnSendFlower);
            this.btnDivorce.onClick = new UIWidgetContainer.VoidDelegate(this.onDivorceClick);
            this.btnFriendAdd.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnFriendAddClick);
            this.btnHead.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnHeadClick);
            this.btn_send = base.FindInChild<Button>("friend/right/bottom/btn_send", true);
            this.btn_send.onClick = new UIWidgetContainer.VoidDelegate(this.SendMsgOnClick);
            this.btn_biaoqing = base.FindInChild<Button>("friend/right/bottom/btn_biaoqing", true);
            this.btn_biaoqing.onClick = new UIWidgetContainer.VoidDelegate(this.EmotionFuncOnClick);
            this.msgInput = base.FindInChild<UIInput>("friend/right/bottom/inp_msg", true);
            // Outgoing chat text is limited to 30 characters; EmotionOnClick checks this same
            // limit before appending an emotion code.
            this.msgInput.characterLimit = 30;
            base.FindInChild<Button>("friend/right/bottom/inp_msg/btn_reply", true).onClick = new UIWidgetContainer.VoidDelegate(this.BtnQuickReplyOnClick);
            this.btn_sound = base.FindInChild<Button>("friend/right/bottom/btn_sound", true);
            // Voice recording is handed to ChatView, tagged as a private chat and drawing on the
            // sound widgets inherited from the base view.
            this.btn_sound.onPress = (obj, state) => {
                Singleton<ChatView>.Instance.RecordOnPress(obj, state, this.soundBeginView, this.soundBeginLabel, ChatType.SiLiao);
            };
            this.btn_sound.onDrag = (obj, dis) => {
                Singleton<ChatView>.Instance.RecordOnDrag(obj, dis, this.soundBeginLabel);
            };
            this.btn_keyboard = base.FindInChild<Button>("friend/right/bottom/btn_keyboard", true);
            this.btn_record = base.FindInChild<Button>("friend/right/bottom/btn_sound_press", true);
            this.btn_record.gameObject.SetActive(false);
            this.btn_keyboard.gameObject.SetActive(false);
            // Switches back from voice to text input: the input field and voice button return,
            // while the keyboard and record buttons hide.
            this.btn_keyboard.onClick = delegate (GameObject go) {
                this.msgInput.gameObject.SetActive(true);
                this.btn_sound.gameObject.SetActive(true);
                this.btn_keyboard.gameObject.SetActive(false);
                this.btn_record.gameObject.SetActive(false);
            };
            // Two bubble templates, one for messages from the other role and one for the player's
            // own, plus a time-label template; all three stay hidden and are only cloned.
            this.msgTemplateLeft = base.FindChild("friend/right/zy", true);
            this.msgTemplateRight = base.FindChild("friend/right/zy2", true);
            this.timeTemplate = base.FindChild("friend/right/time", true);
            this.msgTemplateLeft.SetActive(false);
            this.msgTemplateRight.SetActive(false);
            this.timeTemplate.SetActive(false);
            // Both bubble templates use the CommonIcon atlas for their head sprite, so every clone
            // inherits it.
            UISprite sprite = NGUITools.FindInChild<UISprite>(this.msgTemplateRight, "head/icon");
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(this.msgTemplateLeft, "head/icon").atlas = atlas;
            sprite.atlas = atlas;
            this.InitTopPanel();
        }

        private void onDivorceClick(GameObject go)
        {
            // Passes the divorce request to LoveMode; this button is shown only when the selected
            // role is the player's partner.
            Singleton<LoveMode>.Instance.SayGoodsBye();
        }

        /// <summary>
        /// Only the toggle that turned on does any work, since the off event of the previous tab is
        /// ignored. The friend and recent tabs share the friend panel and rebuild it through
        /// onBtnBackClick, which also leaves search mode. The revenge and add tabs hide that panel
        /// and show their own sub-view.
        /// </summary>
        private void OnToggleSelected(bool state)
        {
            if (state)
            {
                if (UIToggle.current == this.friendTog)
                {
                    this.txtTitle.text = LanguageManager.GetWord("FriendView_200");
                    this.revengeView.Hide();
                    this.addFriendView.Hide();
                    this.friendGo.SetActive(true);
                    this.onBtnBackClick(null);
                }
                else if (UIToggle.current == this.revengeTog)
                {
                    this.txtTitle.text = LanguageManager.GetWord("FriendView_300");
                    this.revengeView.Show();
                    this.friendGo.SetActive(false);
                    this.addFriendView.Hide();
                }
                else if (UIToggle.current == this.rencentTog)
                {
                    this.txtTitle.text = LanguageManager.GetWord("FriendView_100");
                    this.revengeView.Hide();
                    this.addFriendView.Hide();
                    this.friendGo.SetActive(true);
                    this.onBtnBackClick(null);
                }
                else if (UIToggle.current == this.addTog)
                {
                    this.txtTitle.text = LanguageManager.GetWord("FriendView_400");
                    this.friendGo.SetActive(false);
                    this.revengeView.Hide();
                    this.addFriendView.Show();
                }
            }
        }

        private void BtnQuickReplyOnClick(GameObject go)
        {
            // Shows or hides the inherited quick-reply panel.
            this.quickReplyView.SetActive(!this.quickReplyView.activeSelf);
        }

        private void EmotionFuncOnClick(GameObject go)
        {
            // Hides ChatView's GN view before flipping the emotion panel, so the two are not shown
            // together.
            Singleton<ChatView>.Instance.setGNViewVisible(false, false);
            this.emotionPkgView.SetActive(!this.emotionPkgView.activeSelf);
        }

        private void onbtn_personalZoneClick(GameObject go)
        {
            // Does nothing without a selection or when the selected role id is 0.
            if (this.curTalkVo != null)
            {
                ulong roleId = this.curTalkVo.roleId;
                if (roleId > 0L)
                {
                    Singleton<CommunityView>.Instance.OpenView(roleId, false);
                }
            }
        }

        /// <summary>
        /// Wraps the incoming chat record as the current talk target and registers its role as the
        /// open private chat in PrivateChatMode. A dataType of 3 also adds the role to the stranger
        /// list, so the recent tab can show a row for it.
        /// </summary>
        public void OpenView(Com.Game.Module.Chat.ChatVo chatVo)
        {
            TalkVo vo = new TalkVo(chatVo);
            // Cleared again in HandleBeforeCloseView, so PrivateChatMode can tell which role's
            // chat is on screen.
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = vo.roleId;
            if (vo.dataType == 3)
            {
                Singleton<PrivateChatMode>.Instance.AddStranger(vo);
            }
            this.curTalkVo = vo;
            this.roleId = MeVo.instance.Id;
            base.OpenView();
        }

        /// <summary>
        /// Opening with true makes HandleAfterOpenView start on the add tab, unless a talk target
        /// is already set.
        /// </summary>
        public void OpenView(bool isaddfriend)
        {
            this.isaddfriend = isaddfriend;
            base.OpenView();
        }

        /// <summary>
        /// Opens straight into a private chat with the given role. The target is stored in both
        /// curTalkVo and issiliaoopen, so once the list is built its row is found by name and
        /// selected instead of the first row. Roles with dataType 2 or 3 are added to the stranger
        /// list first, and if the view is already open only the target fields change.
        /// </summary>
        public void OpenView(ChatBasicInfoReqMsg_10_10 data)
        {
            TalkVo vo = new TalkVo(data);
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = vo.roleId;
            if ((vo.dataType == 3) || (vo.dataType == 2))
            {
                Singleton<PrivateChatMode>.Instance.AddStranger(vo);
            }
            this.curTalkVo = vo;
            this.issiliaoopen = this.curTalkVo;
            Singleton<ChatView>.Instance.SetPrivateChatObject(data.roleName, data.roleId);
            if (!base.IsOpened)
            {
                base.OpenView();
            }
        }

        /// <summary>
        /// Requests nearby info, then puts every tab into the off state and turns exactly one back
        /// on. That choice is the recent tab for dataType 2 or 3 targets, the friend tab for
        /// dataType 1, the add tab when isaddfriend is set, and the recent tab otherwise.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<FriendControl>.Instance.SendRequestForNearByInfo();
            this.isdeletefriend = false;
            // optionCanBeNone is allowed only for the moment of clearing, because a grouped toggle
            // cannot otherwise be switched off; clearing all four makes the later true assignment
            // a real change that reaches OnToggleSelected.
            this.friendTog.optionCanBeNone = true;
            this.friendTog.value = false;
            this.friendTog.optionCanBeNone = false;
            this.rencentTog.optionCanBeNone = true;
            this.rencentTog.value = false;
            this.rencentTog.optionCanBeNone = false;
            this.revengeTog.optionCanBeNone = true;
            this.revengeTog.value = false;
            this.revengeTog.optionCanBeNone = false;
            this.addTog.optionCanBeNone = true;
            this.addTog.value = false;
            this.addTog.optionCanBeNone = false;
            // The outgoing-bubble template gets the player's own head, so every own bubble cloned
            // later already shows it.
            HeadSpriteIcon component = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(this.msgTemplateRight, "head/icon"));
            component.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, false, false);
            this.setIsSearching(false);
            // Search mode is reset and the result field emptied on every open.
            this._needScrollView = true;
            bool forceUpdate = false;
            if (this.curTalkVo != null)
            {
                if ((this.curTalkVo.dataType == 3) || (this.curTalkVo.dataType == 2))
                {
                    this.setTogValueTrue(this.rencentTog, ref forceUpdate);
                }
                else if (this.curTalkVo.dataType == 1)
                {
                    this.setTogValueTrue(this.friendTog, ref forceUpdate);
                }
            }
            else if (this.isaddfriend)
            {
                this.setTogValueTrue(this.addTog, ref forceUpdate);
            }
            else
            {
                this.setTogValueTrue(this.rencentTog, ref forceUpdate);
            }
        }

        /// <summary>
        /// Only sets the toggle; the forceUpdate argument is not read.
        /// </summary>
        private void setTogValueTrue(UIToggle tog, ref bool forceUpdate)
        {
            tog.value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the open-chat id and selection, forces a chat-log write and hides both
            // sub-views so the next open starts clean.
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = 0L;
            this.curTalkVo = null;
            Singleton<PrivateChatMode>.Instance.CheckWriteChatLog(true);
            Singleton<ChatSmallView>.Instance.firstshowhhhd = false;
            this.revengeView.Hide();
            this.addFriendView.Hide();
        }

        /// <summary>
        /// Both models route into DataUpdated, which checks the sender to tell them apart;
        /// CancelUpdateHandler removes the same two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<FriendMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<FriendMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Sorts model events by sender and code and refreshes only what each one needs, as traced
        /// in the branches below.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PrivateChatMode>.Instance)
            {
                // Code 100 redraws by appending only the newest record and code 101 redraws the
                // whole history, but only when the event's role is the one on screen; for any
                // other role the left list is rebuilt instead.
                if ((code == 100) || (code == 101))
                {
                    if ((this.curTalkVo != null) && (this.curTalkVo.roleId == Singleton<PrivateChatMode>.Instance.PrivChatEventRoleId))
                    {
                        this.ShowMsgs(code == 100);
                    }
                    else
                    {
                        this.updateFriendList();
                    }
                }
                else if ((code == Singleton<PrivateChatMode>.Instance.UPDATA_STANGER) && this.rencentTog.value)
                {
                    this.setIsSearching(false);
                    this.updateFriendList();
                }
            }
            else if (sender == Singleton<FriendMode>.Instance)
            {
                // Code 1 refreshes the stranger stats and rebuilds the list. It then auto-selects
                // the first row, except right after a delete when that row is visible, in which
                // case it only clears the delete flag so the selection stays empty.
                if (code == 1)
                {
                    this.Updaterencent();
                    this.updateFriendList();
                    if (this.isdeletefriend && this.itemCreater.itemList[0].activeSelf)
                    {
                        this.isdeletefriend = false;
                    }
                    else
                    {
                        this.autoSelectFirstOne();
                    }
                    this.addFriendView.LeftUpdateList();
                }
                else if (code == 10)
                {
                    if (!this.isSearching)
                    {
                        this.Updaterencent();
                        this.updateFriendInfo();
                        this.addFriendView.LeftUpdateList();
                    }
                }
                else if (code == 6)
                {
                    if (this.addTog.value)
                    {
                        this.addFriendView.setIsSearching(true);
                        this.addFriendView.LeftUpdateList();
                    }
                    else
                    {
                        this.setIsSearching(true);
                        this.updateFriendList();
                    }
                }
                else if (code == 4)
                {
                    this.curTalkVo = null;
                    this.rightGo.SetActive(false);
                    this.updateFriendList();
                }
                else if ((code == 9) && this.rencentTog.value)
                {
                    this.updateFriendList();
                }
            }
        }

        /// <summary>
        /// Copies level, vip, fight point and online state from each matching friend entry onto the
        /// stranger entry with the same role id, so recent-tab rows show current friend data. The
        /// check runs on every pair, costing strangers times friends comparisons, and a nonzero
        /// isOnline becomes true.
        /// </summary>
        public void Updaterencent()
        {
            for (int i = 0; i < Singleton<PrivateChatMode>.Instance.StrangerList.Count; i++)
            {
                for (int j = 0; j < Singleton<FriendMode>.Instance.friendsList.Count; j++)
                {
                    if (Singleton<PrivateChatMode>.Instance.StrangerList[i].roleId == Singleton<FriendMode>.Instance.friendsList[j].roleId)
                    {
                        Singleton<PrivateChatMode>.Instance.StrangerList[i].lvl = Singleton<FriendMode>.Instance.friendsList[j].lvl;
                        Singleton<PrivateChatMode>.Instance.StrangerList[i].vip = Singleton<FriendMode>.Instance.friendsList[j].vip;
                        Singleton<PrivateChatMode>.Instance.StrangerList[i].fightPoint = Singleton<FriendMode>.Instance.friendsList[j].fightpoint;
                        Singleton<PrivateChatMode>.Instance.StrangerList[i].isOnline = (Singleton<FriendMode>.Instance.friendsList[j].isOnline != 0) ? true : false;
                    }
                }
            }
        }

        /// <summary>
        /// Entering search mode hides the right panel because the selection may not be among the
        /// results; leaving it empties the search field.
        /// </summary>
        private void setIsSearching(bool value)
        {
            this.isSearching = value;
            this.btnBack.SetActive(this.isSearching);
            this.btnSearch.SetActive(!this.isSearching);
            if (this.isSearching)
            {
                this.rightGo.SetActive(false);
            }
            else
            {
                this.iptSearch.value = string.Empty;
            }
        }

        /// <summary>
        /// Runs every frame: forwards the recording widgets to ChatView and mirrors the
        /// unread-stranger, unread-friend and pending-request flags onto the three tab markers.
        /// </summary>
        public override void Update()
        {
            Singleton<ChatView>.Instance.Update(this.soundBeginView, this.soundBeginLabel);
            this.rencentTips.SetActive(Singleton<PrivateChatMode>.Instance.haveUnReadStrangerdMsg);
            this.friendTips.SetActive(Singleton<PrivateChatMode>.Instance.haveUnReadFriendMsg);
            this.applyTips.SetActive(Singleton<FriendMode>.Instance.askList.Count > 0);
            // The staggered reveal shows up to two rows per 0.3-second tick and stops as soon as
            // _beginIndex reaches the friend count. For 5 friends starting at 0, ticks show rows
            // 0-1, 2-3 and then 4, and the flag is cleared.
            if (this.beginInit && ((Time.time - this._beginTime) > 0.3f))
            {
                this._beginTime = Time.time;
                List<PRelationInfo> friendsList = Singleton<FriendMode>.Instance.friendsList;
                if (friendsList == null)
                {
                    this.beginInit = false;
                    return;
                }
                else
                {
                    int count = friendsList.Count;
                    if (count <= this._beginIndex)
                    {
                        this.beginInit = false;
                        return;
                    }
                    else
                    {
                        this.itemCreater.itemList[this._beginIndex++].gameObject.SetActive(true);
                        if (count <= this._beginIndex)
                        {
                            this.beginInit = false;
                            return;
                        }
                        else
                        {
                            this.itemCreater.itemList[this._beginIndex++].gameObject.SetActive(true);
                        }
                    }
                }
            }
            // Non-forced log write, repeated every 15 seconds.
            if (Time.time > this.nextLogTime)
            {
                this.nextLogTime = Time.time + 15f;
                Singleton<PrivateChatMode>.Instance.CheckWriteChatLog(false);
            }
            // Refreshes stranger info every 30 seconds, but only while the view's object is
            // active.
            if (base.gameObject.activeSelf && ((Time.time - this.renStrangerTime) > 30f))
            {
                this.renStrangerTime = Time.time;
                Singleton<ChatMode>.Instance.SendStrangerInfo();
            }
        }

        /// <summary>
        /// Walks the visible rows, reads each row's role id from its object name and refreshes that
        /// row from the current friend entry. When the row is the selected role, curTalkVo is
        /// rebuilt from the fresh entry and the right-panel info is redrawn. Rows with no matching
        /// friend are left alone.
        /// </summary>
        private void updateFriendInfo()
        {
            for (int i = 0; i < this.itemCreater.itemList.Count; i++)
            {
                if (this.itemCreater.itemList[i].activeSelf)
                {
                    PRelationInfo friend = Singleton<FriendMode>.Instance.findFriend(ulong.Parse(this.itemCreater.itemList[i].name));
                    if (friend != null)
                    {
                        if ((this.curTalkVo != null) && (friend.roleId == this.curTalkVo.roleId))
                        {
                            this.curTalkVo = new TalkVo(friend);
                            this.showRightViewRoleInfo();
                        }
                        this.VisibleFriendItem(new TalkVo(friend), i, true);
                    }
                }
            }
            this.Updaterencent();
        }

        /// <summary>
        /// Hides every row, then fills rows 0..n-1 from one source chosen by mode: search results
        /// while searching, otherwise friends on the friend tab or strangers on the recent tab. The
        /// "none" label is shown with source-specific text when that source is empty, and finally
        /// the grid is repositioned and the scroll position set.
        /// </summary>
        public void updateFriendList()
        {
            int index = 0;
            this.noneGo.SetActive(false);
            this.clearFriendList();
            if (!this.isSearching)
            {
                if (this.friendTog.value)
                {
                    List<PRelationInfo> friendsList = Singleton<FriendMode>.Instance.friendsList;
                    if (friendsList == null)
                    {
                        return;
                    }
                    // Friends are sorted with PrivateChatMode's comparison before display, which
                    // reorders FriendMode's list in place.
                    friendsList.Sort(new Comparison<PRelationInfo>(Singleton<PrivateChatMode>.Instance.FriendSortFunc));
                    // Setting _beginIndex to the full count makes every friend row active at once
                    // and leaves nothing for the staggered reveal in Update.
                    this._beginIndex = friendsList.Count;
                    for (index = 0; index < this._beginIndex; index++)
                    {
                        this.VisibleFriendItem(new TalkVo(friendsList[index]), index, index < this._beginIndex);
                    }
                    this.noneGo.SetActive(friendsList.Count <= 0);
                    this.txtNone.text = LanguageManager.GetWord("PrivateChatView_300");
                }
                else if (this.rencentTog.value)
                {
                    int num4 = 0;
                    index = 0;
                    while (index < Singleton<PrivateChatMode>.Instance.StrangerList.Count)
                    {
                        this.VisibleFriendItem(new TalkVo(Singleton<PrivateChatMode>.Instance.StrangerList[index]), num4++, true);
                        index++;
                    }
                    this.noneGo.SetActive(num4 <= 0);
                    this.txtNone.text = LanguageManager.GetWord("PrivateChatView_400");
                    // Rows beyond the stranger count stay hidden.
                    for (int i = 0; i < this.itemCreater.itemList.Count; i++)
                    {
                        if (i >= Singleton<PrivateChatMode>.Instance.StrangerList.Count)
                        {
                            this.itemCreater.itemList[i].SetActive(false);
                        }
                    }
                }
            }
            else
            {
                List<PRelationNear> searchResultList = Singleton<FriendMode>.Instance.searchResultList;
                for (int j = 0; j < searchResultList.Count; j++)
                {
                    this.VisibleFriendItem(new TalkVo(searchResultList[j]), j, true);
                }
                this.noneGo.SetActive(searchResultList.Count <= 0);
                this.txtNone.text = LanguageManager.GetWord("PrivateChatView_500");
            }
            // The scroll bar value is read before the grid is repositioned, so it can be restored
            // after a delete.
            float y = this.friendScrollView.GetComponent<UIScrollBar>().value;
            this.friendGrid.Reposition();
            // After a delete on the friend tab, the list is reset and then the old scroll value
            // restored when more than 3 friends remain, so the list does not jump to the top; in
            // every other case it scrolls back to the top.
            if (this.isdeletefriend)
            {
                if (this.friendTog.value)
                {
                    this.friendScrollView.ResetPosition();
                    if (Singleton<FriendMode>.Instance.friendsList.Count > 3)
                    {
                        this.friendScrollView.GetComponent<UIScrollBar>().value = y;
                    }
                }
            }
            else
            {
                this.friendScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Reuses the row at index when it exists, setting its visibility and data. Otherwise a new
        /// row is requested with an ItemInfo carrying the data and the current search flag. The
        /// first 5 rows are created at once and later ones through the creator's asynchronous path,
        /// and in both cases OnItemCreateComplete applies the info when the row exists.
        /// </summary>
        private void VisibleFriendItem(TalkVo data, int index, bool active)
        {
            if (index >= this.itemCreater.itemList.Count)
            {
                ItemInfo info1 = new ItemInfo();
                info1.isSearching = this.isSearching;
                info1.taskVo = data;
                ItemInfo info = info1;
                // Index 0-4 uses Add and index 5 upward uses AddAsyn; a freshly created row gets
                // no active flag from here.
                if (index < 5)
                {
                    this.itemCreater.Add<FriendItem>(new Action<FriendItem, object>(this.OnItemCreateComplete), info);
                }
                else
                {
                    this.itemCreater.AddAsyn<FriendItem>(new Action<FriendItem, object>(this.OnItemCreateComplete), info);
                }
            }
            else
            {
                this.itemCreater.itemList[index].SetActive(active);
                this.itemCreater.itemList[index].GetComponent<FriendItem>().SetTalkVo(data);
            }
        }

        private void OnItemCreateComplete(FriendItem item, object data)
        {
            // The info object is the ItemInfo built in VisibleFriendItem; after filling the row
            // the creator repositions its items to place it.
            ItemInfo info = data as ItemInfo;
            item.SetInfo(info);
            this.itemCreater.Reposition();
        }

        /// <summary>
        /// Only hides rows; none are destroyed, so VisibleFriendItem can refill them by index.
        /// </summary>
        private void clearFriendList()
        {
            foreach (GameObject obj2 in this.itemCreater.itemList)
            {
                obj2.SetActive(false);
            }
        }

        /// <summary>
        /// Makes the clicked row the current talk target. A pending issiliaoopen target wins and is
        /// used once. Otherwise the row's name is parsed as a role id and searched for among
        /// friends, then applicants, then strangers, then search results, and the first match is
        /// used. If none matches, curTalkVo keeps its previous value.
        /// </summary>
        public void onFriendItemClick(GameObject go)
        {
            this.deleteObj = go;
            // Throws if the row name is not a number.
            ulong id = ulong.Parse(go.name);
            if (this.issiliaoopen != null)
            {
                this.curTalkVo = this.issiliaoopen;
                this.issiliaoopen = null;
                go.GetComponent<UIToggle>().value = true;
            }
            else
            {
                PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(id);
                if (info != null)
                {
                    this.curTalkVo = new TalkVo(info);
                }
                else
                {
                    PRelationApply apply = Singleton<FriendMode>.Instance.findApplyList(id);
                    if (apply != null)
                    {
                        this.curTalkVo = new TalkVo(apply);
                    }
                    else
                    {
                        PStranger stranger = Singleton<PrivateChatMode>.Instance.findStranger(id);
                        if (stranger != null)
                        {
                            this.curTalkVo = new TalkVo(stranger);
                        }
                        else
                        {
                            PRelationNear near = Singleton<FriendMode>.Instance.findSearchResult(id);
                            if (near != null)
                            {
                                this.curTalkVo = new TalkVo(near);
                            }
                        }
                    }
                }
            }
            // Tells ChatView who the private chat partner is, clears the row's unread marker and
            // draws the right panel.
            Singleton<ChatView>.Instance.SetPrivateChatObject(this.curTalkVo.name, this.curTalkVo.roleId);
            NGUITools.FindChild(go, "hhhd").SetActive(false);
            this.showRightView();
            // Chatting with a role picked from search results adds that role to the stranger list.
            if (this.isSearching)
            {
                Singleton<PrivateChatMode>.Instance.AddStranger(this.curTalkVo);
            }
        }

        /// <summary>
        /// Moves the shared highlight onto the given row, resets its local position and scale to
        /// neutral, and sizes its sprite to 255 by 92.
        /// </summary>
        private void setSelectUI(GameObject parent)
        {
            this.selectGo.SetActive(true);
            this.selectGo.transform.parent = parent.transform;
            this.selectGo.transform.localPosition = Vector3.zero;
            this.selectGo.transform.localScale = Vector3.one;
            this.selectGo.GetComponent<UISprite>().SetDimensions(255, 92);
        }

        /// <summary>
        /// On turning on, leaves search mode and flags the scroll view for refresh. The stranger
        /// option asks the server for stranger info behind the waiting screen, and any other option
        /// rebuilds the list and auto-selects.
        /// </summary>
        private void onFriendTogChange(bool state)
        {
            if (state)
            {
                this.setIsSearching(false);
                this._needScrollView = true;
                if (UIToggle.current == this.togStranger)
                {
                    Singleton<ChatMode>.Instance.SendStrangerInfo();
                    Singleton<WaitingView>.Instance.OpenView(true, null);
                }
                else
                {
                    this.updateFriendList();
                    this.autoSelectFirstOne();
                }
            }
        }

        /// <summary>
        /// Picks what the right panel shows after a rebuild. It is hidden when no friends or
        /// strangers exist, when no rows were created or when the first row is hidden. Otherwise,
        /// without a pending target the first row is selected and every other row's toggle is
        /// cleared; with one, the row whose name equals the target's role id is clicked.
        /// </summary>
        private void autoSelectFirstOne()
        {
            if ((Singleton<FriendMode>.Instance.friendsList.Count > 0) || (Singleton<PrivateChatMode>.Instance.StrangerList.Count > 0))
            {
                if (this.itemCreater.itemList.Count <= 0)
                {
                    this.rightGo.SetActive(false);
                }
                else if (this.itemCreater.itemList[0].activeSelf)
                {
                    if (this.issiliaoopen == null)
                    {
                        this.itemCreater.itemList[0].GetComponent<UIToggle>().value = true;
                        this.onFriendItemClick(this.itemCreater.itemList[0]);
                        for (int i = 0; i < this.itemCreater.itemList.Count; i++)
                        {
                            if (i > 0)
                            {
                                UIToggle component = this.itemCreater.itemList[i].GetComponent<UIToggle>();
                                // Same optionCanBeNone bracket as in HandleAfterOpenView, so
                                // grouped row toggles can be switched off.
                                component.optionCanBeNone = true;
                                component.value = false;
                                component.optionCanBeNone = false;
                            }
                        }
                    }
                    else
                    {
                        foreach (GameObject obj2 in this.itemCreater.itemList)
                        {
                            if (obj2.name == this.issiliaoopen.roleId.ToString())
                            {
                                this.onFriendItemClick(obj2);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    this.rightGo.SetActive(false);
                }
            }
            else
            {
                this.rightGo.SetActive(false);
            }
        }

        /// <summary>
        /// Empty text is ignored, and 1 character shows a length warning. A search inside the
        /// cooldown shows the seconds left: a search at timestamp 1000 sets timeTemp to 1003, so a
        /// second try at 1001 reports 2. Otherwise the request goes out and the cooldown restarts.
        /// </summary>
        private void onBtnSearchClick(GameObject go)
        {
            string key = this.iptSearch.value;
            if (!StringUtils.isEmpty(key))
            {
                if (key.Length < 2)
                {
                    MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"), MessageManager.ShowType.NORMAL);
                }
                else if ((this.timeTemp > 0) && (this.timeTemp > ServerTime.Instance.Timestamp))
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("FriendRecommendListView_500"), this.timeTemp - ServerTime.Instance.Timestamp), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    Singleton<FriendControl>.Instance.SendRequestForSearchRole(key);
                    this.timeTemp = ServerTime.Instance.Timestamp + 3;
                }
            }
        }

        /// <summary>
        /// Leaves search mode and rebuilds the list. Without a pending target, auto-selection is
        /// deferred through vp_Timer with no delay, and runs only if the view's object still exists
        /// then. With a pending target, its row is clicked directly by matching the row name with
        /// the role id.
        /// </summary>
        private void onBtnBackClick(GameObject go)
        {
            this.setIsSearching(false);
            bool flag = true;
            if (this.issiliaoopen != null)
            {
                flag = false;
            }
            this.updateFriendList();
            if (flag)
            {
                vp_Timer.In(0f, () => {
                    if (base.gameObject != null)
                    {
                        this.autoSelectFirstOne();
                    }
                }, null);
            }
            else if (this.issiliaoopen != null)
            {
                foreach (GameObject obj2 in this.itemCreater.itemList)
                {
                    if (obj2.name == this.issiliaoopen.roleId.ToString())
                    {
                        this.onFriendItemClick(obj2);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the flower view for the selection, but only when ChatMode allows interaction and
        /// the role id is nonzero.
        /// </summary>
        private void onBtnFlowerClick(GameObject go)
        {
            if (Singleton<ChatMode>.Instance.CheckCanInteractive(true))
            {
                if (this.curTalkVo != null)
                {
                    ulong roleId = this.curTalkVo.roleId;
                    if (roleId > 0L)
                    {
                        Singleton<FlowerView>.Instance.OpenView(roleId);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the other-player info view for the selection once ChatMode allows interaction.
        /// </summary>
        private void onBtnHeadClick(GameObject go)
        {
            if (Singleton<ChatMode>.Instance.CheckCanInteractive(true))
            {
                Singleton<OtherInfoView>.Instance.OpenView(this.curTalkVo.roleId);
            }
        }

        /// <summary>
        /// Accepts the friend request from the selected role; onBtnFriendRefuse sends the same
        /// reply with false.
        /// </summary>
        private void onBtnFriendAccept(GameObject go)
        {
            Singleton<FriendControl>.Instance.ReplyFriendAskInfo(this.curTalkVo.roleId, true);
        }

        private void onBtnFriendRefuse(GameObject go)
        {
            Singleton<FriendControl>.Instance.ReplyFriendAskInfo(this.curTalkVo.roleId, false);
        }

        /// <summary>
        /// Sends a friend request to the selected role.
        /// </summary>
        private void onBtnFriendAddClick(GameObject go)
        {
            Singleton<FriendControl>.Instance.SendFriendAskInfo(this.curTalkVo.roleId);
        }

        /// <summary>
        /// Asks for confirmation first. On confirm it sets the delete flag used by the rebuild and
        /// the code 1 handler, hides the right panel, deselects the last clicked row, sends the
        /// delete and clears the selection.
        /// </summary>
        private void onBtnFriendDeleteClick(GameObject go)
        {
            this.deleteroleId = this.curTalkVo.roleId;
            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), this.curTalkVo.name), "SELECT_ONE", delegate {
                this.isdeletefriend = true;
                this.rightGo.SetActive(false);
                this.deleteObj.GetComponent<UIToggle>().optionCanBeNone = true;
                this.deleteObj.GetComponent<UIToggle>().value = false;
                this.deleteObj.GetComponent<UIToggle>().optionCanBeNone = false;
                Singleton<FriendControl>.Instance.SendDeleteFriendInfo(this.deleteroleId);
                this.curTalkVo = null;
            }, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// Logs both ids, then opens the flower view unless the selected role is the player.
        /// </summary>
        private void onbtnSendFlower(GameObject go)
        {
            this.roleId = this.curTalkVo.roleId;
            UnityEngine.Debug.Log(this.roleId);
            UnityEngine.Debug.Log(MeVo.instance.Id);
            if (this.roleId != MeVo.instance.Id)
            {
                Singleton<FlowerView>.Instance.OpenView(this.roleId);
            }
        }

        /// <summary>
        /// Shows the right panel, fills the role info and redraws the full history; ShowMsgs with
        /// false is what clears old bubbles.
        /// </summary>
        private void showRightView()
        {
            this.rightGo.SetActive(true);
            this.showRightViewRoleInfo();
            this.ShowMsgs(false);
        }

        /// <summary>
        /// Fills the right panel from curTalkVo and copies the role's head and photo frame onto the
        /// incoming-bubble template, so new incoming bubbles start with them. A missing wardrobe
        /// entry gives frame 0. The role counts as a friend (dataType 1) when FriendMode finds it,
        /// whatever dataType the talk target carried.
        /// </summary>
        private void showRightViewRoleInfo()
        {
            NGUITools.FindInChild<UISprite>(this.rightGo, "vip").SetVipSprite(this.curTalkVo.vip);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.rightGo, "muse"), this.curTalkVo.muse == 1);
            this.txtName.text = $"[5b3818]{this.curTalkVo.name}[-]";
            this.txtIntimate.text = $"[ffffff]{this.curTalkVo.intimate}[-]";
            this.headIconImg.SetInfo(this.curTalkVo.roleId, this.curTalkVo.job, this.curTalkVo.customIcon, false, false);
            this.txtLv.text = VoUtils.GetLevelString(this.curTalkVo.lvl, false)[0];
            HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(this.msgTemplateLeft, "head/icon"));
            icon.SetInfo(this.curTalkVo.roleId, this.curTalkVo.job, this.curTalkVo.customIcon, false, false);
            UISprite component = NGUITools.FindInChild<UISprite>(this.msgTemplateLeft, "head/background");
            SysWardrobeVo dataById = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint) this.curTalkVo.photoFrame);
            component.SetPhotoFrameIcon((dataById != null) ? dataById.resource_id : 0u);
            this.hendPhoto.SetPhotoFrameIcon((dataById != null) ? dataById.resource_id : 0u);
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(this.curTalkVo.roleId);
            byte dataType = this.curTalkVo.dataType;
            if (info != null)
            {
                dataType = 1;
            }
            // Divorce appears only for the partner. Add appears for non-friends who are not the
            // partner, and delete for friends who are not the partner, so the partner sees
            // neither.
            this.btnDivorce.SetActive(this.curTalkVo.roleId == MeVo.instance.loveId);
            this.btnFriendAdd.SetActive((dataType != 1) && (this.curTalkVo.roleId != MeVo.instance.loveId));
            this.btnFriendAdd.label.text = LanguageManager.GetWord("PrivateChatView_1500");
            this.btnFriendDelete.label.text = LanguageManager.GetWord("PrivateChatView_1600");
            this.btnFriendDelete.SetActive((dataType == 1) && (this.curTalkVo.roleId != MeVo.instance.loveId));
        }

        /// <summary>
        /// Lays out the selected role's history top-down in the scroll panel. With isAddOne false
        /// every bubble is destroyed and the layout state reset, then all records are drawn; with
        /// true only the last record is drawn below the existing ones. Records are marked read, and
        /// if the content overflows the clip height, everything is shifted up.
        /// </summary>
        private void ShowMsgs(bool isAddOne = false)
        {
            if (!isAddOne)
            {
                for (int i = this.MsgPannel.transform.childCount - 1; i >= 0; i--)
                {
                    UnityEngine.Object.Destroy(this.MsgPannel.transform.GetChild(i).gameObject);
                }
                this.msgList.Clear();
                this.lastTime = 0;
                this.magTotalHeight = 0f;
                this.msgIndex = 0;
                this.nextPosY = this.startPosY;
            }
            // Moves the scroll view so its local y becomes -34; from y 50 the move is -84.
            this.chatScrollView.MoveRelative(new Vector3(0f, -34f - this.chatScrollView.transform.localPosition.y, 0f));
            PrivChatVo privChat = Singleton<PrivateChatMode>.Instance.findPrivChat(this.curTalkVo.roleId);
            if (privChat != null)
            {
                Singleton<PrivateChatMode>.Instance.markMsgRead(privChat);
                List<PrivChatRecord> contentList = new List<PrivChatRecord>();
                // In add-one mode only the newest record is drawn; an empty history falls back to
                // the full, empty list.
                if (isAddOne && (privChat.contentList.Count > 0))
                {
                    contentList.Add(privChat.contentList[privChat.contentList.Count - 1]);
                }
                else
                {
                    contentList = privChat.contentList;
                }
                float num2 = 0f;
                foreach (PrivChatRecord record in contentList)
                {
                    this.msgIndex++;
                    // A time label is placed before the first record and before any record more
                    // than 300 after the last labelled one. Because lastTime changes only when a
                    // label is drawn, records at 1000, 1200 and 1400 get labels before 1000 and
                    // 1400 but not before 1200.
                    if ((this.lastTime == 0) || ((record.time - this.lastTime) > 300))
                    {
                        GameObject obj2 = NGUITools.AddChild(this.chatScrollView.gameObject, this.timeTemplate);
                        obj2.transform.localPosition = new Vector3(0f, this.nextPosY, 0f);
                        this.magTotalHeight += 20f;
                        this.nextPosY -= 20f;
                        this.lastTime = record.time;
                        obj2.SetActive(true);
                        obj2.GetComponent<UILabel>().text = TimeUtil.GetTimeYyyymmddHhmmss3((uint) this.lastTime);
                    }
                    GameObject msg = null;
                    // A new bubble is cloned from the own or incoming template whenever msgIndex
                    // has reached the list's count; otherwise the bubble already at that index is
                    // reused.
                    if (this.msgIndex >= this.msgList.Count)
                    {
                        msg = NGUITools.AddChild(this.chatScrollView.gameObject, record.isSelf ? this.msgTemplateRight : this.msgTemplateLeft);
                        msg.gameObject.SetActive(true);
                        msg.transform.Find("Panel/content").GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(Singleton<ChatView>.Instance.ContentOnClick);
                        msg.name = record.isSelf ? "friend/right" : "friend/left";
                        this.msgList.Add(msg);
                    }
                    else
                    {
                        msg = this.msgList[this.msgIndex];
                    }
                    msg.gameObject.SetActive(true);
                    // Own bubbles sit at +215 and incoming ones at -215, both at the current y.
                    msg.transform.localPosition = new Vector3(record.isSelf ? -this.nextPosX : this.nextPosX, this.nextPosY, 0f);
                    Singleton<ChatMode>.Instance.setChatPrivateItem(msg, record);
                    HeadSpriteIcon component = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(msg, "head/icon"));
                    UISprite sprite = NGUITools.FindInChild<UISprite>(msg, "head/background");
                    // Own bubbles take the player's head and frame; incoming ones take the
                    // partner's id and job with the icon and frame stored on that record.
                    if (record.isSelf)
                    {
                        component.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, false, false);
                        SysWardrobeVo vo2 = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint) MeVo.instance.photoFrameID);
                        sprite.SetPhotoFrameIcon((vo2 != null) ? vo2.resource_id : 0u);
                    }
                    else
                    {
                        component.SetInfo(this.curTalkVo.roleId, this.curTalkVo.job, record.senderCustomIcon, false, false);
                        SysWardrobeVo vo5 = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint) record.photoFrame);
                        sprite.SetPhotoFrameIcon((vo5 != null) ? vo5.resource_id : 0u);
                    }
                    // A bubble's height comes from its widget bounds after its content is set, and
                    // moves the next position down by that much.
                    Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(msg.transform, msg.transform);
                    Vector3 size = bounds.size;
                    num2 = size.y;
                    this.magTotalHeight += num2;
                    this.nextPosY -= num2;
                }
                // Overflow is total content height minus the panel's clip height. With 400 of
                // content in a 300 clip, every child moves up 100. In add-one mode the shift is
                // capped at the new bubble's height, because earlier shifts already absorbed the
                // rest: with overflow 100 and a 40-high bubble, the shift is 40.
                float overflow = this.magTotalHeight - this.MsgPannel.clipRange.w;
                if (overflow > 0f)
                {
                    if (isAddOne && (overflow > num2))
                    {
                        overflow = num2;
                    }
                    this.nextPosY += overflow;
                    for (int j = 0; j < this.MsgPannel.transform.childCount; j++)
                    {
                        Transform child = this.MsgPannel.transform.GetChild(j);
                        Vector3 localPosition = child.localPosition;
                        localPosition.y += overflow;
                        child.localPosition = localPosition;
                    }
                    // Scrolling is enabled only when the content overflows the clip height.
                    this.chatScrollView.enabled = true;
                }
                else
                {
                    this.chatScrollView.enabled = false;
                }
            }
        }

        /// <summary>
        /// Turns the audio listener back on. A blank message after trimming only clears the input.
        /// Otherwise the text is filtered, sent as chat type 7, and the target moves up the
        /// stranger ordering, while the waiting view is asked to hold the send button.
        /// </summary>
        private void SendMsgOnClick(GameObject go)
        {
            SoundPlayer.GetAudioListener().enabled = true;
            string content = this.msgInput.value;
            content = content.Trim();
            if (string.Empty == content)
            {
                this.msgInput.value = string.Empty;
            }
            else
            {
                content = Singleton<ChatView>.Instance.FilterContent(content);
                Singleton<ChatView>.Instance.sendMessage.sendChatType = 7;
                Singleton<PrivateChatMode>.Instance.AddStrangerSort(this.curTalkVo);
                Singleton<ChatView>.Instance.DoSend(content, null, 0);
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { this.btn_send });
            }
        }

        /// <summary>
        /// Turns on the add tab 0.04 seconds later through vp_Timer rather than at once.
        /// </summary>
        public void OpenAdd()
        {
            vp_Timer.In(0.04f, () => {
                this.addTog.value = true;
            }, null);
        }

        /// <summary>
        /// Runs on every edit of the search field and returns to the normal list as soon as the
        /// field's label text is empty.
        /// </summary>
        private void LimitSpecialChar()
        {
            if (this.iptSearch.label.text == string.Empty)
            {
                this.onBtnBackClick(null);
            }
        }

        protected override void OnQuickReply(string reply)
        {
            this.msgInput.value = reply;
        }

        /// <summary>
        /// Closes the emotion panel and appends "/" plus the clicked object's name, but only when
        /// the result fits the 30-character limit: 27 characters plus "/12" fits, while "/123" is
        /// dropped.
        /// </summary>
        protected override void EmotionOnClick(GameObject go)
        {
            this.emotionPkgView.SetActive(false);
            string str = "/" + go.name;
            if ((this.msgInput.value + str).Length <= this.msgInput.characterLimit)
            {
                this.msgInput.value = this.msgInput.value + str;
            }
        }

        /// <summary>
        /// Clears the pending chat target and the add flag, so the next open starts from the recent
        /// tab unless a new target is given.
        /// </summary>
        public override void CloseView()
        {
            this.issiliaoopen = null;
            this.isaddfriend = false;
            base.CloseView();
        }

        /// <summary>
        /// Closes without clearing issiliaoopen or isaddfriend, unlike CloseView.
        /// </summary>
        public void BaseCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Asset bundle the base view loads this window's UI from.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Friend/FriendView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override bool isFastestAssetBundleLoad
        {
            get
            {
                return false;
            }
        }
    }
}
