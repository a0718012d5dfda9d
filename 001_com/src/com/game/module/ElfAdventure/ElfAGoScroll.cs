/*
 * Shows owned elves and then soul entries (a SysElfVo with a count) as one paged grid of ElfItem
 * slots inside an NGUI scroll view. Setting gameobject finds the page grid and the page template
 * and hooks dragging, so the page at the top of the clip region and the two after it get filled
 * through SetCurPage. UpdatePage reuses or clones page and item objects, stored by page number and
 * by global entry index, and then UpdateInfo binds data to a page once until the next SetInfo
 * clears m_PageState. gameobject must be set before SetInfo, and SetInfo must run before any page
 * is updated.
 */
using System.Collections.Generic;

using UnityEngine;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Elf;

namespace com.game.module.ElfAdventure
{
	class ElfAGoScroll  
	{
		public ElfAGoScroll()
		{
			// m_PageItemDic is keyed by global entry index (page * PAGE_SIZE + slot in paged
			// mode), m_PageDic by page number, and m_PageState marks pages whose data is already
			// bound.
			m_PageItemDic = new Dictionary<int, ElfItem>();
			m_PageDic = new Dictionary<int, GameObject>();
			m_PageState = new Dictionary<int, bool>();
		}

		public delegate void DelegateOnclick( ElfItem sel);
		public DelegateOnclick OnClickElf;
		public DelegateOnclick OnSetElfInfo;
		List<PCustomDataType.PElf> m_InfoList;
		List<KeyValuePair<SysElfVo, int>> m_SoulList;
		Dictionary<int, ElfItem> m_PageItemDic;
		Dictionary<int, GameObject> m_PageDic;
		Dictionary<int, bool> m_PageState;
		/// <summary>
		/// Ids of owned elves shown as selected, besides i_SelectID; SetSelect stores it and
		/// UpdateInfo reads it when binding.
		/// </summary>
		List<uint> m_SelectList;

		/// <summary>
		/// Each page lays its 18 slots out as three rows of six, 75 units apart (see UpdatePage).
		/// </summary>
		private const int PAGE_SIZE = 18;
		int i_Count = 0;
		int i_PageCount = 0;
		int i_CurPage = 0;
		/// <summary>
		/// Holds a clicked id only while OnClickElf runs and is reset to 0 afterwards, so items
		/// bound during that callback render as selected.
		/// </summary>
		uint i_SelectID = 0;

		UIScrollView m_scroll;
		UIGrid m_PageGrid;
		GameObject m_PageObj;
		public GameObject gameobject { set { _gameobject = value;
				m_PageGrid = NGUITools.FindInChild<UIGrid>( _gameobject , "PageView");
				m_PageGrid.cellHeight = 225;
				m_scroll = NGUITools.FindInChild<UIScrollView>( _gameobject , null);
				m_PageObj = NGUITools.FindChild(m_PageGrid.gameObject , "grid" );
				// The template page stays hidden; UpdatePage clones it when the grid has too few
				// children.
				m_PageObj.gameObject.SetActive( false);
				m_scroll.onDragProcess = ( Vector3 o)=>
					{
						Vector4 clip = m_scroll.panel.finalClipRegion;
						Bounds range = m_scroll.bounds;
						// Page index is the distance from the content top to the clip centre
						// divided by the clip height, e.g. max.y 500, clip.y 50, clip.w 225 gives
						// 450 / 225 = 2; negative results are ignored.
						int p = (int)((range.max.y - clip.y) / clip.w);
						if ( i_CurPage != p && p >= 0 )
						{
							SetCurPage( p );
						}
					};
			} get { return _gameobject; } }
		GameObject _gameobject;

