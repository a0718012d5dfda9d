/*
 * Drives a three-tab marriage-seeking panel (a hall of listings, a followed list and a fans list),
 * each drawn into a fixed pool of rows taken from its grid at Init. Selecting a tab asks
 * MarrySeekControl for data. The replies come back through MarrySeekMode.dataUpdatedWithParam:
 * code 1 fills the hall, 2 the fans page and 3 the followed page. MarrySeekMode.CD is a shared
 * cooldown stored as an absolute Time.realtimeSinceStartup deadline, with 0 meaning none. The
 * broadcast buttons set it 180 seconds ahead, and Update counts it down every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.main;
using com.game.vo;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.utils;
using PCustomDataType;
using Com.Game;

namespace com.game.module.MarrySeek
{
    class MarrySeekView : BaseView<MarrySeekView>
    {
        /// <summary>
        /// Wraps one pooled row under a grid, and each SetData overload rewires the buttons for its
        /// tab. The row object is hidden on construction and only becomes visible when a SetData
        /// call fills it.
        /// </summary>
        private class MarrySeekItem
        {
            private UILabel labName;
            private HeadSpriteIcon head;
            private UILabel labDesc;
            private UILabel sentiment;
            private UILabel charm;
            public Button btn_ok;
            public Button btn_Flower;
            private GameObject gameObject;
            /// <summary>
            /// Player id of the row's current data. The click lambdas read this field when clicked,
            /// so they act on whatever data was last set into the row, not on the data present when
            /// the lambda was made.
            /// </summary>
            private ulong id;

            public MarrySeekItem(GameObject obj)
            {
                gameObject = obj;
                labName = NGUITools.FindInChild<UILabel>(obj, "name");
                labDesc = NGUITools.FindInChild<UILabel>(obj, "desc");
                sentiment = NGUITools.FindInChild<UILabel>(obj, "sentiment");
                charm = NGUITools.FindInChild<UILabel>(obj, "charm");
                // AddMissingComponent makes sure the head child carries a HeadSpriteIcon even when
                // the prefab lacks one.
                head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "head"));
                btn_ok = NGUITools.FindInChild<Button>(obj, "btn_ok");
                btn_Flower = NGUITools.FindInChild<Button>(obj, "btn_flower");
                // Default flower action opens the flower panel for the row's player. The heartbeat
                // overload of SetData replaces this handler with a choice confirmation, and
                // nothing in the row restores it.
                btn_Flower.onClick = (GameObject o) =>
                {
                    Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(id);
                };
                NGUITools.FindInChild<UIWidgetContainer>(obj, "head").onClick = (GameObject o) =>
                {
                    Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(id);
                };
                obj.SetActive(false);
            }

            /// <summary>
            /// Fills a hall row. The player's own listing gets a publish button gated by the shared
            /// cooldown. Every other listing gets a confirm-then-Heartbeat button whose label and
            /// enabled state follow info.isHeartbeat.
            /// </summary>
            public void SetData(PMarriageSeekingInfo info)
            {
                id = info.id;
                gameObject.SetActive(true);
                labName.text = info.name;
                labDesc.text = info.note;
                sentiment.text = info.hot.ToString();
                charm.text = info.charm.ToString();
                head.SetInfo(info.id, info.job, info.customIcon, false, false);
                // For the player's own listing the flower button is hidden and btn_ok becomes the
                // publish button.
                if (info.id == MeVo.instance.Id)
                {
                    btn_Flower.SetActive(false);
                    btn_ok.SetActive(true);
                    // CD is either 0 or an absolute deadline, so any positive value means a
                    // cooldown is running. While it runs, the button stays disabled and Update
                    // writes the remaining mm:ss into its label.
                    if (Singleton<MarrySeekMode>.Instance.CD <= 0)
                    {
                        btn_ok.label.text = LanguageManager.GetWord("MarrySeekView_900");
                        btn_ok.isEnabled = true;
                    }
                    else
                    {
                        btn_ok.isEnabled = false;
                    }
                    // The lambda captures info, so the note it re-sends is the one from this
                    // refresh. It also starts the same 180-second deadline used by btn_flower and
                    // btn_focus.
                    btn_ok.onClick = (GameObject o) =>
                    {
                        Singleton<Com.Game.Module.Chat.ChatView>.Instance.sendMarrySeek(info.note);
                        Singleton<MarrySeekMode>.Instance.CD = 180 + Time.realtimeSinceStartup;
                        btn_ok.isEnabled = false;
                        MessageManager.Show(LanguageManager.GetWord("MarrySeekView_1000"), MessageManager.ShowType.NORMAL);
                    };
                }
                else
                {
                    btn_Flower.SetActive(true);
                    btn_ok.SetActive(true);
                    btn_ok.onClick = (GameObject o) =>
                    {
                        // The confirmation wraps the Heartbeat request, and id is read only when
                        // OK is pressed.
                        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MarrySeekView_1100"), "OK_CANCEL", () =>
                        {
                            Singleton<MarrySeekControl>.Instance.Heartbeat(id);
                        });
                    };

                    // A zero isHeartbeat leaves the button clickable. Any other value shows a
                    // different label and disables it, so the row cannot repeat the request until
                    // a refresh reports zero.
                    if (info.isHeartbeat == 0)
                    {
                        btn_ok.label.text = LanguageManager.GetWord("MarrySeekView_1200");
                        btn_ok.isEnabled = true;
                    }
                    else
                    {
                        btn_ok.label.text = LanguageManager.GetWord("MarrySeekView_1300");
                        btn_ok.isEnabled = false;
                    }
                }
            }

            /// <summary>
            /// Fills a followed-list row. Unlike SetData, it leaves btn_Flower's visibility and the
            /// constructor's flower handler untouched. btn_ok closes MarryLifeView before
            /// requesting chat role info for the row's player.
            /// </summary>
            public void SetData1(PMarriageSeekingInfo info)
            {
                id = info.id;
                gameObject.SetActive(true);
                labName.text = info.name;
                labDesc.text = info.note;
                sentiment.text = info.hot.ToString();
                charm.text = info.charm.ToString();
                head.SetInfo(info.id, info.job, info.customIcon, false, false);
                btn_ok.onClick = (GameObject o) =>
                {
                    Singleton<com.game.module.marry.MarryLifeView>.Instance.CloseView();
                    Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(id);
                };
            }

            /// <summary>
            /// Fills a fans row from a heartbeat record. The record has no note or hot value, so
            /// desc and sentiment keep whatever text the row already had.
            /// </summary>
            public void SetData(PMarriageSeekingHeartbeat heart)
            {
                id = heart.id;
                gameObject.SetActive(true);
                labName.text = heart.name;
                charm.text = heart.charm.ToString();
                head.SetInfo(heart.id, heart.job, heart.customIcon, false, false);
                btn_ok.onClick = (GameObject o) =>
                {
                    Singleton<com.game.module.marry.MarryLifeView>.Instance.CloseView();
                    Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(id);
                };
                // Replaces the flower handler with a confirmation that puts the shown name into
                // the prompt and calls Choice on OK.
                btn_Flower.onClick = (GameObject o) =>
                {
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("MarrySeekView_1400"), labName.text), "OK_CANCEL", () =>
                    {
                        Singleton<MarrySeekControl>.Instance.Choice(id);
                    });
                };
            }

            /// <summary>
            /// Hides the row only if it is currently active, so repeated refreshes skip rows that
            /// are already hidden.
            /// </summary>
            public void SetActiveFalse()
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Marker object under the fans tab, lit when a new fan arrives while another tab is
        /// showing.
        /// </summary>
        private GameObject tab_fanshhhd;
        /// <summary>
        /// Empty-state objects for each panel, switched on when the latest reply list for that
        /// panel is empty.
        /// </summary>
        private GameObject Hallnone;
        private GameObject Attentionnone;
        private GameObject Fansnone;
        /// <summary>
        /// IsMe, MeItem and MeItemInfo record which hall row holds the player's own listing, so
        /// Update can write the cooldown into that row's button. MeItem and MeItemInfo are cleared
        /// on every hall reply before the rows are scanned.
        /// </summary>
        bool IsMe = false;
        MarrySeekItem MeItem = null;
        PMarriageSeekingInfo MeItemInfo = null;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override int panelID
        {
            get { return 334; }
        }
        private UIToggle tab_Hall;
        private UIToggle tab_Attention;
        private UIToggle tab_Fans;
        GameObject Hall;
        GameObject Attention;
        GameObject Fans;
        Button btn_flower;
        Button btn_focus;
        UILabel btn_flowerTime;
        UILabel btn_focusTime;
        UISprite btn_flowerCD;
        UISprite btn_focusCD;
        List<MarrySeekItem> Hallitems;
        List<MarrySeekItem> AttentionItmes;
        List<MarrySeekItem> FansItems;
        List<PMarriageSeekingHeartbeat> FansList;
        UILabel AttentionNum;
        UILabel FansNum;
        Button btn_ZhengHun;
        /// <summary>
        /// Current and total page for the fans and followed lists, both counted from 1. Each reply
        /// overwrites them, and a reported total of 0 is stored as 1.
        /// </summary>
        int FansPage = 1;
        int AllFansPage = 1;
        int AttentionPage = 1;
        int AllAttentionPage = 1;

        /// <summary>
        /// Wires every button and builds the three row pools from the children of each grid, so the
        /// number of rows per page is whatever the prefab holds.
        /// </summary>
        protected override void Init()
        {
            btn_flower = this.FindInChild<Button>("btn_flower");
            btn_flowerTime = this.FindInChild<UILabel>("btn_flower/CDNum");
            btn_flowerCD = this.FindInChild<UISprite>("btn_flower/CD");
            btn_flower.onClick = OnFlower;
            btn_focus = this.FindInChild<Button>("btn_focus");
            btn_focusTime = this.FindInChild<UILabel>("btn_focus/CDNum");
            btn_focusCD = this.FindInChild<UISprite>("btn_focus/CD");
            btn_focus.onClick = OnFocus;
            Hall = FindChild("Hall");
            Attention = FindChild("Attention");
            Fans = FindChild("Fans");
            tab_Hall = this.FindInChild<UIToggle>("tabs/tab_Hall");
            tab_Attention = this.FindInChild<UIToggle>("tabs/tab_Attention");
            tab_Fans = this.FindInChild<UIToggle>("tabs/tab_Fans");
            tab_fanshhhd = NGUITools.FindChild(tab_Fans.gameObject, "hhhd");
            tab_fanshhhd.SetActive(false);
            // The three toggles share one handler. It fires for the toggle turning off as well as
            // the one turning on, ignores its argument and checks which toggle is now on.
            tab_Hall.onStateChange = tab_Attention.onStateChange = tab_Fans.onStateChange = onMarryTpyeSeek;
            Hallnone = FindChild("Hall/none");
            Attentionnone = FindChild("Attention/none");
            Fansnone = FindChild("Fans/none");
            Hallitems = new List<MarrySeekItem>();
            AttentionItmes = new List<MarrySeekItem>();
            FansItems = new List<MarrySeekItem>();
            this.FindInChild<Button>("Hall/btn_change").onClick = OnHallChange;
            btn_ZhengHun = this.FindInChild<Button>("Hall/btn_zhenghun");
            btn_ZhengHun.onClick = OnZhengHun;
            GameObject HallGrid = FindChild("Hall/grid");
            foreach (Transform child in HallGrid.transform)
            {
                MarrySeekItem item = new MarrySeekItem(child.gameObject);
                Hallitems.Add(item);
            }
            this.FindInChild<Button>("Attention/btn_left").onClick = OnAttentionLeft;
            this.FindInChild<Button>("Attention/btn_right").onClick = OnAttentionRight;
            AttentionNum = this.FindInChild<UILabel>("Attention/num");
            GameObject AttentionGrid = FindChild("Attention/grid");
            foreach (Transform child in AttentionGrid.transform)
            {
                MarrySeekItem item = new MarrySeekItem(child.gameObject);
                AttentionItmes.Add(item);
            }
            this.FindInChild<Button>("Fans/btn_left").onClick = OnFansLeft;
            this.FindInChild<Button>("Fans/btn_right").onClick = OnFansRight;
            FansNum = this.FindInChild<UILabel>("Fans/num");
            GameObject FansGrid = FindChild("Fans/grid");
            foreach (Transform child in FansGrid.transform)
            {
                MarrySeekItem item = new MarrySeekItem(child.gameObject);
                FansItems.Add(item);
            }
        }

        /// <summary>
        /// Sends a chat broadcast formatted with the player's own id, then sets CD to now plus 180
        /// seconds. Update re-enables both broadcast buttons once that deadline passes.
        /// </summary>
        private void OnFlower(GameObject go)
        {
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.sendMarrySeek(string.Format(LanguageManager.GetWord("MarrySeekView_200"), MeVo.instance.Id));
            Singleton<MarrySeekMode>.Instance.CD = 180 + Time.realtimeSinceStartup;
            btn_flower.isEnabled = false;
            MessageManager.Show(LanguageManager.GetWord("MarrySeekView_300"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// Same flow as OnFlower with different message keys. Both buttons share the one CD
        /// deadline.
        /// </summary>
        private void OnFocus(GameObject go)
        {
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.sendMarrySeek(string.Format(LanguageManager.GetWord("MarrySeekView_100"), MeVo.instance.Id));
            Singleton<MarrySeekMode>.Instance.CD = 180 + Time.realtimeSinceStartup;
            btn_focus.isEnabled = false;
            MessageManager.Show(LanguageManager.GetWord("MarrySeekView_400"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// Each branch requests fresh data before showing its panel, and the reply fills the panel
        /// later through DataUpdatedWithParam. The fans and followed tabs always request page 1.
        /// Opening the fans tab clears HasNewFans and its marker.
        /// </summary>
        private void onMarryTpyeSeek(bool state)
        {
            if (tab_Hall.value)
            {
                Singleton<MarrySeekControl>.Instance.GetInfo();
                Hall.SetActive(true);
                Attention.SetActive(false);
                Fans.SetActive(false);
                UpdateHallInfo();
            }
            else if (tab_Attention.value)
            {
                Singleton<MarrySeekControl>.Instance.MyFollow(1);
                Hall.SetActive(false);
                Attention.SetActive(true);
                Fans.SetActive(false);
            }
            else if (tab_Fans.value)
            {
                Singleton<MarrySeekControl>.Instance.MyHeart(1);
                Hall.SetActive(false);
                Attention.SetActive(false);
                Fans.SetActive(true);
                Singleton<MarrySeekMode>.Instance.HasNewFans = false;
                tab_fanshhhd.SetActive(false);
            }
        }

        /// <summary>
        /// A running cooldown keeps both broadcast buttons disabled on reopen, and Update
        /// re-enables them at expiry. A pending HasNewFans flag lights the fans marker.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (Singleton<MarrySeekMode>.Instance.CD != 0)
            {
                btn_flower.isEnabled = false;
                btn_focus.isEnabled = false;
            }
            if (Singleton<MarrySeekMode>.Instance.HasNewFans)
            {
                tab_fanshhhd.SetActive(true);
            }
        }

        /// <summary>
        /// Subscribes to the two model events and the flower model. CancelUpdateHandler removes
        /// exactly these three handlers, and the pair must stay matched.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarrySeekMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<MarrySeekMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarrySeekMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<MarrySeekMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// When FlowerMode reports UPDATE_CODE_3, re-requests whichever tab is showing. The paged
        /// tabs keep their current page, so the visible list is refreshed in place.
        /// </summary>
        private void DataUpdate(object sender, int code)
        {
            if (sender == Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance && code == Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.UPDATE_CODE_3)
            {
                if (tab_Hall.value)
                {
                    Singleton<MarrySeekControl>.Instance.GetInfo();
                }
                else if (tab_Attention.value)
                {
                    Singleton<MarrySeekControl>.Instance.MyFollow((byte)AttentionPage);
                }
                else if (tab_Fans.value)
                {
                    Singleton<MarrySeekControl>.Instance.MyHeart((byte)FansPage);
                }
            }
        }

        /// <summary>
        /// Code 4 signals a new fan. If the fans tab is not showing, the marker is lit. If it is
        /// showing, the flag is cleared so HandleAfterOpenView will not relight the marker later.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (code == 4)
            {
                if (!tab_Fans.value)
                {
                    tab_fanshhhd.SetActive(true);
                }
                else
                {
                    Singleton<MarrySeekMode>.Instance.HasNewFans = false;
                }
            }
        }

        /// <summary>
        /// Dispatches model replies by code, and param's type depends on the code. Code 1 carries a
        /// list of listings, while codes 2 and 3 carry the paged reply messages.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                UpdateHallInfo();
                List<PMarriageSeekingInfo> list = (List<PMarriageSeekingInfo>)param;
                if (list.Count == 0)
                {
                    Hallnone.SetActive(true);
                }
                else
                {
                    Hallnone.SetActive(false);
                }
                MeItem = null;
                MeItemInfo = null;
                // Runs to the longer of the reply and the pool. Rows with data are filled, the
                // rest are hidden, and the row whose id matches the player is remembered for the
                // cooldown display. Example: 3 entries and 6 rows fill rows 0 to 2 and hide rows 3
                // to 5.
                for (int i = 0; i < list.Count || i < Hallitems.Count; i++)
                {
                    if (i < list.Count)
                    {
                        Hallitems[i].SetData(list[i]);
                    }
                    else
                    {
                        Hallitems[i].SetActiveFalse();
                    }
                    if (i < list.Count)
                    {
                        if (list[i].id == MeVo.instance.Id)
                        {
                            IsMe = true;
                            MeItem = Hallitems[i];
                            MeItemInfo = list[i];
                        }
                    }
                }
            }
            else if (code == 2)
            {
                Proto.MarriageSeekingMyHeartbeatMsg_123_5 info = (Proto.MarriageSeekingMyHeartbeatMsg_123_5)param;
                // The reply's page and total overwrite the values the arrows stepped locally, so
                // the indicator follows the server. A pageSum of 0 is stored as 1, which gives an
                // empty list one page for the indicator and the arrow checks.
                AllFansPage = info.pageSum == 0 ? 1 : info.pageSum;
                FansPage = info.page;
                if (info.list.Count == 0)
                {
                    Fansnone.SetActive(true);
                }
                else
                {
                    Fansnone.SetActive(false);
                }
                UpdateFansInfo(info.list);
            }
            else if (code == 3)
            {
                Proto.MarriageSeekingMyFollowMsg_123_8 info = (Proto.MarriageSeekingMyFollowMsg_123_8)param;
                // Same page handling as the fans reply, applied to the followed list.
                AllAttentionPage = info.pageSum == 0 ? 1 : info.pageSum;
                AttentionPage = info.page;
                if (info.list.Count == 0)
                {
                    Attentionnone.SetActive(true);
                }
                else
                {
                    Attentionnone.SetActive(false);
                }
                UpdateAttentionInfo(info.list);
            }
        }

        /// <summary>
        /// Per-frame countdown of the shared CD deadline. While it runs, both broadcast buttons
        /// show the remaining time and a fill of remaining over 180; for example, 45 seconds left
        /// gives 45/180 = 0.25. At expiry the buttons are re-enabled, the fills and texts cleared,
        /// and CD reset to 0.
        /// </summary>
        public override void Update()
        {
            if (Singleton<MarrySeekMode>.Instance.CD != 0)
            {
                // The cast truncates, so 0.6 seconds remaining already gives 0 and takes the
                // expiry branch.
                int cd = (int)(Singleton<MarrySeekMode>.Instance.CD - Time.realtimeSinceStartup);
                if (cd <= 0)
                {
                    cd = 0;
                    btn_focus.isEnabled = true;
                    btn_focusCD.fillAmount = 0;
                    btn_focusTime.text = string.Empty;

                    btn_flower.isEnabled = true;
                    btn_flowerCD.fillAmount = 0;
                    btn_flowerTime.text = string.Empty;
                    Singleton<MarrySeekMode>.Instance.CD = 0;
                }
                else
                {
                    btn_focusTime.text = TimeUtil.GetTimeMmss(cd);
                    btn_focusCD.fillAmount = cd / 180f;
                    btn_flowerTime.text = TimeUtil.GetTimeMmss(cd);
                    btn_flowerCD.fillAmount = cd / 180f;
                }
            }
            // Mirrors the countdown onto the player's own hall row, so its publish button shows
            // the remaining time as its label.
            if (IsMe)
            {
                if (MeItem != null && MeItemInfo != null)
                {
                    if (Singleton<MarrySeekMode>.Instance.CD != 0)
                    {
                        int cd = (int)(Singleton<MarrySeekMode>.Instance.CD - Time.realtimeSinceStartup);
                        if (cd <= 0)
                        {
                            cd = 0;
                            MeItem.btn_ok.label.text = LanguageManager.GetWord("MarrySeekView_500");
                            MeItem.btn_ok.isEnabled = true;
                            Singleton<MarrySeekMode>.Instance.CD = 0;
                        }
                        else
                        {
                            MeItem.btn_ok.label.text = TimeUtil.GetTimeMmss(cd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The button's action depends on TransMitting. When TransMitting is false it opens
        /// MarrySeekIssueView. When true it asks for confirmation, then cancels and requests the
        /// hall again, so the list and the button label refresh through code 1.
        /// </summary>
        private void OnZhengHun(GameObject go)
        {
            if (!Singleton<MarrySeekMode>.Instance.TransMitting)
            {
                Singleton<MarrySeekIssueView>.Instance.OpenView();
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MarrySeekView_600"), "OK_CANCEL", () =>
                {
                    Singleton<MarrySeekControl>.Instance.Cancel();
                    Singleton<MarrySeekControl>.Instance.GetInfo();
                });
            }
        }

        /// <summary>
        /// The label follows TransMitting. This runs when the hall tab is selected and on each hall
        /// reply, so it reflects the model after each refresh.
        /// </summary>
        private void UpdateHallInfo()
        {
            if (!Singleton<MarrySeekMode>.Instance.TransMitting)
            {
                btn_ZhengHun.label.text = LanguageManager.GetWord("MarrySeekView_700");
            }
            else
            {
                btn_ZhengHun.label.text = LanguageManager.GetWord("MarrySeekView_800");
            }
        }

        /// <summary>
        /// Requests another hall list, which arrives as code 1.
        /// </summary>
        private void OnHallChange(GameObject go)
        {
            Singleton<MarrySeekControl>.Instance.GetInfo();
        }

        private void OnXinDong(GameObject go)
        {
            Singleton<MarrySeekControl>.Instance.MyHeart(0);
        }

        /// <summary>
        /// Steps forward unless already on the last page. The page is incremented before the
        /// request and then overwritten by the reply's page. Example: on page 2 of 3 it requests 3;
        /// on 3 of 3 nothing is sent.
        /// </summary>
        private void OnFansRight(GameObject go)
        {
            if (FansPage == AllFansPage)
            {
                return;
            }
            Singleton<MarrySeekControl>.Instance.MyHeart((byte)++FansPage);
        }

        /// <summary>
        /// Steps back unless on page 1, with the same local decrement that the reply later
        /// overwrites.
        /// </summary>
        private void OnFansLeft(GameObject go)
        {
            if (FansPage == 1)
            {
                return;
            }
            Singleton<MarrySeekControl>.Instance.MyHeart((byte)--FansPage);
        }

        /// <summary>
        /// Writes the "page / total" indicator, then fills one row per heartbeat record and hides
        /// the rows beyond the list's length.
        /// </summary>
        private void UpdateFansInfo(List<PMarriageSeekingHeartbeat> FansList)
        {
            FansNum.text = FansPage + " / " + AllFansPage;
            for (int i = 0; i < FansList.Count || i < FansItems.Count; i++)
            {
                if (i < FansList.Count)
                {
                    FansItems[i].SetData(FansList[i]);
                }
                else if (i < FansItems.Count)
                {
                    FansItems[i].SetActiveFalse();
                }
            }
        }

        /// <summary>
        /// Followed-list counterpart of OnFansRight: it stops at AllAttentionPage and requests the
        /// next page through MyFollow.
        /// </summary>
        private void OnAttentionRight(GameObject go)
        {
            if (AttentionPage == AllAttentionPage)
            {
                return;
            }
            Singleton<MarrySeekControl>.Instance.MyFollow((byte)++AttentionPage);
        }

        /// <summary>
        /// Followed-list counterpart of OnFansLeft: it stops at page 1 and requests the previous
        /// page through MyFollow.
        /// </summary>
        private void OnAttentionLeft(GameObject go)
        {
            if (AttentionPage == 1)
            {
                return;
            }
            Singleton<MarrySeekControl>.Instance.MyFollow((byte)--AttentionPage);
        }

        /// <summary>
        /// Fills followed rows with SetData1, which keeps the constructor's flower handler. Rows
        /// beyond the list's length are hidden.
        /// </summary>
        private void UpdateAttentionInfo(List<PMarriageSeekingInfo> AttentionList)
        {
            AttentionNum.text = AttentionPage + " / " + AllAttentionPage;
            for (int i = 0; i < AttentionList.Count || i < AttentionItmes.Count; i++)
            {
                if (i < AttentionList.Count)
                {
                    AttentionItmes[i].SetData1(AttentionList[i]);
                }
                else if (i < AttentionItmes.Count)
                {
                    AttentionItmes[i].SetActiveFalse();
                }
            }
        }
    }
}
