/*
 * Lists the red packets the player has sent as paged rows on a left panel and, after one is
 * picked, shows who received it on a right panel that slides in. Opening hides old rows and
 * requests page 1. Replies arrive through dataUpdatedWithParam as typed messages: send-info pages
 * fill the left grid, and luck-list replies fill the right grid. Rows are cloned from a template,
 * named, and reused by name rather than destroyed. The clear methods hide rows, and new data
 * reactivates them. m_CurPage and m_PageSize, taken from the last reply, drive the load-more entry
 * that requests the next page.
 */
using UnityEngine;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using PCustomDataType;

namespace Com.Game.Module.Guild
{
    public class GuildRedPacketMySendView : BaseView<GuildRedPacketMySendView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// twL moves the left panel forward when the right panel opens and in reverse when it
        /// closes; twR is begun in both cases.
        /// </summary>
        private TweenPosition twR;
        private TweenPosition twL;

        private GameObject m_leftObj;
        private GameObject m_rightObj;

        private UIGrid m_leftGrid;
        private UIGrid m_rightGrid;
        /// <summary>
        /// Template rows are cloned with NGUITools.AddChild; the "z" children are the load-more
        /// entries.
        /// </summary>
        private GameObject m_MyRPGridItem;
        private GameObject m_rightGridItem;
        private UIWidgetContainer m_MyRPGridMore;
        private UIWidgetContainer m_rightGridMore;

        private UILabel lab_money;
        private UILabel lab_getvalue;

        protected override void Init()
        {
            FindInChild<Button>("left/btn_close").onClick = (o) =>
            {
                CloseView();
            };
            m_leftObj = FindChild("left");
            twL = FindInChild<TweenPosition>("left");
            m_leftGrid = FindInChild<UIGrid>("left/content/grid");
            m_MyRPGridItem = FindChild("left/content/grid/item");
            m_MyRPGridMore = FindInChild<UIWidgetContainer>("left/content/grid/z");
            // Requests the next page only while pages remain; e.g. page 2 of 3 asks for page 3,
            // and on the last page nothing is sent. New rows are added beside earlier pages.
            m_MyRPGridMore.onClick = (o) =>
           {
               if (m_CurPage < m_PageSize)
               {
                   Singleton<GuildRedPacketMode>.Instance.SendRedPacketMySendInfo(GuildRedPacketMode.RedPacketChannel.GUILD, (byte)(m_CurPage + 1));
               }
           };
            // The template stays inactive; each clone is activated on its own when filled.
            m_MyRPGridItem.SetActive(false);

            m_rightObj = FindChild("right");
            // The right panel stays hidden until a packet row is clicked.
            m_rightObj.SetActive(false);
            twR = FindInChild<TweenPosition>("right");
            m_rightObj.FindInChild<Button>("btn_close").onClick = (o) =>
            {
                twL.PlayReverse();
                twR.Begin();
                m_rightObj.SetActive(false);
            };

            m_rightGrid = FindInChild<UIGrid>("right/content/grid");
            m_rightGridItem = FindChild("right/content/grid/item");
            m_rightGridMore = FindInChild<UIWidgetContainer>("right/content/grid/z");

            lab_money = FindInChild<UILabel>("right/lab_money");
            lab_getvalue = FindInChild<UILabel>("right/lab_getvalue");
        }

        protected override void HandleAfterOpenView()
        {
            // Resets the left panel in case twL moved it during an earlier opening.
            m_leftObj.transform.localPosition = Vector3.zero;
            m_rightObj.SetActive(false);
            // Hides rows from earlier data before requesting page 1; the reply reactivates the
            // rows it fills.
            ClearRedPacketList();
            Singleton<GuildRedPacketMode>.Instance.SendRedPacketMySendInfo(GuildRedPacketMode.RedPacketChannel.GUILD, 1);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildRedPacketMode>.Instance.dataUpdated += UpdateInfoHandle;
            Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam += UpdateInfoWithHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildRedPacketMode>.Instance.dataUpdated -= UpdateInfoHandle;
            Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam -= UpdateInfoWithHandle;
        }

        private void UpdateInfoWithHandle(object sender, int type, object param)
        {
            if (GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_MYSEND_INFO == type)
            {
                PayRedPacketSendInfoMsg_113_7 info = param as PayRedPacketSendInfoMsg_113_7;
                // Only replies for channel 1 update the list; replies for other channels are
                // ignored.
                if (info.channel == 1)
                {
                    // Page fields are stored before rows are built, because
                    // UpdateRedPacketMySendList uses them for row names and the load-more entry.
                    m_PageSize = info.totalPage;
                    m_CurPage = info.page;
                    UpdateRedPacketMySendList(info.list);
                }
            }
            else if (type == GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_LUCK_LIST)
            {
                PayRedPacketShowRoleLuckMsg_113_6 info = param as PayRedPacketShowRoleLuckMsg_113_6;
                UpdateRedPacketLuckList(info);
            }

        }