		public void SetInfo( List<PCustomDataType.PElf> info , List<KeyValuePair<SysElfVo, int>> soul , bool isScroll = true , bool page = true)
		{
			
			m_InfoList = info;
			// A null soul list becomes empty so the counts and the soul index offsets below stay
			// valid.
			m_SoulList = (soul == null)?new List<KeyValuePair<SysElfVo, int>>():soul;
			// Clearing page state makes UpdateInfo bind every page again with the new lists.
			m_PageState.Clear();
			i_Count = m_InfoList.Count + m_SoulList.Count;
			if (page)
			{

				// Ceiling division: 40 entries give 40 / 18 = 2 remainder 4, so 3 pages; 36 give
				// 2; 0 entries give 0 pages.
				i_PageCount = i_Count%PAGE_SIZE > 0? i_Count / PAGE_SIZE + 1 : i_Count / PAGE_SIZE;
			}else
			{
				// In single-page mode every owned elf and soul entry goes on page 0, so UpdatePage
				// and UpdateInfo loop over all entries and the page's existing slots instead of PAGE_SIZE.
				i_PageCount = 1;
			}
			foreach( KeyValuePair<int , GameObject> o in m_PageDic)
			{
				// Pages built for a longer list are hidden rather than destroyed.
				o.Value.SetActive( o.Key < i_PageCount );
			}

			if (isScroll)
			{				
				Scroll();
			}

			
		}
		public void SetCurPage( bool page = true)
		{
			SetCurPage( i_CurPage , page );
		}
		/// <summary>
		/// Clamps n into the page range; with zero pages i_CurPage becomes -1, and all three
		/// UpdatePage calls return without binding.
		/// </summary>
		public void SetCurPage( int n , bool page = true)
		{
			i_CurPage = n;
			if ( i_CurPage >= i_PageCount )
			{
				i_CurPage = i_PageCount - 1;
			} 
			if (n < 0)
			{
				i_CurPage = 0;
			}
			UpdatePage( i_CurPage , page);
			// The two following pages are prepared too, so they are filled before a drag brings
			// them into view; out-of-range calls only hide pages.
			UpdatePage( i_CurPage + 1 , page);
			UpdatePage( i_CurPage + 2 , page);
		}
		public void AutoSelect()
		{
			// Clicks only the first item the dictionary enumerates and scrolls to the start; an
			// empty dictionary does nothing.
			foreach (KeyValuePair<int , ElfItem> o in m_PageItemDic)
			{
				o.Value.m_button.onClick.Invoke(null);
				Scroll();
				break;
			}
		}
		public void UpdatePage(int n , bool b)
		{
			// Out-of-range pages are deactivated if they exist and are otherwise left alone.
			if (n < 0 || n >= i_PageCount)
			{
				if (m_PageDic.ContainsKey(n))
				{
					m_PageDic[n].SetActive(false);
				}
				return;
			}
			GameObject page;
            if (m_PageDic.ContainsKey( n ))
			{
				page = m_PageDic[n];
			}else
            {
				// Existing grid children are claimed by position before the template is cloned,
				// and they are renamed to their page number.
				if (n < m_PageGrid.transform.childCount)
				{
					page = m_PageGrid.transform.GetChild(n).gameObject;
					page.name = n.ToString();
					m_PageDic[n] = page;
				}else
				{
					page = NGUITools.AddChild (m_PageGrid.gameObject ,m_PageObj );
					page.name = n.ToString();
					m_PageDic[n] = page;
				}
			}
			page.SetActive(true);
            // The page's first child serves as the template for cloning extra item slots.
            GameObject itemMog = page.transform.GetChild(0).gameObject;	
			if (b )
			{
				int count = n * PAGE_SIZE;
								
				for (int i = 0 ; i < PAGE_SIZE ; i ++)
				{
					// Slots already in m_PageItemDic are skipped, so repeated calls for the same
					// page create no duplicate items.
					if (m_PageItemDic.ContainsKey( count ))
					{
						count ++;
						continue;
					}else
					{
						ElfItem item = new ElfItem( );
						if ( i < page.transform.childCount)
						{
							item.gameobject = page.transform.GetChild(i).gameObject;
						}else
						{
							item.gameobject = NGUITools.AddChild( page , itemMog).gameObject;
						}				
						item.gameobject.name = count.ToString();
                        // Slot 13 sits in column 13 % 6 = 1 and row 13 / 6 = 2, so it lands at
                        // (75, -150, 0).
                        item.gameobject.transform.localPosition = new Vector3(((i % 6) * 75), ((i / 6) * (-75)), 0);
						m_PageItemDic[count] = item;
						count ++;
					}
				}

			}else
			{
				// Only page 0 exists in this mode, so indices start at 0; the slot count covers
				// both the entries and any leftover children, so the extra children get items that
				// UpdateInfo later hides.
				int count = n * m_InfoList.Count;
				
				int num = Mathf.Max(i_Count, page.transform.childCount);
				for (int i = 0 ; i < num; i ++)
				{
					if (m_PageItemDic.ContainsKey( count ))
					{
						count++;
						continue;
					}else
					{
						ElfItem item = new ElfItem( );
						if (i < page.transform.childCount)
						{
							item.gameobject = page.transform.GetChild(i).gameObject;
						}else
						{
							item.gameobject = NGUITools.AddChild( page , itemMog).gameObject;					
						}
						item.gameobject.name = count.ToString();
						item.gameobject.transform.localScale = new Vector3(0.8f , 0.8f , 0.8f );
						m_PageItemDic[count] = item;
						count ++;
					}
				}
			}
						
			// The grid is repositioned after pages may have been added, before binding.
			m_PageGrid.Reposition();

			UpdateInfo( n , b );
		}
		public void UpdateInfo( int n , bool b)
		{
			// A page binds once per SetInfo; later calls return early even if selection changed,
			// so SetSelect updates flags directly instead.
			if (m_PageState.ContainsKey(n) && m_PageState[n])
			{
				return;
			}
			m_PageState[n] = true;
			if ( b )
			{
				int count = n * PAGE_SIZE;
				for (int i = 0 ; i < PAGE_SIZE ; i ++)
				{
					// The lambda captures this copy because count keeps increasing; a click looks
					// the item up by this fixed index.
					int temindex = count;
					if (count < m_InfoList.Count)
					{
						m_PageItemDic[count].gameobject.SetActive(true);
						m_PageItemDic[count].SetPElfVo(m_InfoList[count]);
                        m_PageItemDic[count].SetZheZhao(false);
						// An owned elf is selected if it is the one being clicked or is in
						// m_SelectList.
						m_PageItemDic[count].Select = (i_SelectID == m_PageItemDic[count].m_ElfVo.id)||(m_SelectList!=null && m_SelectList.Contains(m_PageItemDic[count].m_ElfVo.id));
						m_PageItemDic[count].MelmezaObj(Singleton<ElfMode>.Instance.IsElfGroupById((int)m_PageItemDic[count].m_ElfVo.id));
						m_PageItemDic[count].FuLin(m_PageItemDic[count].m_ElfVo.state == 2);
						if (Singleton<ElfMode>.Instance.IsElfGroupById((int)m_PageItemDic[count].m_ElfVo.id))
						{
							// Grouped elves show the HHHD marker when the level-up or star-up tip
							// check is true; ungrouped ones never do.
							m_PageItemDic[count].HHHD(Singleton<ElfMode>.Instance.ElfUpLvlTips(m_PageItemDic[count].m_ElfVo)||Singleton<ElfMode>.Instance.ElfUpStarTips(m_PageItemDic[count].m_ElfVo));
						}else
						{
							m_PageItemDic[count].HHHD(false);
						}

						m_PageItemDic[count].m_button.onClick = (GameObject o)=>
																{
																	ElfItem elfItem = m_PageItemDic[temindex];		
																	i_SelectID = elfItem.m_ElfVo.id;
																	if (OnClickElf != null)
																	{
																		
																		OnClickElf( elfItem);
																	}
																	i_SelectID = 0;
																};

						if (OnSetElfInfo != null)
						{
							OnSetElfInfo( m_PageItemDic[count] );
						}
					}
					else if (count < m_InfoList.Count + m_SoulList.Count)
					{
						m_PageItemDic[count].gameobject.SetActive(true);
						m_PageItemDic[count].SetPElfVo();
						// Soul entries follow owned elves: with 10 elves, index 12 reads
						// m_SoulList[2].
						m_PageItemDic[count].SetSysElfVo(m_SoulList[count - m_InfoList.Count].Key);
						m_PageItemDic[count].SetNum(m_SoulList[count - m_InfoList.Count].Value);
						m_PageItemDic[count].Select = i_SelectID == m_PageItemDic[count].m_SysElfVo.id;
						m_PageItemDic[count].MelmezaObj(false);
						m_PageItemDic[count].FuLin(false);
						// The marker shows when the owned soul count reaches the entry's
						// compound_soul value.
						m_PageItemDic[count].HHHD(m_SoulList[count - m_InfoList.Count].Value >= m_SoulList[count - m_InfoList.Count].Key.compound_soul);
						m_PageItemDic[count].m_button.onClick = (GameObject o) => 
																{
																	ElfItem elfItem = m_PageItemDic[temindex];
																	i_SelectID = elfItem.m_SysElfVo.id;
																	if (OnClickElf != null)
																	{
																		OnClickElf( elfItem );
																	}
																	i_SelectID = 0;
																};
					
					}
					else
					{
						// Slots past the end of both lists are hidden but kept for reuse.
						m_PageItemDic[count].gameobject.SetActive(false);
					}
					count ++;
					
				}
			}else
			{
				int count = n * m_InfoList.Count;
				
				// Slot count here must match the one UpdatePage used, or the dictionary lookups
				// below miss.
				int num = Mathf.Max(i_Count, m_PageDic[n].transform.childCount);
				for (int i = 0 ; i < num; i ++)
				{
					int temindex = count;
					if (count < m_InfoList.Count)
					{
						m_PageItemDic[count].gameobject.SetActive(true);
						m_PageItemDic[count].SetPElfVo(m_InfoList[count]);
                        m_PageItemDic[count].SetZheZhao(false);
						m_PageItemDic[count].Select = (i_SelectID == m_PageItemDic[count].m_ElfVo.id) || (m_SelectList != null && m_SelectList.Contains(m_PageItemDic[count].m_ElfVo.id));
						m_PageItemDic[count].MelmezaObj(Singleton<ElfMode>.Instance.IsElfGroupById((int)m_PageItemDic[count].m_ElfVo.id));
						m_PageItemDic[count].FuLin(m_PageItemDic[count].m_ElfVo.state == 2);
						if (Singleton<ElfMode>.Instance.IsElfGroupById((int)m_PageItemDic[count].m_ElfVo.id))
						{
							m_PageItemDic[count].HHHD(Singleton<ElfMode>.Instance.ElfUpLvlTips(m_PageItemDic[count].m_ElfVo) || Singleton<ElfMode>.Instance.ElfUpStarTips(m_PageItemDic[count].m_ElfVo));
						}else
						{
							m_PageItemDic[count].HHHD(false);
						}
						m_PageItemDic[count].m_button.onClick = (GameObject o)=>
																{
																	ElfItem elfItem = m_PageItemDic[temindex];
																	i_SelectID = elfItem.m_ElfVo.id;
																	if (OnClickElf != null)
																	{
																		OnClickElf( elfItem );
																	}
																	i_SelectID = 0;
																};
						
						if (OnSetElfInfo != null)
						{
							OnSetElfInfo( m_PageItemDic[count] );
						}
					}else
					{
						if (count < m_InfoList.Count+m_SoulList.Count)
						{
							m_PageItemDic[count].gameobject.SetActive(true);
						    m_PageItemDic[count].SetPElfVo();
							m_PageItemDic[count].SetSysElfVo(m_SoulList[count - m_InfoList.Count].Key);
							m_PageItemDic[count].SetNum(m_SoulList[count - m_InfoList.Count].Value);
							m_PageItemDic[count].Select = i_SelectID == m_PageItemDic[count].m_SysElfVo.id;
							m_PageItemDic[count].MelmezaObj(false);
							m_PageItemDic[count].FuLin(false);
							m_PageItemDic[count].HHHD( m_SoulList[count - m_InfoList.Count].Value >= m_SoulList[count - m_InfoList.Count].Key.compound_soul );
							m_PageItemDic[count].m_button.onClick = (GameObject o)=>
																	{
																		ElfItem elfItem = m_PageItemDic[temindex];
																		i_SelectID = elfItem.m_SysElfVo.id;
																		if (OnClickElf != null)
																		{
																			OnClickElf(elfItem);
																		}
																		i_SelectID = 0;
																	};	
						}else
						{
							m_PageItemDic[count].gameobject.SetActive(false);
						}
						
					}
					
					count ++;
					
				}
			}
			
			
					
		}
		public void SetSelect( )
		{
			// Only the Select flags of created items are cleared; m_SelectList is left unchanged.
			foreach (KeyValuePair<int , ElfItem> o in m_PageItemDic)
			{
				if (o.Value.Select)
				{
					o.Value.Select = false;
				}
			}
		}
		public void SetSelect(List<uint> SelectList)
		{
			// The list is kept so pages bound later also show the selection; items whose m_ElfVo
			// is null are always deselected.
			m_SelectList = SelectList;
			if (m_SelectList == null || m_SelectList.Count <= 0)
			{
				SetSelect();
				return;
			}
			foreach( KeyValuePair<int , ElfItem> o in m_PageItemDic)
			{
				if (o.Value.m_ElfVo != null && m_SelectList.Contains(o.Value.m_ElfVo.id))
				{
					o.Value.Select = true;
				}else
				{
					o.Value.Select = false;
				}
			}
		}

		public void Scroll( float y = 0)
		{
			m_scroll.SetDragAmount( 0 , y , false);
		}
		public void Reset()
		{
			// Only the item wrappers are dropped; m_PageDic and m_PageState are kept, and the next
			// UpdatePage wraps the existing child objects again.
			m_PageItemDic.Clear();
		}
	}
}
