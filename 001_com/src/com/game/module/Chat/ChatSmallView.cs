/*
 * Shows a small chat panel on the main screen with the five most recent chat messages, plus friend
 * and community buttons with red dots and a countdown button. Init clones the "TXT/zy" template
 * into five message slots. Each UPDATE_MAIN_CHAT_CONTENT event pushes ChatMode.smallChatVo into a
 * rolling five-entry buffer. A 0.01 s vp_Timer then restarts the ShowMsgs coroutine, which redraws
 * every slot from scratch and stacks them upward with pauses between messages. Each drawn message
 * shows the panel and restarts a 20 s hide timer. Updatehhhd refreshes the countdown and the dots
 * at most once per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Community;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.module.StormDay;
using com.game.vo;
using com.net.debug;
using XLua;
using System;

namespace Com.Game.Module.Chat
{
    [Hotfix]
    class ChatSmallView : BaseView<ChatSmallView>
    {
        private const float chatViewAphla = 0.7f;
        private const float chatViewAphla2 = 0.0f;
        /// <summary>
        /// With guildWar, ShowChatContent keeps only guild chat messages.
        /// </summary>
        public ChatSmallViewType openType = ChatSmallViewType.mainView;
        /// <summary>
        /// Set by OpenView(Transform, ...) and applied as the view's parent in HandleAfterOpenView
        /// when not null.
        /// </summary>
        private Transform parent = null;

        /// <summary>
        /// Optional outside button: hidden while the panel shows messages, and shown again when it
        /// hides or closes.
        /// </summary>
        private Button btn_liaotian;

        private Button btnFriend;
        private Button btnCommunity;
        private UISprite background;
        private BoxCollider clickCollider;
        public Button btn_StormDay;
        private UILabel StormDayTime;
        public UILabel StormDayType;
        private CoroutineTask showMsgTask;
        private UISprite hhhd_friend;
        private UISprite hhhd_community;

        /// <summary>
        /// Slot 0 is the template used for cloning. Init adds it and four copies, so there are five
        /// slots to match the five-message buffer; ShowMsgs clones more only if none is free.
        /// </summary>
        public List<GameObject> msgList = new List<GameObject>();
        private float nextPosX = -145;
        /// <summary>
        /// Running top of the message stack: each message is placed at nextPosY + height + 10, and
        /// that position becomes the new nextPosY.
        /// </summary>
        private float nextPosY;
        private float startPosY = 43;
        private int MAX_HEIGHT = 65;
        private float starPosYDef = 54;
        public UIPanel MsgPannel;
        private UIScrollView chat_scroll_view;

        /// <summary>
        /// Rolling buffer of at most five messages, with the oldest at index 0.
        /// </summary>
        private List<ChatVo> RecMsgList = new List<ChatVo>();
        /// <summary>
        /// True once StormDayType shows the current name; cleared when the countdown reaches zero
        /// so the name is read again.
        /// </summary>
        private bool UpdateStormDayType;


        #region 系统函数

        public bool firstshowhhhd = true;
        /// <summary>
        /// Time.time after which Updatehhhd next refreshes the countdown and the dots.
        /// </summary>
        private float nextShowTipsTime;
        public bool firstLogin = true;

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        public override string url
        {
            get { return "UI/Chat/ChatSmallView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btn_StormDay = FindInChild<Button>("btn_StormDay");
            StormDayTime = FindInChild<UILabel>("btn_StormDay/value");
            StormDayType = FindInChild<UILabel>("btn_StormDay/type");
            // Both labels stay empty until ShowStormDay fills them.
            StormDayType.text = StormDayTime.text = string.Empty;
            btn_StormDay.onClick = (GameObject o) =>
            {
                Singleton<StormDayView>.Instance.OpenView();
            };
            MsgPannel = FindInChild<UIPanel>("TXT");
            chat_scroll_view = MsgPannel.GetComponent<UIScrollView>();
            // Scrolling is off; ShowMsgs places each message by hand.
            chat_scroll_view.enabled = false;
            background = FindInChild<UISprite>("background2");
            clickCollider = FindInChild<BoxCollider>("background2");
            // The background and the chat button both open the full chat UI.
            FindInChild<Button>("background2").onClick = ChatOnClick;
            FindInChild<Button>("btn_chat").onClick = ChatOnClick;
            btnFriend = FindInChild<Button>("btn_friend");
            btnFriend.onClick = onBtnFriend;
            btnCommunity = FindInChild<Button>("btn_community");
            btnCommunity.onClick = onBtnCommunity;

            // Every slot's "content" child routes its clicks to ChatView.ContentOnClick, including
            // clones made later in ShowMsgs.
            var obj = FindInChild<Transform>("TXT/zy").gameObject;
            obj.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = Singleton<ChatView>.Instance.ContentOnClick;
            msgList.Add(obj);
            for (int i = 0; i < 4; i++)
            {
                // All copies start at the template's position until ShowMsgs places them.
                var go = NGUITools.AddChild(obj.transform.parent.gameObject, obj);
                go.transform.localPosition = obj.transform.localPosition;
                go.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = Singleton<ChatView>.Instance.ContentOnClick;
                msgList.Add(go);
            }

            hhhd_friend = FindInChild<UISprite>("btn_friend/hhhd");
            NGUITools.SetActive(hhhd_friend, false);
            
            hhhd_community = FindInChild<UISprite>("btn_community/hhhd");
            NGUITools.SetActive(hhhd_community, false);
        }

        private void onBtnCommunity(GameObject go)
        {
            Singleton<CommunityView>.Instance.OpenView(MeVo.instance.Id, false);
        }

        private void onBtnFriend(GameObject go)
        {
            // Once this is cleared, Updatehhhd hides the friend dot on every call and no longer
            // turns it on. Only the firstLogin path in Updatehhhd, or outside code, sets it back.
            firstshowhhhd = false;
            Singleton<FriendView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Button visibility is re-read on every open.
            btn_StormDay.SetActive(Singleton<StormDayMode>.Instance.IsStormDayOpen);
            base.HandleAfterOpenView();
            if (btn_liaotian) btn_liaotian.SetActive(true);
            if (parent != null)
            {
                gameObject.transform.parent = parent;
            }
            // One above the main view's panel, so messages draw over it: depth 5 gives 6.
            MsgPannel.depth = Singleton<MainView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
        }

        protected override void HandleBeforeCloseView()
        {
            if (btn_liaotian != null)
            {
                btn_liaotian.SetActive(true);
            }
            // Cancels pending vp_Timer calls by method name and stops the redraw, so nothing
            // scheduled runs against a closed view.
            vp_Timer.CancelAll("ChangeAlphaMainChat");
            vp_Timer.CancelAll("HideMianChat");
            vp_Timer.CancelAll("delayShowMsg");
            stopTask();
        }

        /// <summary>
        /// The body is empty, so calling CloseView on this view does nothing.
        /// </summary>
        public override void CloseView()
        {
        }

        /// <summary>
        /// The fields are set before base.OpenView because HandleAfterOpenView reads parent and
        /// btn_liaotian.
        /// </summary>
        public void OpenView(Transform _parent, ChatSmallViewType _openType = ChatSmallViewType.mainView, Button btn_liaotian = null)
        {
            parent = _parent;
            this.btn_liaotian = btn_liaotian;
            openType = _openType;
            base.OpenView();
        }

        public void OpenView(GameObject obj, ChatSmallViewType _openType = ChatSmallViewType.mainView)
        {
            // The given object becomes the view's gameObject before the base open runs.
            gameObject = obj;
            openType = _openType;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += ShowChatContent;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleDataHandler;
            Singleton<StormDayMode>.Instance.dataUpdated += UpdateStormDay;
        }

        /// <summary>
        /// Must unsubscribe exactly the handlers RegisterUpdateHandler added.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= ShowChatContent;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleDataHandler;
            Singleton<StormDayMode>.Instance.dataUpdated -= UpdateStormDay;
        }

        #endregion

        #region UpdateData

        private void UpdateRoleDataHandler(object sender, int code)
        {
            if (Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO == code)
            {
                btn_StormDay.SetActive(Singleton<StormDayMode>.Instance.IsStormDayOpen);
            }
        }

        private void UpdateStormDay(object sender, int code)
        {
            if (code == Singleton<StormDayMode>.Instance.UPDATE_STORM_DAY_INFO)
            {
                btn_StormDay.SetActive(Singleton<StormDayMode>.Instance.IsStormDayOpen);
            }
        }

        private void ShowChatContent(object sender, int code)
        {
            if (
                code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                var chatVo = Singleton<ChatMode>.Instance.smallChatVo;
                // Scroll-type messages never reach this panel.
                if (chatVo.chatType == ((int)ChatMode.EMessageType.SCROLL))
                {
                    return;
                }
                if (openType == ChatSmallViewType.guildWar &&
                    chatVo.chatType != (int)ChatVoType.CHAT_TYPE_GUILD)
                {
                    return;
                }
                // When five are already held, a sixth drops index 0 and is appended, so the count
                // stays five.
                if (RecMsgList.Count < 5)
                {
                    RecMsgList.Add(chatVo);
                }
                else
                {
                    RecMsgList.Remove(RecMsgList[0]);
                    RecMsgList.Add(chatVo);
                }

                stopTask();

                // The Contains check means a burst of messages within 0.01 s schedules one redraw,
                // which shows the whole buffer.
                if (!vp_Timer.Contains("delayShowMsg"))
                {
                    vp_Timer.In(0.01f, delayShowMsg);
                }
            }
        }

        private void delayShowMsg()
        {
            stopTask();

            // Each redraw replaces the previous coroutine instead of running beside it.
            showMsgTask = CoroutineManager.StartCoroutine(ShowMsgs(), true);
        }

        #endregion

        #region UpdateView

        private void ShowMainChat()
        {

            gameObject.SetActive(true);
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(false);
            }

            vp_Timer.CancelAll("HideMianChat");
            // Restarted for every drawn message, so the panel hides 20 s after the last one.
            vp_Timer.In(20f, HideMianChat);
        }

        private void ShowMainChatEnd()
        {

        }

        private void ChangeAlphaMainChat()
        {

        }

        private void HideMianChat()
        {

            gameObject.SetActive(false);
            if (btn_liaotian)
            {

                btn_liaotian.SetActive(true);
            }


        }

        private void HideMainChatEnd()
        {

        }

        public void ClearMsgList()
        {
            // Slots already on screen stay visible until the next redraw hides them.
            stopTask();
            RecMsgList.Clear();
        }

        private void stopTask()
        {
            if (showMsgTask != null)
            {
                showMsgTask.Stop();
                showMsgTask = null;
            }
        }

        private void ShowStormDay()
        {
            if (Singleton<StormDayMode>.Instance.IsStormDayOpen)
            {
                if (!UpdateStormDayType)
                {
                    // Needs StormDayList to hold at least one entry while the event is open.
                    StormDayType.text = Singleton<StormDayMode>.Instance.StormDayList[0].name;
                    UpdateStormDayType = true;
                }

                // Seconds left: StormDayTime minus the server timestamp, compared with 99 * 60 *
                // 60 = 356400.
                int time = Singleton<StormDayMode>.Instance.StormDayTime - com.game.module.SystemData.ServerTime.Instance.Timestamp;
                if (time > 99 * 60 * 60) //超过99小时清空StormDayTime显示
                {
                    StormDayTime.text = string.Empty;
                    return;
                }

                // For example, an event that ended 5 s ago gives -5, which is shown as 0, and the
                // flag is reset so the name is read again.
                if (time <= 0)
                {
                    UpdateStormDayType = false;
                    time = 0;
                }
                StormDayTime.text = TimeUtil.GetTimeHhmmss(time);
            }
            else
            {
                // Hides the button only if it is active now.
                if (btn_StormDay.gameObject.activeSelf)
                {
                    btn_StormDay.SetActive(false);
                }
            }
        }

        private IEnumerator ShowMsgs()
        {
            // Each redraw starts from an empty stack with every slot hidden.
            nextPosY = 0;
            for (int i = 0; i < msgList.Count; i++)
            {
                msgList[i].SetActive(false);
            }
            for (int index = 0; index < RecMsgList.Count; index++)
            {
                ChatVo chatVo = RecMsgList[index];
                GameObject msgObj = null;
                // Reuses the first inactive slot. If all slots are active, a new copy of the first
                // slot is cloned and kept.
                for (int i = 0; i < msgList.Count; i++)
                {
                    if (!msgList[i].activeSelf)
                    {
                        msgObj = msgList[i];
                        break;
                    }
                }
                if (msgObj == null)
                {
                    msgObj = NGUITools.AddChild(msgList[0].transform.parent.gameObject, msgList[0]);
                    msgObj.transform.localPosition = msgList[0].transform.localPosition;
                    msgObj.transform.Find("content")
                        .GetComponent<UIWidgetContainer>()
                        .onClick = Singleton<ChatView>.Instance.ContentOnClick;
                    msgList.Add(msgObj);
                }
                var lb_chat =
                    msgObj.transform.Find("content").GetComponent<UILabel>();
                string allmsg = "";
                // Removes the label's old collider and any link colliders from an earlier draw.
                // DestroyImmediate matters because a deferred destroy would let GetComponent below
                // return the old collider instead of the new one.
                var colliders = msgObj.GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < colliders.Length; i++)
                {
                    UnityEngine.Object.DestroyImmediate(colliders[i]);
                }
                // Returns the display text as Key and the colliders for its clickable parts as
                // Value; those are moved under the label and parked at y = -30000.
                var mgs = Singleton<ChatMode>.Instance.convertMsgBack2(chatVo, lb_chat);
                allmsg = mgs.Key;
                colliders = mgs.Value;

                lb_chat.text = allmsg;
                lb_chat.gameObject.SetActive(true);
                lb_chat.gameObject.AddComponent<BoxCollider>();
                BoxCollider boxCollider = lb_chat.gameObject.GetComponent<BoxCollider>();
                // The collider matches the label's size, and its center x is half the width: a
                // width of 200 gives a center of 100.
                boxCollider.size = new Vector3(lb_chat.width, lb_chat.height);
                boxCollider.center = new Vector3(
                    boxCollider.size.x / 2, 0);
                foreach (var bc in colliders)
                {
                    bc.transform.SetParent(lb_chat.transform);
                    bc.transform.localPosition = new Vector3(0, -30000, 0);
                }
                // Each line counts 27 units. For example, three lines give 81, so the message sits
                // at nextPosY + 91.
                float height = ((UITextList)lb_chat.text_list).lines.Count * 27;
                float posY = starPosYDef;
                // The starPosYDef value is overwritten at once. The position comes only from
                // nextPosY, which is reset at the start of each redraw.
                posY = nextPosY + height + 10;
                msgObj.transform.localPosition = new Vector3(0, posY, 0);

                nextPosX = -85;
                nextPosY = posY;

                startPosY = height + 10;

                ShowMainChat();
                msgObj.SetActive(true);
                // Together with the extra wait below, messages appear 0.5 s apart, with only 0.25
                // s after the last one.
                yield return new WaitForSeconds(0.25f);
                if (index != RecMsgList.Count - 1)
                {
                    yield return new WaitForSeconds(0.25f);
                }
            }
            vp_Timer.In(40, HideMainChatEnd);
            // CancelAll first, so only one ChangeAlphaMainChat call stays pending after a redraw.
            vp_Timer.CancelAll("ChangeAlphaMainChat");
            vp_Timer.In(40, ChangeAlphaMainChat);
        }

        private void ChatOnClick(GameObject go)
        {
            // Closes every open view before the full chat UI opens.
            ViewManager.CloseAllView(false, null);
            StatisLog.SendNewbieStep(10260);
            Singleton<ChatControl>.Instance.OpenChatUI(false);
        }
        #endregion

        #region Update

        public void Updatehhhd()
        {
            // The first call forces the friend dot check on once, whatever onBtnFriend did before.
            if (firstLogin)
            {
                firstshowhhhd = true;
                firstLogin = false;
            }

            // Limits the refresh to once per second.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                ShowStormDay();

                if (firstshowhhhd)
                {
                    // This block only turns the friend dot on; it is turned off below once
                    // firstshowhhhd is false.
                    if (Singleton<FriendMode>.Instance.askList != null && Singleton<FriendMode>.Instance.askList.Count > 0)
                    {
                        NGUITools.SetActive(hhhd_friend, true);
                    }
                    else if (Singleton<PrivateChatMode>.Instance.haveUnReadMsg)
                    {
                        NGUITools.SetActive(hhhd_friend, true);
                    }
                }

                // Set on or off each second from either community flag.
                NGUITools.SetActive(hhhd_community, Singleton<CommunityMode>.Instance.IsShowZoneMessageTip || Singleton<CommunityMode>.Instance.IsReplyCommentTips);
            }

            if (!firstshowhhhd)
            {
                NGUITools.SetActive(hhhd_friend, false);
            }

            base.Update();
        }

        #endregion
    }
}
