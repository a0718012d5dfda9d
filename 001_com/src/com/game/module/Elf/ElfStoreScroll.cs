/*
 * Shows elf entries in an NGUI scroll view as pages of 15 slots, building and filling each page
 * only when it is needed. Assigning gameobject finds the grid, the scroll view and a hidden page
 * template. It also hooks dragging so that the page under the viewport gets built. SetInfo sets
 * one combined index space of owned entries followed by soul-fragment entries and works out the
 * page count. SetCurPage builds the current page and the two after it: UpdatePage creates or
 * reuses the objects and UpdateInfo binds data once per page. Clicks store i_SelectID and raise
 * OnClickElf. gameobject must be set before any other call, because every other path uses the grid
 * or the scroll view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using com.game.data;
using UnityEngine;
using Com.Game.Utils;
using Com.Game.Module.Elf;

namespace Com.Game.Module.Elf
{
    class ElfStoreScroll
    {
        #region 变量
        /// <summary>
        /// 点击Item回调
        /// </summary>
        public DelegateOnclick OnClickElf;

        public delegate void DelegateOnclick(ElfItem sel);

		/// <summary>
		/// Raised in UpdateInfo for each owned entry as it is bound, never for soul fragments.
		/// </summary>
		public DelegateOnclick OnSetElfInfo;


        /// <summary>
        /// Owned entries take combined indices 0 to Count-1 and fragments follow them, so
        /// m_PageItemDic keys are combined indices, not slot numbers.
        /// </summary>
        private List<PCustomDataType.PElf> m_InfoList;

        /// <summary>
        /// solu List
        /// </summary>
        private List<KeyValuePair<SysElfVo, int>> m_SoulList;

        /// <summary>
        /// key为Item位
        /// </summary>
        private Dictionary<int, ElfItem> m_PageItemDic = new Dictionary<int, ElfItem>();

        /// <summary>
        /// 精灵界面Item
        /// </summary>
        private Dictionary<int, GameObject> m_PageDic = new Dictionary<int, GameObject>();

        /// <summary>
        /// 物品界面Item是否已显示
        /// </summary>
        private Dictionary<int, bool> m_PageState = new Dictionary<int, bool>();

        /// <summary>
        /// 背包中选择的IDList
        /// </summary>
        private List<uint> m_SelectList;

        /// <summary>
        /// 一页中Item的个数
        /// </summary>
        private const int PAGE_SIZE = 15;

        /// <summary>
        /// 记录物品个数
        /// </summary>
        int i_Count;

        /// <summary>
        /// 物品页数
        /// </summary>
        int i_PageCount;

        /// <summary>
        /// 当前页数
        /// </summary>
        int i_CurPage;

        /// <summary>
        /// 当前选中的物品ID
        /// </summary>
        uint i_SelectID;

  
        /// <summary>
        /// ScrollView
        /// </summary>
        UIScrollView m_scroll;

        /// <summary>
        /// 物品界面Grip
        /// </summary>
        UIGrid m_PageGrid;

        /// <summary>
        /// 物品界面物体
        /// </summary>
        GameObject m_PageObj;

        #endregion

        #region 属性
        /// <summary>
        /// 对应预设体赋值
        /// </summary>
        private GameObject _gameobject;
        public GameObject gameobject
        {
            get
            {
                return _gameobject;
            }
            set
            {
                _gameobject = value;
                m_PageGrid = NGUITools.FindInChild<UIGrid>(_gameobject, "PageView");
                // Sets the vertical step between page objects, which m_PageGrid.Reposition
                // applies.
                m_PageGrid.cellHeight = 400;
                m_scroll = NGUITools.FindInChild<UIScrollView>(_gameobject);
                m_PageObj = NGUITools.FindChild(m_PageGrid.gameObject, "grid");
                // Hides the template so it never shows as a page itself; UpdatePage activates each
                // page it uses.
                m_PageObj.gameObject.SetActive(false);
                m_scroll.onDragProcess = delegate(Vector3 o)
                {
                    var rect = m_scroll.panel.finalClipRegion;//中心点和剪裁区域
                    var b = m_scroll.bounds;
                    int page ;
                    // Finds which page the viewport is on from the distance between the content
                    // top and the clip centre, measured in clip heights. Example: max.y 1000,
                    // rect.y 200, rect.w 400 gives 2. The cast truncates toward zero, so only
                    // overscroll of a full clip height or more gives a negative value.
                    page = (int)(((b.max.y - rect.y) / rect.w));
                    // Acts only when the page changes, so a drag within one page rebuilds nothing.
                    if (i_CurPage != page)
                    {
                        if (page >= 0)
                        {
                            SetCurPage(page);
                        }
                    }
                };
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 1.刷新界面 在其他界面调用时 若page为ture 则为页面 若其为false则为滚动条
        /// </summary>
        /// <param name="info"></param>
        public void SetInfo(List<PCustomDataType.PElf> info, List<KeyValuePair<SysElfVo, int>> soul, bool isScroll = true ,bool page = true)
        {
            // Not null-checked; its Count is read on the next line but one.
            m_InfoList = info;

            // A null fragment list becomes an empty one, so the fragment count is zero.
            m_SoulList = soul == null ? new List<KeyValuePair<SysElfVo, int>>() : soul;
            // Forces UpdateInfo to rebind every page with the new data while keeping the existing
            // item wrappers.
            m_PageState.Clear();
            i_Count = m_InfoList.Count + m_SoulList.Count;
            // Rounds up: 31 items gives 2 full pages plus 1, so 3; 30 gives 2; 0 gives 0. In
            // scroll mode there is a single page, and UpdatePage sizes it to the owned-entry
            // count.
            if(page)
                i_PageCount = i_Count % PAGE_SIZE > 0 ? i_Count / PAGE_SIZE + 1 : i_Count / PAGE_SIZE;
            else
                i_PageCount = 1;
            // Hides pages built for an earlier, larger list.
            foreach (var o in m_PageDic)
                o.Value.SetActive(o.Key < i_PageCount);
            // Only moves to the top; it builds no pages itself.
            if (isScroll)
                Scroll(0);
        }

        /// <summary>
        /// 2.滚动到当前页
        /// </summary>
        public void SetCurPage(bool page = true)
        {
            // Rebuilds around the stored page, for example after SetInfo has changed the data.
            SetCurPage(i_CurPage,page);
        }

        /// <summary>
        /// 3. 重置当前页
        /// </summary>
        /// <param name="i_CurPage"></param>
        public void SetCurPage(int i_CurPage,bool page = true)
        {
            this.i_CurPage = i_CurPage;
            // Clamps to the valid range. With 0 pages the index first becomes -1 and then 0, and
            // UpdatePage then just hides page 0.
            if (this.i_CurPage >= i_PageCount)
                this.i_CurPage = i_PageCount - 1;
            if (this.i_CurPage < 0)
                this.i_CurPage = 0;
            UpdatePage(this.i_CurPage,page);
            // Also prepares the two following pages so they are ready before they scroll into
            // view; pages past the end are hidden instead.
            UpdatePage(this.i_CurPage + 1, page);
            UpdatePage(this.i_CurPage + 2, page);
          
        }

        /// <summary>
        /// 4.自动选择时调用
        /// </summary>
        public void AutoSelect(ElfItem cur)
        {
            foreach (var o in m_PageItemDic)
            {
                // Picks the first created owned entry below its level cap of star times 25 (star 2
                // means below level 50), if its id is also in ElfMode's list. Dictionary order
                // decides which one comes first.
                if (o.Value.m_ElfVo!= null && o.Value.m_ElfVo.lvl < o.Value.m_ElfVo.star * 25)
                {
					foreach (var p in Singleton<ElfMode>.Instance.m_elfList) {
						if (p.id == o.Value.m_ElfVo.id) {
							cur = o.Value;
							i_SelectID = o.Value.m_ElfVo.id;
							if(OnClickElf!=null)
								OnClickElf(o.Value);
							// Scrolls back to the top after choosing.
							Scroll();
							return;
						}
					}
                }
            }
			// Fallback: take the first item in the dictionary and trigger it through its button
			// handler. The item may be an owned entry or a soul fragment.
			foreach (var o in m_PageItemDic)
			{
				cur = o.Value;
				i_SelectID = o.Value.m_ElfVo != null ? o.Value.m_ElfVo.id : o.Value.m_SysElfVo.id;
				// Runs the click delegate that UpdateInfo bound, so selection goes through the
				// same path as a user click.
				o.Value.m_button.onClick(null);
				Scroll();
				break;
			}
        }
        #endregion

        /// <summary>
        /// 5.更新界面 缓冲处理
        /// IsPage判断初始化时Item的个数.
        /// </summary>
        /// <param name="n"></param>
        public void UpdatePage(int n,bool IsPage)
        {
            // Out-of-range pages are hidden if they exist and nothing is built for them.
            if (n < 0 || n >= i_PageCount)
            {
                if (m_PageDic.ContainsKey(n))
                    m_PageDic[n].SetActive(false);
                return;
            }
            GameObject o;
            // Page objects come from the cache first, then from an existing grid child (which is
            // renamed and cached), and otherwise from a clone of the template.
            if (m_PageDic.ContainsKey(n))
            {
                o = m_PageDic[n];
            }
            else if (n < m_PageGrid.transform.childCount)
            {
                o = m_PageGrid.transform.GetChild(n).gameObject;
                o.name = n.ToString();
                m_PageDic[n] = o;
            }
            else
            {
                o = NGUITools.AddChild(m_PageGrid.gameObject, m_PageObj);
                o.name = n.ToString();
                m_PageDic[n] = o;
            }
           
            o.SetActive(true);
         
            // The page's first child is the template for any extra item slots.
            var itemobj = o.transform.GetChild(0).gameObject;
            // First combined index on the page: page 2 starts at 30. In scroll mode only page 0
            // exists, so it starts at 0.
            int index = IsPage ? n * PAGE_SIZE : n * m_InfoList.Count;
            int size = IsPage ? PAGE_SIZE : m_InfoList.Count;
            
            for (int i = 0; i < size; i++)
            {
                // Indices that already have a wrapper are skipped, so each index keeps one ElfItem
                // until Reset.
                if (m_PageItemDic.ContainsKey(index))
                    index++;
                else
                {
                    ElfItem item = new ElfItem();
                    if (i < o.transform.childCount)
                        item.gameobject = o.transform.GetChild(i).gameObject;
                    else
                        item.gameobject = NGUITools.AddChild(o, itemobj).gameObject;
                    item.gameobject.name = index.ToString();
                    // Lays slots out in three columns 78 apart and rows 80 apart going down: i 7
                    // sits at column 1, row 2, which is (78, -160).
                    item.gameobject.transform.localPosition = new Vector3(i % 3 * 78, i / 3 * -80, 0);
                    m_PageItemDic[index] = item;
                    index++;
                }
            }
            // Lays the page objects out again, since one may have just been added.
            m_PageGrid.Reposition();
            UpdateInfo(n, IsPage);
        }

        /// <summary>
        /// 6.更新Item
        /// </summary>
        /// <param name="n"></param>
		/// IsPage判断初始化时Item的个数.
        public void UpdateInfo(int n,bool IsPage)
        {
            // A page is bound only once until SetInfo or Reset clears its flag.
            if (m_PageState.ContainsKey(n) && m_PageState[n])
                return;
            m_PageState[n] = true;
            int index = IsPage ? n * PAGE_SIZE : n * m_InfoList.Count;
            int Size = IsPage ? PAGE_SIZE : m_InfoList.Count;
            for (int i = 0; i < Size; i++)
            {
				// Copies the index for the click closures, because index keeps changing in the
				// loop; each click looks the wrapper up again at that time.
				int temindex = index;
                if (index < m_InfoList.Count)
                {
                    m_PageItemDic[index].gameobject.SetActive(true);
                    m_PageItemDic[index].SetPElfVo(m_InfoList[index]);
                    m_PageItemDic[index].SetZheZhao(false);
                    // Highlights this slot if it holds the remembered selection.
                    m_PageItemDic[index].Select = i_SelectID == m_PageItemDic[index].m_ElfVo.id;
                    m_PageItemDic[index].MelmezaObj(Singleton<ElfMode>.Instance.IsElfGroupById((int)m_PageItemDic[index].m_ElfVo.id));

                    m_PageItemDic[index].FuLin(m_PageItemDic[index].m_ElfVo.state == 2);
                    // The red-dot marker shows only for entries in the group that have a level,
                    // star or FuLin tip.
                    if (com.game.module.test.Singleton<ElfMode>.Instance.IsElfGroupById((int)m_PageItemDic[index].m_ElfVo.id)&&
                        (com.game.module.test.Singleton<ElfMode>.Instance.ElfUpLvlTips(m_PageItemDic[index].m_ElfVo)||com.game.module.test.Singleton<ElfMode>.Instance.ElfUpStarTips(m_PageItemDic[index].m_ElfVo) || com.game.module.test.Singleton<ElfMode>.Instance.ElfFuLinTips(m_PageItemDic[index].m_ElfVo)))
                    {
                        m_PageItemDic[index].HHHD(true);
                    }
                    else
                    {
                        m_PageItemDic[index].HHHD(false);

                    }

                    m_PageItemDic[index].m_button.onClick = delegate(GameObject o)
                    {
						if (m_PageItemDic.ContainsKey(temindex))
                        {
							var item = m_PageItemDic[temindex];
							i_SelectID = item.m_ElfVo.id;
							if (OnClickElf != null)
								OnClickElf(item);
                        }

                    };
					if (OnSetElfInfo != null)
						OnSetElfInfo(m_PageItemDic[index]);
                }
                else if (index < m_InfoList.Count + m_SoulList.Count)
                {
                    m_PageItemDic[index].gameobject.SetActive(true);

                    m_PageItemDic[index].SetPElfVo();

                    m_PageItemDic[index].SetSysElfVo(m_SoulList[index - m_InfoList.Count].Key);

                    m_PageItemDic[index].SetNum(m_SoulList[index - m_InfoList.Count].Value);

                    m_PageItemDic[index].Select = i_SelectID == m_PageItemDic[index].m_SysElfVo.id;

                    m_PageItemDic[index].MelmezaObj(false);
                 

                    m_PageItemDic[index].FuLin(false);

                    // The marker shows when the fragment count reaches compound_soul.
                    m_PageItemDic[index].HHHD(m_SoulList[index - m_InfoList.Count].Value >= m_SoulList[index - m_InfoList.Count].Key.compound_soul);

                    m_PageItemDic[index].m_button.onClick = delegate(GameObject o)
                    {
						if (m_PageItemDic.ContainsKey(temindex))
                        {
							var item = m_PageItemDic[temindex];
                            i_SelectID = item.m_SysElfVo.id;
                            if (OnClickElf != null)
                                OnClickElf(item);
                        }
                    };
                }
                else
                {
                    // Slots past the total are hidden: with 31 items, indices 31 to 44 on page 2
                    // are hidden.
                    m_PageItemDic[index].gameobject.SetActive(false);
                }
                index++;
            }
        }

        /// <summary>
        /// 7.设置选中状态 取消选中
        /// </summary>
        public void SetSelect()
        {
            // Clears the flag only on item wrappers that have been created.
            foreach (var o in m_PageItemDic)
            {
                if (o.Value.Select)
                    o.Value.Select = false;
            }
        }

        /// <summary>
        /// 8.设置选中状态 选中选中的位置
        /// </summary>
        /// <param name="SelectList"></param>
        public void SetSelect(List<uint> SelectList)
        {
            // A null or empty list clears every selection.
            m_SelectList = SelectList;
            if (m_SelectList == null || m_SelectList.Count <= 0)
            {
                SetSelect();
                return;
            }
            // With a non-empty list, owned entries whose ids are in the list are marked selected
            // and every fragment is unmarked.
            foreach (var o in m_PageItemDic)
            {
                if (o.Value.m_ElfVo != null)
                {
                   
                    o.Value.Select = m_SelectList.Contains(o.Value.m_ElfVo.id);
                }
                else {
                    o.Value.Select = false;
                }
            }
        }

        /// <summary>
        /// 9.滚动效果
        /// </summary>
        /// <param name="y"></param>
        public void Scroll(float y = 0)
        {
            // y is the vertical drag amount, with 0 at the top.
            m_scroll.SetDragAmount(0, y, false);
        }

        /// <summary>
        /// 10.刷新
        /// </summary>
        public void Reset()
        {
            // Drops the item map and shown flags. Pages and game objects stay, so the next
            // UpdatePage creates fresh ElfItem wrappers over the existing child objects.
            m_PageItemDic.Clear();
            m_PageState.Clear();
        }

    }
}
