/*
 * Shows a muse's fans as ranked rows, with a button that loads the next page and controls for
 * buying and sending return gifts. Init wires the buttons and hides the row template. Opening the
 * view fills the rows and the send controls from MuseMode, sets MuseMode's open flag and stores
 * its gift list in oldList. Paging, buying and sending all go through MuseMode. UpdateFansList and
 * UpdateSendInfo are public so they can be run again when that data changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using PCustomDataType;
using LitJson;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;

namespace com.game.module.muse
{
    public class MuseGiftLogView : BaseView<MuseGiftLogView>
    {
        private UIGrid grid_fans;
        private GameObject item;
        private Button btn_close;
        private Button btn_more;
        private Button btn_buy;
        private Button btn_send;
        private UILabel lab_gift;
        private static ClickCallback fsc;

        public MuseGiftLogView()
        {

        }

        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject o)
            {
                CloseView();
            };

            grid_fans = this.FindInChild<UIGrid>("scrollView/grid");
            btn_more = this.FindInChild<Button>("scrollView/grid/z");
            btn_more.onClick = MoreOnClick;
            // Row template named 0000 stays in the grid, hidden; UpdateFansList finds it by that
            // name and reuses it as row 0, then clones it for the other rows.
            item = FindChild("scrollView/grid/0000");
            item.SetActive(false);
            btn_buy = this.FindInChild<Button>("btn_add");
            btn_buy.onClick = BuyOnClick;
            lab_gift = this.FindInChild<UILabel>("gift");
            btn_send = this.FindInChild<Button>("btn_send");
            btn_send.onClick = SendOnClick;
        }

        private void SendOnClick(GameObject go)
        {

            // Sending needs at least one return gift. A count of zero shows the
            // message instead.
            if (MuseMode.Instance.returnGiftCount > 0)
            {
                MuseMode.Instance.ReturnGift();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("MuseGiftLogView_200"), MessageManager.ShowType.NORMAL);
            }
        }

        private void BuyOnClick(GameObject go)
        {
            // The confirm text shows the first diam entry of price record 4914, and BuySendGift
            // runs only when the player presses OK.
            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MuseGiftLogView_100"), BaseDataMgr.instance.GetDataById<SysPriceVo>(4914u).diam [0]), "OK_CANCEL", delegate {
                MuseMode.Instance.BuySendGift();
            }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void MoreOnClick(GameObject go)
        {
            if (MuseMode.Instance.museID != 0)
            {
                // The pre-increment stores and requests the next page: with fansPage 1, page 2 is
                // requested and fansPage is already 2 before any reply arrives.
                MuseMode.Instance.RefreshFansList(MuseMode.Instance.museID, ++MuseMode.Instance.fansPage);
            }
            else
            {
                // A museID of 0 falls back to the player's own id.
                MuseMode.Instance.RefreshFansList(MeVo.instance.Id, ++MuseMode.Instance.fansPage);
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateFansList();
            UpdateSendInfo();
            MuseMode.Instance.isOpenGiftLogView = true;
            MuseMode.Instance.oldList = MuseMode.Instance.giftList;
        }

        protected override void HandleBeforeCloseView()
        {
            MuseSuccessView.Instance.UpdateTips();
            MuseView.Instance.UpdateTips();
            // Tips on both muse views are refreshed before the open flag is cleared.
            MuseMode.Instance.isOpenGiftLogView = false;
        }

        public void UpdateSendInfo()
        {
            // Send, buy and the count label are visible only in muse state 3, but the count text
            // below is refreshed in every state.
            if (MuseMode.Instance.museState == 3)
            {
                btn_send.SetActive(true);
                btn_buy.SetActive(true);
                NGUITools.SetActive(lab_gift, true);
            }
            else
            {
                btn_send.SetActive(false);
                btn_buy.SetActive(false);
                NGUITools.SetActive(lab_gift, false);
            }
            lab_gift.text = MuseMode.Instance.returnGiftCount.ToString();
        }

        public void UpdateFansList()
        {
            // The more button hides once the current page reaches the page total, for example page
            // 3 of 3.
            if (MuseMode.Instance.fansPage >= MuseMode.Instance.fansPageSum)
            {
                btn_more.SetActive(false);
            }
            else
            {
                btn_more.SetActive(true);
            }
            List<PMuseFan> giftRoleList = MuseMode.Instance.fansList;
            GameObject go;
            if (giftRoleList != null)
            {
                // The loop runs to the larger of the fan count and the existing rows, where
                // childCount minus one leaves out the more button, which is also a grid child.
                // Rows left over from a longer list get hidden: with 3 fans and rows 0000 to 0004,
                // rows 3 and 4 are turned off.
                for(int i = 0; i < giftRoleList.Count || i < grid_fans.transform.childCount - 1; i++)
                {
                    go = NGUITools.FindChild(grid_fans.gameObject, string.Format("{0:d4}", i));
                    if (go == null)
                    {
                        go = NGUITools.AddChild(grid_fans.gameObject, item);
                    }
                    if(i >= giftRoleList.Count)
                    {
                        go.SetActive(false);
                    }
                    else
                    {
                        // Clones are renamed to their four-digit index so the lookup above finds
                        // them on the next refresh.
                        go.name = string.Format("{0:d4}", i);
                        go.SetActive(true);
                        NGUITools.FindInChild<UILabel>(go, "name").text = giftRoleList[i].name;
                        // Rank is one-based, so the fan at index 0 shows 1.
                        NGUITools.FindInChild<UILabel>(go, "num").text = (i + 1).ToString();
                        NGUITools.FindInChild<UILabel>(go, "sum").text = giftRoleList[i].repu.ToString();
                        // The marker shows when this fan's id is in sendRole.
                        NGUITools.FindChild(go, "hav").SetActive(MuseMode.Instance.sendRole.Contains(giftRoleList[i].id));
                        // Rows alternate backgrounds: even indexes use liebiaodi1, odd ones
                        // liebiaodi2.
                        if (i % 2 == 0)
                        {
                            NGUITools.FindInChild<UISprite>(go, "neikuang").spriteName = "liebiaodi1";
                        }
                        else
                        {
                            NGUITools.FindInChild<UISprite>(go, "neikuang").spriteName = "liebiaodi2";
                        }
                        // The fan is copied into a local for each iteration, so each row's click
                        // handler opens its own fan rather than sharing the loop counter.
                        PMuseFan museFan = giftRoleList[i];
                        go.GetComponent<Button>().onClick = delegate(GameObject o)
                        {
                            MuseTipsView.Instance.MyOpenView(museFan, false);
                        };
                    }
                }
                grid_fans.Reposition();
            }
        }
    }
}
