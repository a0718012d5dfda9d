/*
 * Shows a guild red-packet panel with two server-fed lists. The left list is a paged history of
 * notices, and the right list is a swipeable set of packet pages. HandleAfterOpenView requests
 * page 1 of each list. GuildRedPacketMode then pushes results through dataUpdatedWithParam into
 * UpdateInfoWithHandle, which caches each page by number and redraws it. Centering a packet page
 * asks for the next page, and the notice load button asks for the page after the highest one
 * loaded. A packet owner opens a send dialog, picks how many shares to split the packet into, and
 * sends the request through the mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using Proto;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;


namespace Com.Game.Module.Guild
{
        public class GuildRedPacketView : BaseView<GuildRedPacketView> {
            public override string url { get { return "UI/Guild/GuildRedPacketView.assetbundle"; } }
            public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
            public override int panelID { get { return 283; } }
            public override bool isDestroy { get { return true; } }
            /// <summary>
            /// Binds one packet cell prefab to its labels, sprites and buttons, and fills it from a
            /// PGuildRedPacket.
            /// </summary>
            class RedPacketItemClass {
                UILabel lab_name;
                UILabel lab_txt;
                UISprite spr_head;
                UISprite spr_state;
                Button btn_send;

                GameObject m_gameobject;
                /// <summary>
                /// Setting the object looks up the child widgets and wires the click handlers, so
                /// it must run before SetInfo. The handlers read m_info when clicked, so they act
                /// on whichever packet was set last.
                /// </summary>
                public GameObject gameobject { 
                    get   {
                        return m_gameobject;
                    }
                    set {
                        m_gameobject = value;
                        lab_name = NGUITools.FindInChild<UILabel>(m_gameobject, "lab_name");
                        lab_txt = NGUITools.FindInChild<UILabel>(m_gameobject, "lab_txt");
                        btn_send = NGUITools.FindInChild<Button>(m_gameobject, "btn_send");
                        spr_head = NGUITools.FindInChild<UISprite>(m_gameobject, "head");

                        spr_head.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

                        spr_state = NGUITools.FindInChild<UISprite>(m_gameobject, "spr_state");
                        btn_send.onClick = delegate (GameObject o)
                        {
                            GuildRedPacketView.Instance.OpenSendRedWindow(m_info);
                        };
                        NGUITools.FindInChild<UIWidgetContainer>(gameobject, "head").onClick = delegate (GameObject o) {
                            // Clicking a head opens the player menu only for other players;
                            // clicking your own head does nothing.
                            if (m_info.roleId != com.game.vo.MeVo.instance.Id)
                            {
                                Role.PlayerMenuView.Instance.OpenView(m_info.roleId, lab_name.text);
                            }
                        };
                    }
                }
                PGuildRedPacket m_info;
                /// <summary>
                /// Type 1 and any other type use different text templates, each filled with the
                /// recharge and money values.
                /// </summary>
                public void SetInfo(PGuildRedPacket info) {
                    m_info = info;
                    lab_name.text = info.name;
                    spr_head.spriteName = Role.RoleMode.Instance.GetPlayerHeadSpriteName(info.job);

                    if (info.type == 1)
                    {
                        lab_txt.text = string.Format(LanguageManager.GetWord("GuildRedPacketView_100"),info.recharge,info.money);
                    }
                    else
                    {
                        lab_txt.text = string.Format(LanguageManager.GetWord("GuildRedPacketView_200"),info.recharge,info.money);
                    }
                    // State 0 means not yet sent. For such a packet the owner sees the send button
                    // and everyone else sees the "not sent" sprite. Any other state hides the
                    // button and shows the "sent" sprite.
                    if ( info.state == 0 )
                    {
                        spr_state.spriteName = "weifafang";
                        btn_send.SetActive(info.roleId == com.game.vo.MeVo.instance.Id);
                        NGUITools.SetActive(spr_state, info.roleId != com.game.vo.MeVo.instance.Id);
                    } else
                    {
                        btn_send.SetActive(false);
                        NGUITools.SetActive(spr_state, true);
                        spr_state.spriteName = "yifafang";
                    }
                }
            }

            /// <summary>
            /// Wraps one page object that holds up to six packet cells and spreads a page of packet
            /// data across them.
            /// </summary>
            class RedPacketClass {
                List<RedPacketItemClass> m_ItemList;
                UIGrid m_Grid;
                GameObject m_GridItem;

                GameObject m_gameobject;
                public GameObject gameobject { 
                    get {
                        return m_gameobject;
                    }
                    set {
                        m_gameobject = value;
                        m_gameobject.SetActive(true);
                        // Pads the page to six cells by cloning its "item" child, so every page
                        // can show six packets.
                        if (m_gameobject.transform.childCount<6 )
                        {
                            UIGrid grid = NGUITools.FindInChild<UIGrid>(m_gameobject,null);
                            GameObject child = NGUITools.FindChild(m_gameobject,"item");
                            for (int i = m_gameobject.transform.childCount; i < 6; ++i)
                            {
                                NGUITools.AddChild(grid.gameObject, child);
                            }
                            grid.Reposition();

                        }
                        if (m_ItemList == null)
                        {
                            m_ItemList = new List<RedPacketItemClass>();
                        }
                        // Rebuilds the wrappers for all current children, so setting the object
                        // again does not keep stale cells.
                        m_ItemList.Clear();
                        for (int i = 0; i < m_gameobject.transform.childCount; ++i)
                        {
                            RedPacketItemClass item = new RedPacketItemClass();
                            item.gameobject = m_gameobject.transform.GetChild(i).gameObject;
                            m_ItemList.Add(item);
                        }
                    }
                }
                /// <summary>
                /// Hides every cell first and then shows only as many as there are packets. With 4
                /// packets, cells 0 to 3 are filled and cells 4 and 5 stay hidden. Extra packets
                /// beyond the cell count are not shown.
                /// </summary>
                public void SetInfoList(List<PGuildRedPacket> infos) {
                    foreach (var item in m_ItemList)
                    {
                        item.gameobject.SetActive(false);
                    }

                    for (int i=0;i<infos.Count && i<m_ItemList.Count; ++i )
                    {
                        m_ItemList[i].gameobject.SetActive(true);
                        m_ItemList[i].SetInfo(infos[i]);
                    }
                }
            }
            UIGrid m_NoticeGrid;
            GameObject m_NoticeGridItem;
            GameObject m_NoticeNone;
            UIWidgetContainer btn_NoticeLoad;

            UIGrid m_PagesGrid;
            GameObject m_PagesGridItem;
            GameObject m_PagesNone;

            UICenterOnChild m_centerOnchild;

            GameObject m_sendwindow;
            UILabel lab_redValue;
            UILabel lab_redSize;
            UILabel lab_redNum;
            Button btn_SendRed;
            Button btn_SendAdd;
            Button btn_sendButton;

            GameObject m_sousuowin;

            /// <summary>
            /// Notice data cached by server page number.
            /// </summary>
            Dictionary<int, List< PGuildRedPacketNotice >> m_RedPacketNotice;
            /// <summary>
            /// Total notice pages reported by the server; 0 means there are no notices.
            /// </summary>
            int i_RPNoticePageSize;
            /// <summary>
            /// Highest notice page received so far; the load button requests the page after it.
            /// </summary>
            int i_RPNoticeCurrPage;

            /// <summary>
            /// Packet data cached by server page number.
            /// </summary>
            Dictionary<int, List<PGuildRedPacket>> m_RedPacket;
            /// <summary>
            /// Page views keyed by page number. It stays null until the first packet page arrives,
            /// and OnCenterFinish uses its count to judge how many pages are loaded.
            /// </summary>
            Dictionary<int, RedPacketClass> m_RedPacketList;
            int i_RPPageSize;
            int i_RPCurrPage;


            /// <summary>
            /// Share count chosen in the send dialog, kept between the dialog's bounds by
            /// UpdateSendRedWindow.
            /// </summary>
            int m_SendCurrRedNum = 5;
            /// <summary>
            /// Member count plus student count of the player's guild; it is the upper bound for
            /// m_SendCurrRedNum.
            /// </summary>
            int m_SendCurrGuildMemberNum;
            PGuildRedPacket m_SendRedPackInfo;

            protected override void Init() {
                i_RPNoticeCurrPage = 0;

                m_RedPacketNotice = new Dictionary<int, List<PGuildRedPacketNotice>>();
                m_RedPacket = new Dictionary<int, List<PGuildRedPacket>>();
                m_RedPacketList = null;

                FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
                FindInChild<UIWidgetContainer>("help").onClick = (o) =>
                {
                    com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
                };

                m_NoticeNone = FindChild("left/none");
                m_NoticeGrid = FindInChild<UIGrid>("left/content/grid");
                m_NoticeGridItem = NGUITools.FindChild(m_NoticeGrid.gameObject, "item");
                m_NoticeGridItem.SetActive(false);
                // The "z" child acts as a load-more button that requests the next unloaded notice
                // page.
                btn_NoticeLoad = NGUITools.FindInChild<UIWidgetContainer>(m_NoticeGrid.gameObject, "z"); 
                btn_NoticeLoad.onClick = delegate (GameObject o) {
                    GuildRedPacketMode.Instance.SendGetRedPacketNotice(i_RPNoticeCurrPage + 1);
                };


                m_PagesNone = FindChild("right/none");
                m_PagesGrid = FindInChild<UIGrid>("right/content/PageView");
                // The "grid" child is the template for a packet page. It is hidden here, and
                // RedPacketClass reactivates each page it wraps.
                m_PagesGridItem = NGUITools.FindChild(m_PagesGrid.gameObject, "grid");
                m_PagesGridItem.SetActive(false);

                m_centerOnchild = NGUITools.FindInChild<UICenterOnChild>(m_PagesGrid.gameObject, null);
                // When the page view settles on a page, OnCenterFinish decides whether to fetch
                // the following one.
                m_centerOnchild.onCenterFinish = OnCenterFinish;

                m_sendwindow = FindChild("sendwin");
                m_sendwindow.SetActive(false);

                NGUITools.FindInChild<Button>(m_sendwindow, "btn_close").onClick = delegate { m_sendwindow.SetActive(false); };
                lab_redValue = NGUITools.FindInChild<UILabel>(m_sendwindow, "lab_RedValue");
                lab_redNum = NGUITools.FindInChild<UILabel>(m_sendwindow, "lab_rednum");
                lab_redSize = NGUITools.FindInChild<UILabel>(m_sendwindow, "lab_RedSize");
                btn_SendRed = NGUITools.FindInChild<Button>(m_sendwindow, "btn_red");
                btn_SendAdd = NGUITools.FindInChild<Button>(m_sendwindow, "btn_add");
                btn_sendButton = NGUITools.FindInChild<Button>(m_sendwindow, "btn_send");
                // The search window is driven by a separate singleton view. It is bound to the
                // child object here and starts closed.
                Singleton<GuildRedPacketMySendView>.Instance.gameObject = FindChild("sousuowin");
                Singleton<GuildRedPacketMySendView>.Instance.CloseView();
                FindInChild<UIWidgetContainer>("sousuo").onClick = delegate { Singleton<GuildRedPacketMySendView>.Instance.OpenView(); };
                 
            }

            /// <summary>
            /// Closes and destroys the sub-view before the base close, because it is bound to an
            /// object inside this panel.
            /// </summary>
            public override void CloseView()
            {
                Singleton<GuildRedPacketMySendView>.Instance.CloseView();
                Singleton<GuildRedPacketMySendView>.Instance.Destroy();

                base.CloseView();
            }

            protected override void HandleAfterOpenView() {
                // Requests page 1 of both lists; the answers come back through
                // UpdateInfoWithHandle.
                Singleton<Waiting.WaitingView>.Instance.OpenView(true);

                Singleton<GuildRedPacketMode>.Instance.SendGetRedPacketNotice(1);
                Singleton<GuildRedPacketMode>.Instance.SendGetRedPacket(1);
                m_PagesGrid.Reposition();
            }

            /// <summary>
            /// These subscriptions are removed by CancelUpdateHandler and should stay paired with
            /// it.
            /// </summary>
            public override void RegisterUpdateHandler() {
                Singleton<GuildRedPacketMode>.Instance.dataUpdated += UpdateInfoHandle;
                Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam += UpdateInfoWithHandle;
            }
            public override void CancelUpdateHandler() {
                Singleton<GuildRedPacketMode>.Instance.dataUpdated -= UpdateInfoHandle;
                Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam -= UpdateInfoWithHandle;
            }

            void UpdateInfoWithHandle(object sender, int type, object param)
            {
                if (GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_NOTICE == type)
                {
                    PayRedPacketGuildNoticeMsg_113_1 info = param as PayRedPacketGuildNoticeMsg_113_1;
                    this.i_RPNoticePageSize = info.totalPage;

                    // Keeps the highest page seen, so an older page arriving late does not move
                    // the load button backwards.
                    this.i_RPNoticeCurrPage = this.i_RPNoticeCurrPage < info.page ? info.page : this.i_RPNoticeCurrPage;


                    // Stores the notice page and then appends its rows to the grid.
                    m_RedPacketNotice[info.page] = info.notice;
                    UpdateRedPacketNotice(info.page);

                }
                else if (GuildRedPacketMode.UPDATE_GUILD_RED_PACKET == type)
                {
                    PayRedPacketGuildInfoMsg_113_2 info = param as PayRedPacketGuildInfoMsg_113_2;
                    this.i_RPPageSize = info.totalPage;
                    // For packets the current page follows the latest reply, and that page is
                    // redrawn and centered.
                    this.i_RPCurrPage = info.page;
                    m_RedPacket[info.page] = info.info;
                    UpdateRedPacket(i_RPCurrPage);
                } else if( GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_STATE == type )
                {
                    PayRedPacketSendMsg_113_3 info = param as PayRedPacketSendMsg_113_3;
                    // Finds the sent packet in any cached page and marks it as sent. Then it
                    // redraws the centered page, whose object name is its page number, and stops
                    // at the first match.
                    foreach (var item in m_RedPacket)
                    {
                        foreach (var redpacket in item.Value)
                        {
                            if (redpacket.packetId == info.packetId )
                            {
                                redpacket.state = 1;
                                int key = int.Parse(m_centerOnchild.centeredObject.name);
                                UpdateRedPacket(key);
                                return;
                            }
                        }
                    }
                }
            }


            void UpdateInfoHandle(object sender,int type) {
                if (Singleton<GuildMode>.Instance.UPDATE_QIFU == type )
                {
                }

            }

            /// <summary>
            /// Pages are named by their page number. With only page 1 loaded, the count is 1;
            /// centering on "1" gives 1 &gt; 1 false and 1 &lt; total, so page 2 is requested. Once
            /// two pages exist, centering back on "1" gives 2 &gt; 1 and nothing is fetched.
            /// </summary>
            void OnCenterFinish() {
                if (!m_centerOnchild.centeredObject.activeSelf) {
                    return;
                }
                try
                {
                    int page = int.Parse(m_centerOnchild.centeredObject.name);
                    if (m_RedPacketList.Count > page )
                    {
                        return;
                    }
                    if ( page  < i_RPPageSize )
                    {
                        Singleton<GuildRedPacketMode>.Instance.SendGetRedPacket(page + 1);
                        Singleton<WaitingView>.Instance.OpenView(true);
                    }
                }  catch( Exception)
                {
                    Debug.Log("ChangePage error:"+m_centerOnchild.centeredObject.name);
                }
            }

            void UpdateRedPacket(int page) {

                // A total of 0 pages shows the empty-state object instead of the page view.
                if(i_RPPageSize == 0  )
                {
                    m_PagesGrid.SetActive(false);
                    m_PagesNone.SetActive(true);
                    return;
                }
                m_PagesGrid.SetActive(true);
                m_PagesNone.SetActive(false);

                // The first page to arrive reuses the template object itself. Later pages are
                // clones added to the grid, each named by its page number.
                if ( m_RedPacketList == null)
                {
                    m_RedPacketList = new Dictionary<int, RedPacketClass>();
                    m_RedPacketList[page] = new RedPacketClass();
                    m_RedPacketList[page].gameobject = m_PagesGridItem;
                    m_RedPacketList[page].gameobject.name = page.ToString();
                }
                if (m_RedPacketList.ContainsKey(page))
                {
                }
                else {
                    m_RedPacketList[page] = new RedPacketClass();
                    m_RedPacketList[page].gameobject = NGUITools.AddChild(m_PagesGrid.gameObject,m_PagesGridItem);
                    m_RedPacketList[page].gameobject.name = page.ToString();
                }
                m_PagesGrid.Reposition();
                // Requires m_RedPacket[page] to be cached already, which UpdateInfoWithHandle
                // ensures before calling this.
                m_RedPacketList[page].SetInfoList(m_RedPacket[page]);
                // Recentres only if needed, so an unchanged center does not trigger another center
                // callback.
                if ( m_centerOnchild.centeredObject != m_RedPacketList[page].gameobject )
                 m_centerOnchild.CenterOn(m_RedPacketList[page].gameobject.transform);
            }

            void UpdateRedPacketNotice(int page) {
                GameObject parentitem = m_NoticeGrid.gameObject;
                int i=0;
                if (i_RPNoticePageSize == 0)
                {
                    m_NoticeGrid.SetActive(false);
                    m_NoticeNone.SetActive(true);
                    return;
                }
                m_NoticeGrid.SetActive(true);
                m_NoticeNone.SetActive(false);
                // Appends a new row for each notice on this page. Rows from earlier pages remain,
                // so the list grows as pages are loaded.
                foreach (PGuildRedPacketNotice info in m_RedPacketNotice[page])
                {
                    GameObject item = NGUITools.AddChild(parentitem, m_NoticeGridItem);
                    this.SetGameObjNoticeInfo(item, info);
                    // Rows are named by page followed by a two-digit index, so page 2 row 3
                    // becomes "203" and the grid's name order follows load order.
                    item.name = string.Format("{0}{1:D2}", page, i);
                    item.SetActive(true);
                    ++i;
                }
                // The load button stays visible while fewer pages are cached than the server
                // reports in total.
                btn_NoticeLoad.SetActive(m_RedPacketNotice.Count < i_RPNoticePageSize);
                m_NoticeGrid.Reposition();
            }


            /// <summary>
            /// Fills the notice template with a colour tag, a formatted time, the sender's name, a
            /// type word (type 1 or other), the recharge value and the highlighted money text.
            /// </summary>
            void SetGameObjNoticeInfo(GameObject obj,PGuildRedPacketNotice info) {
                NGUITools.FindInChild<UILabel>(obj, "desc").text
                    = string.Format(LanguageManager.GetWord("GuildRedPacketView_300"),
                    "[5b3818]",
                    TimeUtil.GetTimemmddHhmm(info.time),
                    info.name,
                    info.type==1? LanguageManager.GetWord("GuildRedPacketView_400"):LanguageManager.GetWord("GuildRedPacketView_500"),
                    info.recharge,
                    ColorConst.YellowText(info.money.ToString()+ LanguageManager.GetWord("GuildRedPacketView_600"))
                    );
            }

            /// <summary>
            /// Does nothing if the player's guild info is not cached. Otherwise the share count
            /// starts at the smaller of 5 and the guild headcount, and the buttons are rebound so
            /// their closures use this packet.
            /// </summary>
            public void OpenSendRedWindow(PGuildRedPacket info) {
                m_SendRedPackInfo = info;
                GuildBasicInfoMsg_31_6 msg = GuildMode.Instance.GetGuildItem(com.game.vo.MeVo.instance.guildId);
                if ( msg == null )
                {
                    return;
                }
                m_SendCurrGuildMemberNum = msg.info.memberNum + msg.other.studentNum;
                m_SendCurrRedNum = Math.Min(5, m_SendCurrGuildMemberNum);
                btn_SendRed.onClick = delegate {
                    m_SendCurrRedNum--;
                    UpdateSendRedWindow();
                };
                btn_SendAdd.onClick = delegate {
                    m_SendCurrRedNum++;
                    UpdateSendRedWindow();
                };
                // The captured packetId is passed as the send request's first argument. The share
                // count is narrowed to a byte.
                uint roleID = info.packetId;
                btn_sendButton.onClick = delegate {
                    Singleton<WaitingView>.Instance.OpenView(true);
                    Singleton<GuildRedPacketMode>.Instance.SendRedPacketSend(roleID, (byte)m_SendCurrRedNum, LanguageManager.GetWord("GuildRedPacketView_700"));
                    m_sendwindow.SetActive(false);
                };


                UpdateSendRedWindow();
                m_sendwindow.SetActive(true);
            }

            /// <summary>
            /// Clamps the share count: first up to at least 5, then down to the headcount. With 30
            /// members, pressing minus at 5 gives 4, which is raised back to 5. With a headcount of
            /// 3 the result is always 3.
            /// </summary>
            public void UpdateSendRedWindow() {
                m_SendCurrRedNum = Math.Max(m_SendCurrRedNum,5);
                m_SendCurrRedNum = Math.Min(m_SendCurrRedNum, m_SendCurrGuildMemberNum);


                // Both the size text and the value label show the packet's money; only the share
                // count changes in the dialog.
                lab_redSize.text = string.Format(LanguageManager.GetWord("GuildRedPacketView_800"),m_SendRedPackInfo.money );
                lab_redNum.text = m_SendCurrRedNum.ToString();
                lab_redValue.text = m_SendRedPackInfo.money.ToString();

            }

        }
}
