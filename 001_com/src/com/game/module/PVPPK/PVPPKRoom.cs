/*
 * Drives the two-player PK room window. It finds the slot grid and buttons once, then refreshes
 * the title, slots and button visibility from the shared PVPPKMode state whenever that model
 * raises an update. It also runs a one-second countdown label toward PKStartTime. Button clicks
 * only forward requests to PVPPKControl, and the window changes only when the model notifies back.
 * Opening the view refreshes it and may start the countdown; closing it stops the countdown and
 * disposes each slot's model.
 */
namespace com.game.module.PVPPK
{
    using com.game.module.test;
    using com.game.vo;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class PVPPKRoom : BaseView<PVPPKRoom>
    {
        private ItemAsynCreater grid;
        private Button btn_close;
        private UILabel lab_title;
        private Button btn_quit;
        private Button btn_start;
        private Button btn_invite;
        private UILabel lab_ds;

        /// <summary>
        /// Dispatches model notifications by code: one value refreshes the room, one starts the
        /// countdown and one cancels it. Any other code is ignored, and the param argument is never
        /// read.
        /// </summary>
        private void _dataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 0x7d0:
                    this.UpdateInfo();
                    return;

                case 0xbb8:
                    this.PVPPKPlayCountDown();
                    return;

                case 0xfa0:
                    this.CancelCountDown();
                    return;
            }
        }

        private void CancelCountDown()
        {
            NGUITools.SetActive(this.lab_ds, false);
            // Stops the pending one-second reschedule queued by PVPPKPlayCountDown, so the label
            // does not come back after being hidden here.
            vp_Timer.CancelAll("PVPPKPlayCountDown");
        }

        public override void CancelUpdateHandler()
        {
            // Must mirror RegisterUpdateHandler, otherwise the closed view would keep receiving
            // model updates.
            Singleton<PVPPKMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this._dataUpdatedWithParam);
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateInfo();
            // The countdown only starts if the start time has not passed yet. PKStartTime is
            // compared directly against Time.time, so it must be on that clock.
            if (Time.time <= Singleton<PVPPKMode>.Instance.PKStartTime)
            {
                this.PVPPKPlayCountDown();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            this.CancelCountDown();
            // Each pooled slot holds a loaded role model that is released here before the view is
            // destroyed (isDestroy is true).
            foreach (GameObject obj2 in this.grid.itemList)
            {
                obj2.GetComponent<PVPPKRoomPlayerView>().Dispose();
            }
        }

        protected override void Init()
        {
            // Items are cloned from the child named item, and GetPoolItem in UpdateInfo reuses
            // them by index.
            this.grid = base.FindChild("grid").AddComponent<ItemAsynCreater>();
            this.grid.itemTemplete = NGUITools.FindChild(this.grid.gameObject, "item");
            this.btn_close = base.FindInChild<Button>("btn_close");
            this.btn_close.onClick = e => base.CloseView();
            this.lab_title = base.FindInChild<UILabel>("lab_title");
            this.btn_quit = base.FindInChild<Button>("btn_quit");
            this.btn_start = base.FindInChild<Button>("btn_start");
            this.btn_invite = base.FindInChild<Button>("btn_invite");
            this.lab_ds = base.FindInChild<UILabel>("lab_ds");
            NGUITools.SetActive(this.lab_ds, false);
            this.btn_quit.onClick = new UIWidgetContainer.VoidDelegate(this.OnQuitRoom);
            this.btn_start.onClick = new UIWidgetContainer.VoidDelegate(this.OnStart);
            this.btn_invite.onClick = new UIWidgetContainer.VoidDelegate(this.OnInvite);
        }

        private void OnInvite(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqInvite();
        }

        private void OnQuitRoom(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqQuitRoom();
        }

        private void OnStart(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqPKStart();
        }

        private void PVPPKPlayCountDown()
        {
            if ((this.gameObject != null) && (this.lab_ds != null))
            {
                // The cast truncates toward zero. With 4.7 seconds left the label shows 4, and
                // -0.5 also becomes 0, so a start time that has just passed still shows 0.
                int num = (int) (Singleton<PVPPKMode>.Instance.PKStartTime - Time.time);
                // A zero PKStartTime means no start is scheduled, so the label stays hidden.
                if (num < 0f || Singleton<PVPPKMode>.Instance.PKStartTime == 0f)
                {
                    NGUITools.SetActive(this.lab_ds, false);
                }
                else
                {
                    NGUITools.SetActive(this.lab_ds, true);
                    TweenScale component = this.lab_ds.GetComponent<TweenScale>();
                    // Restarting the scale tween from the beginning makes the label pulse on every
                    // tick.
                    component.ResetToBeginning();
                    component.PlayForward();
                    this.lab_ds.text = num.ToString();
                    // While time remains, the method reschedules itself every second. At 0 it
                    // shows 0 for one more second and then hides the label. With 3.2 s left, the
                    // label shows 3, 2, 1 and 0, then hides.
                    if (num > 0f)
                    {
                        vp_Timer.In(1f, new vp_Timer.Callback(this.PVPPKPlayCountDown), null);
                    }
                    else
                    {
                        vp_Timer.In(1f, delegate {
                            if (this.lab_ds != null)
                            {
                                NGUITools.SetActive(this.lab_ds, false);
                            }
                        }, null);
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            // This subscription lets the model push refresh and countdown codes into
            // _dataUpdatedWithParam.
            Singleton<PVPPKMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this._dataUpdatedWithParam);
        }

        private void UpdateInfo()
        {
            this.lab_title.text = string.Format(LanguageManager.GetWord("PVPPKRoom_100"), Singleton<PVPPKMode>.Instance.roomID);
            List<PPkPlayer> myRoomInfo = Singleton<PVPPKMode>.Instance.myRoomInfo;
            // With fewer than two players no match can start, so any running countdown is stopped.
            if (myRoomInfo.Count < 2)
            {
                this.CancelCountDown();
            }
            // All pooled items are hidden first. The loop then reactivates exactly two slots, each
            // filled from the player list or shown as empty.
            this.grid.SetItemListActive(false);
            for (int i = 0; i < 2; i++)
            {
                PVPPKRoomPlayerView poolItem = this.grid.GetPoolItem<PVPPKRoomPlayerView>(i);
                if (myRoomInfo.Count > i)
                {
                    poolItem.SetInfo(myRoomInfo[i]);
                }
                else
                {
                    poolItem.SetNone();
                }
            }
            this.grid.Reposition();
            // Invite is offered only while a slot is still free.
            this.btn_invite.SetActive(myRoomInfo.Count < 2);
            if (Singleton<PVPPKMode>.Instance.RoomOwnerID == MeVo.instance.Id)
            {
                // Only the room owner sees Start, and only when Invite is hidden, which means two
                // players are present. The check reads activeInHierarchy, so it also depends on
                // the invite button's parents being active.
                this.btn_start.SetActive(!this.btn_invite.gameObject.activeInHierarchy);
            }
            else
            {
                this.btn_start.SetActive(false);
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override string url
        {
            get
            {
                return "UI/PVPPK/PKRoom.assetbundle";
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
    }
}
