/*
 * Fills a paged, vertically scrolling NGUI grid with elf items: owned elves first, then soul
 * entries, 15 slots per page. Pages and items are built lazily. Dragging computes the page at the
 * top, and SetCurPage builds and fills that page plus the next two. Items are cached by global
 * index and pages by number. m_PageState marks pages already filled, so a page is refilled only
 * after SetInfo clears those flags. The gameobject setter must run before SetInfo, and SetInfo
 * must run before any page update.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Elf;

namespace Com.Game.Module.Camp
{
    class ElfStoreScrollN
    {
        public delegate void DelegateOnclick(ElfItem sel);

        /// <summary>
        /// Invoked with the clicked item, for both owned elves and soul entries.
        /// </summary>
        public DelegateOnclick OnClickElf;
        /// <summary>
        /// Invoked after an owned-elf slot is filled; soul slots do not trigger it.
        /// </summary>
        public DelegateOnclick OnSetElfInfo;

        private List<PCustomDataType.PElf> m_InfoList;
        private List<KeyValuePair<SysElfVo, int>> m_SoulList;
        /// <summary>
        /// Keyed by global slot index and never cleared, so items created for an earlier list are
        /// reused.
        /// </summary>
        private Dictionary<int, ElfItem> m_PageItemDic = new Dictionary<int, ElfItem>();
        private Dictionary<int, GameObject> m_PageDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// True for pages already filled since the last SetInfo.
        /// </summary>
        private Dictionary<int, bool> m_PageState = new Dictionary<int, bool>();
        private List<uint> m_SelectList;

        private const int PAGE_SIZE = 15;
        private int i_Count;
        private int i_PageCount;
        private int i_CurPage;
        /// <summary>
        /// Nonzero only while OnClickElf runs, so any item refilled during that callback shows as
        /// selected if its id matches.
        /// </summary>
        private uint i_SelectID;

        private UIScrollView m_scroll;
        private UIGrid m_PageGrid;
        private GameObject m_PageObj;
        private GameObject _gameobject;

        public GameObject gameobject
        {
            get { return _gameobject; }
            // Looks up the grid, the scroll view and the hidden page template that every later
            // method relies on.
            set
            {
                _gameobject = value;
                m_PageGrid = NGUITools.FindInChild<UIGrid>(_gameobject, "PageView");
                m_PageGrid.cellHeight = 400f;
                m_scroll = NGUITools.FindInChild<UIScrollView>(_gameobject, null);
                m_PageObj = NGUITools.FindChild(m_PageGrid.gameObject, "grid");
                m_PageObj.SetActive(false);
                m_scroll.onDragProcess = (Vector3 offset) =>
                {
                    Vector4 clip = m_scroll.panel.finalClipRegion;
                    Bounds bounds = m_scroll.bounds;
                    // The page comes from how far the content's top edge sits above the clip
                    // centre, divided by the clip height: with bounds.max.y 900, clip.y 100 and
                    // clip.w 400, the page is (900-100)/400 = 2.
                    int page = (int)((bounds.max.y - clip.y) / clip.w);
                    // Negative results are ignored, and pages are updated only when the page
                    // number changes.
                    if (i_CurPage != page && page >= 0)
                    {
                        SetCurPage(page, true);
                    }
                };
            }
        }

        public void SetInfo(List<PCustomDataType.PElf> info, List<KeyValuePair<SysElfVo, int>> soul, bool isScroll = true, bool page = true)
        {
            m_InfoList = info;
            m_SoulList = soul ?? new List<KeyValuePair<SysElfVo, int>>();
            m_PageState.Clear();
            i_Count = m_InfoList.Count + m_SoulList.Count;
            if (page)
            {
                // Ceiling division: 31 items give 31/15 = 2 plus 1 for the remainder, so 3 pages;
                // 0 items give 0 pages.
                i_PageCount = i_Count % PAGE_SIZE > 0 ? i_Count / PAGE_SIZE + 1 : i_Count / PAGE_SIZE;
            }
            else
            {
                i_PageCount = 1;
            }
            // Hides cached pages beyond the new count; UpdatePage shows the others again as they
            // are needed.
            foreach (KeyValuePair<int, GameObject> pair in m_PageDic)
            {
                pair.Value.SetActive(pair.Key < i_PageCount);
            }
            if (isScroll)
            {
                Scroll(0f);
            }
        }

        public void SetCurPage(bool page = true)
        {
            SetCurPage(i_CurPage, page);
        }

        /// <summary>
        /// Clamps n to the range 0 to i_PageCount-1. With no pages the current page becomes -1, and
        /// all three updates below return without drawing anything.
        /// </summary>
        public void SetCurPage(int n, bool page = true)
        {
            i_CurPage = n;
            if (i_CurPage >= i_PageCount)
            {
                i_CurPage = i_PageCount - 1;
            }
            if (n < 0)
            {
                i_CurPage = 0;
            }
            UpdatePage(i_CurPage, page);
            UpdatePage(i_CurPage + 1, page);
            UpdatePage(i_CurPage + 2, page);
        }

        /// <summary>
        /// Simulates a click on the first item the dictionary enumerates, then scrolls back to the
        /// start; with no cached items it does nothing.
        /// </summary>
        public void AutoSelect()
        {
            foreach (KeyValuePair<int, ElfItem> pair in m_PageItemDic)
            {
                pair.Value.m_button.onClick(null);
                Scroll(0f);
                break;
            }
        }

        /// <summary>
        /// An out-of-range page is hidden and left unfilled. Otherwise the page comes from the
        /// cache, then from the grid child at index n, then from a copy of the template. Missing
        /// items under it reuse child i or copy child 0, and UpdateInfo fills them afterwards.
        /// </summary>
        public void UpdatePage(int n, bool b)
        {
            if (n < 0 || n >= i_PageCount)
            {
                if (m_PageDic.ContainsKey(n))
                {
                    m_PageDic[n].SetActive(false);
                }
                return;
            }

            GameObject page;
            if (m_PageDic.ContainsKey(n))
            {
                page = m_PageDic[n];
            }
            else
            {
                if (n < m_PageGrid.transform.childCount)
                {
                    page = m_PageGrid.transform.GetChild(n).gameObject;
                }
                else
                {
                    page = NGUITools.AddChild(m_PageGrid.gameObject, m_PageObj);
                }
                page.name = n.ToString();
                m_PageDic[n] = page;
            }
            page.SetActive(true);

            GameObject template = page.transform.GetChild(0).gameObject;
            // In paged mode, page 1 covers indices 15 to 29. In unpaged mode a page has
            // m_InfoList.Count slots, so no slots exist for soul entries.
            int start = b ? n * PAGE_SIZE : n * m_InfoList.Count;
            int count = b ? PAGE_SIZE : m_InfoList.Count;
            for (int i = 0; i < count; i++)
            {
                int index = start + i;
                // Existing items are kept, so repeated calls only add the missing ones.
                if (m_PageItemDic.ContainsKey(index))
                {
                    continue;
                }
                ElfItem item = new ElfItem();
                if (i < page.transform.childCount)
                {
                    item.gameobject = page.transform.GetChild(i).gameObject;
                }
                else
                {
                    item.gameobject = NGUITools.AddChild(page, template);
                }
                item.gameobject.name = index.ToString();
                if (b)
                {
                    // Five columns with 85-unit spacing: slot 7 lands at (7%5*85, 7/5*-85) = (170,
                    // -85).
                    item.gameobject.transform.localPosition = new Vector3(i % 5 * 85, i / 5 * -85, 0f);
                }
                else
                {
                    item.gameobject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                m_PageItemDic[index] = item;
            }

            m_PageGrid.Reposition();
            UpdateInfo(n, b);
        }

        /// <summary>
        /// Each page is filled once; later calls return early even if the data changed, until
        /// SetInfo clears m_PageState.
        /// </summary>
        public void UpdateInfo(int n, bool b)
        {
            if (m_PageState.ContainsKey(n) && m_PageState[n])
            {
                return;
            }
            m_PageState[n] = true;

            int start = b ? n * PAGE_SIZE : n * m_InfoList.Count;
            int count = b ? PAGE_SIZE : m_InfoList.Count;
            for (int i = 0; i < count; i++)
            {
                UpdateItem(start + i);
            }
        }

        /// <summary>
        /// Indices below m_InfoList.Count show owned elves, the next m_SoulList.Count indices show
        /// soul entries, and later indices hide the slot. The item must already exist, which
        /// UpdatePage ensures.
        /// </summary>
        private void UpdateItem(int index)
        {
            ElfItem item = m_PageItemDic[index];
            if (index < m_InfoList.Count)
            {
                item.gameobject.SetActive(true);
                item.SetPElfVo(m_InfoList[index]);
                item.SetZheZhao(false);
                // Selected if this is the item being clicked right now or its id appears in
                // m_SelectList.
                item.Select = i_SelectID == item.m_ElfVo.id || (m_SelectList != null && m_SelectList.Contains(item.m_ElfVo.id));
                ElfMode elfMode = Singleton<ElfMode>.Instance;
                bool inGroup = elfMode.IsElfGroupById((int)item.m_ElfVo.id);
                item.MelmezaObj(inGroup);
                item.FuLin(item.m_ElfVo.state == 2);
                // HHHD takes ElfUpLvlTips only for elves that IsElfGroupById reports; all other
                // elves get false.
                if (elfMode.IsElfGroupById((int)item.m_ElfVo.id))
                {
                    item.HHHD(elfMode.ElfUpLvlTips(item.m_ElfVo));
                }
                else
                {
                    item.HHHD(false);
                }
                item.m_button.onClick = (GameObject o) =>
                {
                    // The item is looked up by the captured index when the click happens, not when
                    // the handler is set.
                    ElfItem clicked = m_PageItemDic[index];
                    i_SelectID = clicked.m_ElfVo.id;
                    if (OnClickElf != null)
                    {
                        OnClickElf(clicked);
                    }
                    // Clearing the id after the callback means later refills show the item
                    // unselected unless m_SelectList holds it.
                    i_SelectID = 0u;
                };
                if (OnSetElfInfo != null)
                {
                    OnSetElfInfo(item);
                }
            }
            else if (index < m_InfoList.Count + m_SoulList.Count)
            {
                // Soul entries follow the owned elves: with 10 elves, index 12 reads
                // m_SoulList[2].
                KeyValuePair<SysElfVo, int> soul = m_SoulList[index - m_InfoList.Count];
                item.gameobject.SetActive(true);
                item.SetPElfVo();
                item.SetSysElfVo(soul.Key);
                item.SetNum(soul.Value);
                // Soul entries match only the clicked id, never m_SelectList.
                item.Select = i_SelectID == item.m_SysElfVo.id;
                item.MelmezaObj(false);
                item.FuLin(false);
                // The HHHD flag turns on once the held count reaches compound_soul.
                item.HHHD(soul.Value >= soul.Key.compound_soul);
                item.m_button.onClick = (GameObject o) =>
                {
                    ElfItem clicked = m_PageItemDic[index];
                    i_SelectID = clicked.m_SysElfVo.id;
                    if (OnClickElf != null)
                    {
                        OnClickElf(clicked);
                    }
                    i_SelectID = 0u;
                };
            }
            else
            {
                // Slots past both lists, such as the tail of the last page, are hidden.
                item.gameobject.SetActive(false);
            }
        }

        /// <summary>
        /// Clears the visible selection on every cached item but leaves m_SelectList as it is.
        /// </summary>
        public void SetSelect()
        {
            foreach (KeyValuePair<int, ElfItem> pair in m_PageItemDic)
            {
                if (pair.Value.Select)
                {
                    pair.Value.Select = false;
                }
            }
        }

        public void SetSelect(List<uint> SelectList)
        {
            // The list is kept, so later UpdateItem calls keep marking its ids; a null or empty
            // list clears all selections instead.
            m_SelectList = SelectList;
            if (m_SelectList == null || m_SelectList.Count <= 0)
            {
                SetSelect();
                return;
            }
            foreach (KeyValuePair<int, ElfItem> pair in m_PageItemDic)
            {
                // Items whose m_ElfVo is null are deselected.
                pair.Value.Select = pair.Value.m_ElfVo != null && m_SelectList.Contains(pair.Value.m_ElfVo.id);
            }
        }

        public void Scroll(float y = 0f)
        {
            // SetInfo and AutoSelect pass 0 here to reset the vertical drag position.
            m_scroll.SetDragAmount(0f, y, false);
        }
    }
}
