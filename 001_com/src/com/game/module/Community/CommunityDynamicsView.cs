/*
 * Shows a community feed of moments, a form for posting a new moment with images, and a reply bar,
 * all switched by which top bar and body panel are active. Requests go out through
 * CommunityMode.GetNextZoneMomentsPage and CommunityControl, and results come back through
 * DataUpdatedWithParam, which lays the moments out into a reusable pool of DynamicItem rows.
 * RegisterUpdateHandler must be active for any list to appear, and a code 5 update must arrive
 * before code 9 edits can be applied. Posting first uploads each chosen image one after another
 * through AliyunHelper and only then sends the text with the uploaded file names.
 */
using Aliyun.OSS;
using static com.game.Main;
using com.game.module.takePhoto;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using Proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Community
{
    class CommunityDynamicsView : BaseView<CommunityDynamicsView>
    {
        GameObject top_def;
        //留言按钮
        GameObject top_reply;
        //发送按钮
        GameObject top_send;
        //热门按钮
        GameObject top_hot;
        GameObject dynamicLayout;
        GameObject none;

        UIScrollView scView;

        /// <summary>
        /// Pool of row views; it starts from the children already under the panel and grows by
        /// cloning the first one, and it never shrinks, so unused rows are only hidden.
        /// </summary>
        List<DynamicItem> items = new List<DynamicItem>();
        UIInput inputReply;
        UIInput inputSendDesc;

        UIToggle btnMy;
        UIToggle btnHome;
        UIToggle btnMyServer;
        UIToggle btnAllServer;
        UIToggle btnOfficial;

        //朋友圈发送
        GameObject objSend;
        //朋友圈
        GameObject objDynamics;
        SendImgItem[] sendImgItem;

        GameObject hhh_tips;


        /// <summary>
        /// Running vertical offset used while laying out rows; it is reset to zero before each full
        /// layout.
        /// </summary>
        float curHeight = 0;
        float noneHeight;

        /// <summary>
        /// Lets OnHome ignore the first time the home toggle turns on and send requests only on
        /// later activations.
        /// </summary>
        bool initHome = false;
        /// <summary>
        /// True while a reposition coroutine is pending, so repeated calls within the same frame
        /// start only one.
        /// </summary>
        bool setReposition = false;
        /// <summary>
        /// Decides whether the default top bar is shown; SetDef, CloseSend, OnLiuyan and SetIsMy
        /// all follow it.
        /// </summary>
        bool isMy = true;

        bool isFistShow = true;
        /// <summary>
        /// Last page received with code 5; code 9 edits and UpdateAll work on this list.
        /// </summary>
        Proto.ZoneMomentsMsg_76_21 zoneMomentsMsg;
        /// <summary>
        /// The moment chosen through OnReply(PZoneMoment), used as the target when the reply button
        /// sends text.
        /// </summary>
        PCustomDataType.PZoneMoment zoneMoment;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy { get { return true; } }

        /// <summary>
        /// Finds every widget and wires the handlers; panel visibility afterwards is driven by
        /// SetDef, SetHot, CloseSend and the reply methods.
        /// </summary>
        protected override void Init()
        {
            top_def = FindChild("top_def");
            top_def.SetActive(isMy);
            NGUITools.FindInChild<Button>(top_def, "btn_dongtai").onClick = OnDongtai;

            top_send = FindChild("top_send");
            top_send.SetActive(false);

            btnHome = NGUITools.FindInChild<UIToggle>(top_def, "btn_home");
            btnHome.onStateChange = OnHome;
            btnMy = NGUITools.FindInChild<UIToggle>(top_def, "btn_my");
            // Each filter toggle requests a page only when it turns on, so switching off another
            // toggle in the same group does not trigger a second request.
            btnMy.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(MeVo.instance.Id);
                }
            };

            objDynamics = FindChild("dynamics");
            objDynamics.SetActive(true);

            objSend = FindChild("send");
            objSend.SetActive(false);

            top_hot = FindChild("top_hot");
            top_hot.SetActive(false);
            btnMyServer = NGUITools.FindInChild<UIToggle>(top_hot, "btn_myServer");
            btnMyServer.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(3);
                }
            };
            btnAllServer = NGUITools.FindInChild<UIToggle>(top_hot, "btn_allServer");
            btnAllServer.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(4);
                }
            };
            btnOfficial = NGUITools.FindInChild<UIToggle>(top_hot, "btn_official");
            btnOfficial.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(2);
                }
            };

            hhh_tips = NGUITools.FindChild(top_def, "btn_tips/hhhd");
            NGUITools.FindInChild<Button>(top_def, "btn_tips").onClick = OnTips;
            //动态
            NGUITools.FindInChild<Button>(top_def, "btn_dongtai").onClick = (o) =>
            {
                top_send.SetActive(true);
                top_def.SetActive(false);
                objDynamics.SetActive(false);
                objSend.SetActive(true);

                top_reply.SetActive(false);
                inputSendDesc.isSelected = true;
            };
            NGUITools.FindInChild<Button>(top_send, "btn_back").onClick = (o) =>
            {
                CloseSend();
            };
            NGUITools.FindInChild<Button>(top_send, "btn_send").onClick = OnSendDynamics;
            inputSendDesc = FindInChild<UIInput>("send/desc");
            NGUITools.FindInChild<Button>(top_send, "btn_biaoqing").onClick = (o) =>
            {
                CommunityView.Instance.OpenEmotions(inputSendDesc);
            };

            //评论
            top_reply = FindChild("top_reply");
            top_reply.SetActive(false);
            inputReply = FindInChild<UIInput>("top_reply/desc");
            NGUITools.FindInChild<Button>(top_reply, "btn_biaoqing").onClick = (o) =>
            {
                CommunityView.Instance.OpenEmotions(inputReply);
            };
            NGUITools.FindInChild<Button>(top_reply, "btn_back").onClick = OnLiuyan;          
            NGUITools.FindInChild<Button>(top_reply, "btn_reply").onClick = OnReply;

            dynamicLayout = FindChild("dynamics/panel");
            none = FindChild("dynamics/none");

            // Rows placed under the panel at design time become the first entries of the pool, and
            // the first one is later the template for clones.
            foreach (Transform t in dynamicLayout.transform)
            {
                DynamicItem item = new DynamicItem(t.gameObject, LayoutReposition);
                items.Add(item);
            }

            scView = NGUITools.FindInChild<UIScrollView>(objDynamics, "panel");

            GameObject sendImg = NGUITools.FindChild(objSend, "items");
            // The image slots are sized from the children under "items"; each slot is given its
            // index.
            sendImgItem = new SendImgItem[sendImg.transform.childCount];
            for (int i = 0; i < sendImg.transform.childCount; i++)
            {
                Transform t = sendImg.transform.GetChild(i);
                SendImgItem item = new SendImgItem(t.gameObject, i);
                sendImgItem[i] = item;
            }

            // The true argument also covers inactive children, so rows that are hidden now still
            // get the drag-end paging hook.
            BoxCollider[] c = objDynamics.GetComponentsInChildren<BoxCollider>(true);
            foreach (BoxCollider b in c)
            {
                UIEventListener.Get(b.gameObject).onDragEnd = ChangeDirection;
            }
        }

        public override void Update()
        {
            // Polled every frame rather than event driven, so the badge follows CommunityMode's
            // flag within one frame.
            hhh_tips.SetActive(CommunityMode.Instance.IsReplyCommentTips);
        }

        void OnHome(bool state)
        {
            if (state)
            {
                // The first activation is skipped; only later switches back to home request page
                // 1.
                if (initHome)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(1);
                }
                initHome = true;
            }
        }

        /// <summary>
        /// NGUI refuses to turn a grouped toggle off unless optionCanBeNone is set, so the hot-tab
        /// toggles are made optional here before being cleared, while home and my stay mandatory.
        /// </summary>
        public void SetDef()
        {
            objDynamics.SetActive(true);
            objSend.SetActive(false);

            btnMyServer.optionCanBeNone = true;
            btnAllServer.optionCanBeNone = true;
            btnOfficial.optionCanBeNone = true;
            btnHome.optionCanBeNone = false;
            btnMy.optionCanBeNone = false;

            top_def.SetActive(isMy);
            top_hot.SetActive(false);
            top_send.SetActive(false);
            top_reply.SetActive(false);

            // Home is selected only when the default bar is visible at all.
            if (isMy)
                btnHome.value = true;
            btnMyServer.value = false;
            btnAllServer.value = false;
            btnOfficial.value = false;
        }
        /// <summary>
        /// Mirror of SetDef: the hot toggles become mandatory and home/my become optional so they
        /// can be cleared, and all-server starts selected.
        /// </summary>
        public void SetHot()
        {
            objDynamics.SetActive(true);
            objSend.SetActive(false);

            btnMyServer.optionCanBeNone = false;
            btnAllServer.optionCanBeNone = false;
            btnOfficial.optionCanBeNone = false;
            btnHome.optionCanBeNone = true;
            btnMy.optionCanBeNone = true;

            top_hot.SetActive(true);
            top_def.SetActive(false);
            top_send.SetActive(false);
            top_reply.SetActive(false);

            btnAllServer.value = true;
            btnMy.value = false;
            btnHome.value = false;
        }


        //新的分页方法，处理轻拖不滚去下一页，以及与拖拽冲突
        public void ChangeDirection(GameObject go)
        {
            if (scView == null || scView.verticalScrollBar == null)
                return;
            if (scView.verticalScrollBar.value >= 0.98)
            {
                CommunityMode.Instance.GetNextZoneMomentsPage(0);
            }
        }

        public void CloseSend()
        {
            // Uses Unity's destroyed-object check, so a call after the view is gone does nothing.
            if (!objSend)
                return;
            top_send.SetActive(false);
            top_def.SetActive(isMy);
            objDynamics.SetActive(true);
            objSend.SetActive(false);

            top_reply.SetActive(false);
            top_hot.SetActive(false);
        }

        /// <summary>
        /// Swaps to the tips view and hides the other two community panels.
        /// </summary>
        void OnTips(GameObject go)
        {
            CommunityTipsView.Instance.gameObject.SetActive(true);
            CommunityTipsView.Instance.UpdateTips();
            CommunityEvdevanYanView.Instance.gameObject.SetActive(false);
            CommunityDynamicsView.Instance.gameObject.SetActive(false);
        }

        void LayoutReposition()
        {
            LayoutRepositionAndSetActive(false);
        }

        public void LayoutRepositionAndSetActive(bool active = false)
        {
            // Bails out while a reposition is already scheduled; the flag is cleared only inside
            // the coroutine.
            if (gameObject == null || setReposition)
                return;
            setReposition = true;

            if (active)
                gameObject.SetActive(true);
            // From here on active means the object's current state, so a false argument keeps
            // whatever state the view already has.
            active = gameObject.activeSelf;

            CoroutineManager.StartCoroutine(_LayoutRepositionAndSetActive(active), true);
        }

        IEnumerator _LayoutRepositionAndSetActive(bool active)
        {
            // Waits one frame so rows changed this frame are settled before the toggle below.
            yield return 0;
            // While the reply view is open, this view is left hidden no matter what was requested.
            if (CommunityReplyView.Instance.gameObject && CommunityReplyView.Instance.gameObject.activeSelf)
            {
                active = false;
            }
            setReposition = false;
            // Switching on and then to the target state makes the object pass through an enabled
            // state, even when it ends up hidden.
            gameObject.SetActive(true);
            gameObject.SetActive(active);
        }

       public void SetIsMy(bool isMy)
        {
            this.isMy = isMy;
            top_def.SetActive(isMy);
        }

        void OnSendDynamics(GameObject go)
        {
            // Empty text is rejected before the cooldown check, so it does not show the cooldown
            // message.
            if (string.IsNullOrEmpty(inputSendDesc.value))
            {
                MessageManager.Show(LanguageManager.GetWord("CommunityDynamicsView_500"));
                return;
            }
            if (CheckCd())
                return;
            WaitingView.Instance.OpenView();
            CoroutineManager.StartCoroutine(OnSendDynamics(), true);
        }

        /// <summary>
        /// Returns true and shows the remaining time while CommunityMode.cdTime is still ahead of
        /// the real-time clock; e.g. cdTime 100 at time 70 shows a 30-second countdown.
        /// </summary>
        public static bool CheckCd()
        {
            if (CommunityMode.Instance.cdTime > Time.realtimeSinceStartup)
            {
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("CommunityDynamicsView_600"), TimeUtil.GetCountdown((int)(CommunityMode.Instance.cdTime - Time.realtimeSinceStartup))));
                return true;
            }
            return false;
        }

        IEnumerator OnSendDynamics()
        {
            // Collects the file names of uploaded images in slot order; empty slots are skipped.
            List<string> imgList = new List<string>();
            for (int i = 0; i < sendImgItem.Length; i++)
            {
                if (!string.IsNullOrEmpty(sendImgItem[i].textureUrl))
                {
                    // string.Empty means no answer yet; the callback sets either a returned value
                    // or null.
                    string etg = string.Empty;
                    AliyunHelper.Instance.AsyncPutObject(sendImgItem[i].textureUrl, (st) =>
                    {
                        etg = st;
                    });
                    // Polls once a frame, so uploads run strictly one at a time.
                    while (etg == string.Empty)
                    {
                        yield return 0;
                    }
                    // A null answer aborts the whole post: the error is shown, the waiting view is
                    // closed, and nothing is sent.
                    if (etg != null)
                    {
                        imgList.Add(sendImgItem[i].fileName);
                    }
                    else
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("CommunityDynamicsView_700"));
                        WaitingView.Instance.CloseView();
                        yield break;
                    }
                    // The slot is cleared only after its upload succeeds.
                    sendImgItem[i].OnClose(null);
                }
            }
            // Reached only when every non-empty slot uploaded; the text and the collected names go
            // out together.
            CommunityControl.Instance.AddZoneComment(inputSendDesc.value, imgList);
        }

        public override void RegisterUpdateHandler()
        {
            CommunityMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            CommunityMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// code 5 carries a fresh page of moments, code 9 one changed moment, and code 13 a moment
        /// to open in the reply view.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 5)
            {
                zoneMomentsMsg = (Proto.ZoneMomentsMsg_76_21)param;
                // Only page 1 (or lower) resets the scroll position, so later pages keep the
                // reader where they were.
                if (zoneMomentsMsg.page <= 1)
                {
                    scView.ResetPosition();
                    if (isFistShow)
                    {
                        isFistShow = false;
                        UIPanel panel = dynamicLayout.gameObject.GetComponent<UIPanel>();
                        var depth = panel.depth;
                        panel.depth = depth;
                    }
                }
                none.SetActive(zoneMomentsMsg.list.Count == 0);
                dynamicLayout.gameObject.SetActive(zoneMomentsMsg.list.Count > 0);
                curHeight = 0;
                // Walks up to the larger of the data count and the pool size: data rows are
                // filled, and extra pool rows are hidden.
                for (int i = 0; i < zoneMomentsMsg.list.Count || i < items.Count; i++)
                {
                    if (i < zoneMomentsMsg.list.Count)
                    {
                        DynamicItem item = null;
                        if (i < items.Count)
                        {
                            item = items[i];
                        }
                        else
                        {
                            // Needs at least one design-time row to clone; each clone also gets
                            // the drag-end paging hook.
                            item = new DynamicItem(NGUITools.AddChild(dynamicLayout.gameObject, items[0].gameObject), LayoutReposition);
                            item.gameObject.transform.localPosition = items[0].gameObject.gameObject.transform.localPosition;
                            items.Add(item);

                            BoxCollider[] c = item.gameObject.GetComponentsInChildren<BoxCollider>(true);
                            foreach (BoxCollider b in c)
                            {
                                UIEventListener.Get(b.gameObject).onDragEnd = ChangeDirection;
                            }
                        }
                        item.gameObject.SetActive(true);
                        // Each row is placed at the current offset, then curHeight is passed by
                        // ref to SetData, so the next row starts wherever this one leaves it.
                        item.gameObject.transform.localPosition = new Vector3(0, curHeight, 0);
                        item.SetData(zoneMomentsMsg.list[i], ref curHeight);
                    }
                    else
                    {
                        items[i].gameObject.SetActive(false);
                    }
                }

            }
            else if (code == 9)
            {
                PCustomDataType.PZoneMoment zone = (PCustomDataType.PZoneMoment)param;
                // Every entry whose id matches is replaced, and the whole list is laid out again
                // because a changed row can change the heights of all rows below it.
                for (int i = 0; i < zoneMomentsMsg.list.Count; i++)
                {
                    if (zoneMomentsMsg.list[i].id == zone.id)
                    {
                        zoneMomentsMsg.list[i] = zone;
                    }
                }
                UpdateAll();
            }
            else if (code == 13)
            {
                PCustomDataType.PZoneMoment pzone = (PCustomDataType.PZoneMoment)param;
                // This view is hidden before the reply view takes the moment, and this view is
                // passed along to the reply view.
                CommunityDynamicsView.Instance.gameObject.SetActive(false);
                CommunityReplyView.Instance.SetPZoneMoment(pzone, this);
            }
        }

        /// <summary>
        /// Same layout pass as code 5 but on the stored list, without touching scroll position or
        /// the empty-state panel.
        /// </summary>
        private void UpdateAll()
        {
            curHeight = 0;
            for (int i = 0; i < zoneMomentsMsg.list.Count || i < items.Count; i++)
            {
                if (i < zoneMomentsMsg.list.Count)
                {
                    DynamicItem item = null;
                    if (i < items.Count)
                    {
                        item = items[i];
                    }
                    else
                    {
                        item = new DynamicItem(NGUITools.AddChild(dynamicLayout.gameObject, items[0].gameObject), LayoutReposition);
                        item.gameObject.transform.localPosition = items[0].gameObject.gameObject.transform.localPosition;
                        items.Add(item);

                        BoxCollider[] c = item.gameObject.GetComponentsInChildren<BoxCollider>(true);
                        foreach (BoxCollider b in c)
                        {
                            UIEventListener.Get(b.gameObject).onDragEnd = ChangeDirection;
                        }
                    }
                    item.gameObject.SetActive(true);
                    item.gameObject.transform.localPosition = new Vector3(0, curHeight, 0);
                    item.SetData(zoneMomentsMsg.list[i], ref curHeight);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }

        //回复留言
        void OnReply(GameObject go)
        {
            // Sends to the moment stored by OnReply(PZoneMoment).
            CommunityControl.Instance.RepZoneComment(zoneMoment.id, inputReply.value);
        }

        //返回留言
        void OnLiuyan(GameObject go)
        {
            // Leaves the reply bar and restores the default bar only when isMy allows it.
            top_def.SetActive(isMy);
            top_reply.SetActive(false);
        }

        //返回动态
        void OnDongtai(GameObject go)
        {
            top_def.SetActive(false);
            top_reply.SetActive(true);
        }

        /// <summary>
        /// Stores the target moment and shows only the reply bar.
        /// </summary>
        public void OnReply(PCustomDataType.PZoneMoment zone)
        {
            zoneMoment = zone;
            top_send.SetActive(false);
            top_def.SetActive(false);
            top_reply.SetActive(true);
        }

        
        /// <summary>
        /// Allowed from level 40 or VIP 2; only then is fileName set to a new name, otherwise the
        /// caller's value is left unchanged and a message is formatted with 2 and 40.
        /// </summary>
        public void OnAddImg(PhotoCallBackDelegate  pcbCallback, ref string fileName)
        {
            if (MeVo.instance.Level >= 40 || MeVo.instance.vip >= 2)
            {
                fileName = GuidTo16String();
                //玩家头像选择界面
                AvatarSelectView.Instance.OpenView(pcbCallback, fileName);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 40));
            }
        }
        /// <summary>
        /// Multiplies (byte + 1) over the 16 bytes of a new Guid, subtracts the current local tick
        /// count, and formats the result as lowercase hex; e.g. bytes 0 and 1 contribute factors 1
        /// and 2.
        /// </summary>
        public static string GuidTo16String()
        {
            long i = 1;
            foreach (byte b in System.Guid.NewGuid().ToByteArray())
                i *= ((int)b + 1);
            return string.Format("{0:x}", i - System.DateTime.Now.Ticks);
        }
    }
}