        private void UpdateInfoHandle(object sender, int type)
        {

        }

        #region 我发出的红包
        /// <summary>
        /// Both are set from the server reply; a page size of 0 means there is nothing to show.
        /// </summary>
        public byte m_CurPage;
        public byte m_PageSize;
        /// <summary>
        /// Reset only by ClearRedPacketLuckList, which runs each time a packet row is clicked.
        /// </summary>
        private int i_LuckListCount;

        /// <summary>
        /// 我发出的红包
        /// </summary>
        private void UpdateRedPacketMySendList(List<PSendPayRedPacket> list)
        {
            if (m_PageSize == 0)
            {
                // Returns before touching rows, so rows hidden on open stay hidden.
                return;
            }
            m_MyRPGridMore.SetActive(m_CurPage < m_PageSize);
            for (int i = 0; i < list.Count; i++)
            {
                // Two digits for page and two for index, e.g. page 2 row 5 gives "0205"; rows from
                // different pages don't clash, and a page that is requested again reuses its rows.
                string itemName = string.Format("{0:D2}{1:D2}", m_CurPage, i);
                GameObject itemObj = NGUITools.FindChild(m_leftGrid.gameObject, itemName);
                if (itemObj == null)
                {
                    itemObj = NGUITools.AddChild(m_leftGrid.gameObject, m_MyRPGridItem);
                }
                itemObj.name = itemName;
                itemObj.SetActive(true);

                itemObj.FindInChild<UILabel>("lab_title").text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_100"), TimeUtil.GetTimemmddHhmm2(list[i].time));
                itemObj.FindInChild<UILabel>("lab_txt").text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_200"), list[i].recvNum, list[i].packetNum);
                itemObj.FindInChild<UILabel>("lab_RedValue").text = list[i].money.ToString();

                // Copied into locals so each row's click closure keeps its own packet id and
                // amount.
                uint redPackID = list[i].packetId;
                uint money = list[i].money;
                // Clicking a row shows its amount, clears the receiver list, and requests its
                // first page; the slide tweens start only when the right panel is hidden, so
                // switching packets while it is open does not replay them.
                itemObj.FindInChild<UIWidgetContainer>(null).onClick = (o) =>
                {
                    lab_money.text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_300"), money);
                    ClearRedPacketLuckList();
                    Singleton<GuildRedPacketMode>.Instance.SendRedPacketLuckList(redPackID, 1);
                    if (m_rightObj.active == false)
                    {
                        m_rightObj.SetActive(true);
                        twL.PlayForward();
                        twR.Begin();
                    }
                };
            }
            m_leftGrid.Reposition();
        }

        private void UpdateRedPacketLuckList(PayRedPacketShowRoleLuckMsg_113_6 msg)
        {
            // Header shows received count over total count.
            lab_getvalue.text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_400"), msg.recvNum, msg.totalNum);
            for (int i = 0; i < msg.list.Count; i++)
            {
                // i_LuckListCount runs across replies, so rows are matched by a running index.
                // Newly added rows are named after that index so later replies find them again.
                GameObject vItemObj = NGUITools.FindChild(m_rightGrid.gameObject, i_LuckListCount.ToString());
                if (vItemObj == null)
                {
                    vItemObj = NGUITools.AddChild(m_rightGrid.gameObject, m_rightGridItem);
                    vItemObj.name = i_LuckListCount.ToString();
                }
                vItemObj.SetActive(true);

                vItemObj.FindInChild<UILabel>("lab_title").text = string.Format("{0}\n{1}", msg.list[i].name, TimeUtil.GetTimemmddHhmm2(msg.list[i].time));
                vItemObj.FindInChild<UILabel>("lab_RedValue").text = msg.list[i].diam.ToString();
                // The marker label shows only on the row whose roleId equals the reply's bestId.
                vItemObj.FindChild("lab_txt").SetActive(msg.bestId == msg.list[i].roleId);
                i_LuckListCount++;
            }
            // Reposition runs after rows are activated so the grid lays out only the visible rows.
            m_rightGrid.Reposition();
        }

        private void ClearRedPacketLuckList()
        {
            i_LuckListCount = 0;
            // Hides rather than destroys, so later replies can find and reuse rows by name.
            for (int i = 0; i < m_rightGrid.transform.childCount; i++)
            {
                m_rightGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        private void ClearRedPacketList()
        {
            for (int i = 0; i < m_leftGrid.transform.childCount; i++)
            {
                m_leftGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
