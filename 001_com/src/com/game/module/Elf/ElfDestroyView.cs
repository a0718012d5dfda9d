/*
 * Lets the player pick up to ten spare elves and send their ids to the server to destroy them,
 * closing once the elf model reports the result. Init wires the buttons and builds the first three
 * pages of slots. UpdateInfo filters and sorts the elf store into m_list, and InitPageInfo binds
 * that list to the slots of a page. Slots live in m_AllElfItem under the key page*21+index, and
 * m_SelectList holds the chosen elves shared by manual clicks, auto-choice and the destroy button.
 * Later pages are built lazily when the pager settles on a page.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net;
using UnityEngine;
using com.game.module.effect;
using Com.Game.Utils;

namespace Com.Game.Module.Elf
{
    class ElfDestroyView : BaseView<ElfDestroyView>
    {
        private UIGrid m_StoreGrid;

        private GameObject m_ElfItemObj;

        //所有页面
        private GameObject m_PageGrid;

        private UICenterOnChild m_CenterOnChild;

        //当前筛选
        private int m_Curfilter;

        private GameObject m_none;

        /// <summary>
        /// The collections are created here rather than in Init because Init and InitPage call
        /// Clear on them before filling.
        /// </summary>
        public ElfDestroyView()
        {
            m_SelectList = new List<PCustomDataType.PElf>();
            m_PageMax = 1;
            m_AllElfItem = new Dictionary<int, ElfItem>();
            m_PageDic = new Dictionary<int, GameObject>();
        }

        public override string url
        {
            get { return "UI/Elf/ElfDestroyView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 308; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private UILabel lab_count;
        private List<PCustomDataType.PElf> m_SelectList;
        private const int SELECT_MAX = 10;
        private int m_PageMax;
        private int m_CurPage;
        private const int PageItemMax = 21;
        private const int PageHMax = 7;


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            m_PageDic.Clear();
            m_AllElfItem.Clear();

            m_StoreGrid = FindInChild<UIGrid>("store/storelist/PageView");
            m_PageGrid = NGUITools.FindChild(m_StoreGrid.gameObject, "grid");
            m_PageDic[0] = m_PageGrid;

            m_none = FindChild("store/none");
            m_none.SetActive(false);

            m_CenterOnChild = m_StoreGrid.GetComponent<UICenterOnChild>();
            m_CenterOnChild.onCenterFinish = OnCenterFinish;

            lab_count = FindInChild<UILabel>("bottom/count/txt");
            // Sends nothing when no elf is selected; otherwise it passes every selected id in one
            // call, and the view closes only after the elf model signals the destroy update.
            FindInChild<Button>("bottom/btn_destory").onClick = delegate
            {
                if (m_SelectList.Count > 0)
                {
                    List<uint> ids = new List<uint>();
                    foreach (PCustomDataType.PElf pe in m_SelectList)
                    {
                        ids.Add(pe.id);
                    }
                    Singleton<ElfControl>.Instance.Send_110_12(ids);
                }
            };
            FindInChild<Button>("bottom/btn_aotuChoice").onClick = delegate
            {
                
                // Auto-choice walks the slots in dictionary order and adds unselected 1-star,
                // level-1 elves until m_SelectList reaches SELECT_MAX, keeping any earlier manual
                // picks.
                foreach (var v in m_AllElfItem)
                {
                    if(m_SelectList.Count>=SELECT_MAX)
                        break;
                    if(v.Value.Select)
                        continue;
                    if (v.Value.m_ElfVo != null && v.Value.m_ElfVo.star == 1 && v.Value.m_ElfVo.lvl == 1)
                    {
                        v.Value.Select = true;
                        m_SelectList.Add(v.Value.m_ElfVo);

                    }
                }
                UpdateElfInfo();
            };
            // Runs last so that m_none and lab_count are already found when UpdateInfo and the
            // page setup use them.
            InitPage();
        }

        private void InitPage()
        {
            m_AllElfItem.Clear();
            UpdateInfo();
            InitPageGrid(0);
            InitPageGrid(1);
            InitPageGrid(2);
        }

        private void UpdateInfo()
        {
            if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
            {
                // Keeps only elves that are in no group and are not m_CurSelectID, the id given to
                // OpenView.
                m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll(
                    o =>
                    {
                        //排除在小队中的
                        if (Singleton<ElfMode>.Instance.IsElfGroupById((int) o.id))
                            return false;
                        //排除正在合宠的精灵
                        if (m_CurSelectID == o.id)
                        {
                            return false;
                        }

                        return true;
                    });
            }

            // Sorts ascending by quality, then star, then level. For example, two elves of equal
            // quality and star with levels 3 and 5 compare as 3 - 5 = -2, so the level 3 elf comes
            // first.
            m_list.Sort((o1, o2) =>
            {
                SysElfVo vo1 = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                SysElfVo vo2 = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);
                if (vo1.qlty == vo2.qlty)
                {
                    if (o1.star == o2.star)
                    {
                        return (int)(o1.lvl - o2.lvl);
                    }
                    else
                    {
                        return o1.star - o2.star;
                    }
                }
                else
                {
                    return vo1.qlty - vo2.qlty;
                }
            });

            // Shows the empty-store hint when no elf passes the filter.
            m_none.SetActive(m_list.Count <= 0);
        }


        private Dictionary<int, ElfItem> m_AllElfItem;
        private Dictionary<int, GameObject> m_PageDic;
        private List<PCustomDataType.PElf> m_list;
        private uint m_CurSelectID;

        private void InitPageGrid(int page)
        {
            // Page 0 is the template grid stored by Init. Any other page is cloned from it and
            // added under the pager, and Reposition lays out the new page.
            if (m_PageDic.ContainsKey(page) == false)
            {
                m_PageDic[page] = NGUITools.AddChild(m_StoreGrid.gameObject, m_PageGrid);
                m_StoreGrid.Reposition();
            }
            GameObject gameObject = m_PageDic[page];
            gameObject.name = page.ToString();
            for (var i = 0; i < PageItemMax; i++)
            {
                // Slots already created are skipped, so calling this again for a built page only
                // rebinds its data.
                if (m_AllElfItem.ContainsKey(page*PageItemMax + i))
                    continue;
                GameObject obj;
                if (i < gameObject.transform.childCount)
                {
                    obj = gameObject.transform.GetChild(i).gameObject;
                }
                else
                {
                    // Extra slots are cloned from the page's first child when the page has fewer
                    // than 21 children.
                    obj = NGUITools.AddChild(gameObject, gameObject.transform.GetChild(0).gameObject);
                }

                ElfItem elfItem = new ElfItem();
                elfItem.gameobject = obj;
                elfItem.Select = false;
                m_AllElfItem[page*PageItemMax + i] = (elfItem);

                // Lays out 7 columns 88 apart and rows 100 apart, starting at y = 100. Slot i = 9
                // lands at x = 2*88 = 176 and y = -100 + 100 = 0.
                obj.transform.localPosition = new Vector3(i%PageHMax*88, i/PageHMax*(-100) + 100, 0);
            }
            InitPageInfo(page);
        }

        private void InitPageInfo(int page)
        {
            if (m_list == null)
                return;

            int count = m_list.Count;
            // Rounds the page count up: 45 elves give 45 % 21 = 3, so 45 / 21 + 1 = 3 pages.
            m_PageMax = count%PageItemMax > 0 ? count/PageItemMax + 1 : count/PageItemMax;

            foreach (var v in m_PageDic)
            {
                // Pages at or beyond m_PageMax are hidden, including any built ahead by
                // OnCenterFinish.
                v.Value.SetActive((v.Key < m_PageMax));
            }

            int p = page*PageItemMax;
            for (int i = 0; i < PageItemMax; i++)
            {
                p = page*PageItemMax + i;
                // Stops at the first index past the number of slots created so far, so a page
                // whose slots are not yet built binds nothing.
                if (p >= m_AllElfItem.Count)
                    return;

                ElfItem item = m_AllElfItem[p];
                // Slots past the end of m_list stay hidden, for example the last 18 slots of page
                // 2 when there are 45 elves.
                if (p >= count)
                {
                    item.gameobject.SetActive(false);
                    continue;
                }

                item.gameobject.SetActive(true);
                item.gameobject.name = p.ToString();
                if (p < m_list.Count)
                {
                    item.SetPElfVo(m_list[p]);
                    item.SetZheZhao(Singleton<ElfMode>.Instance.IsElfGroupById((int)m_list[p].id));
                    item.SetTxt(false);
                    item.lab_lvl.gameObject.SetActive(true);
                    item.m_StarGrid.gameObject.SetActive(true);
                    item.m_MelmezaObj.gameObject.SetActive(true);
                    item.m_button.onClick = delegate(GameObject o)
                                            {
                                                // The clicked object's name is parsed as the slot
                                                // key. This relies on that name matching the slot
                                                // index assigned above.
                                                uint id = uint.Parse(o.transform.name);
                                                OnItemClick(id);

                                            };
                }
            }
        }

        void OnItemClick(uint id)
        {
            ElfItem item = m_AllElfItem[(int)id];
            //为选中
            if (item.Select == false)
            {
                if (m_SelectList.Count < SELECT_MAX)
                {
                    item.Select = true;
                    m_SelectList.Add(item.m_ElfVo);
                }
            }
            else
            {
                item.Select = false;
                m_SelectList.Remove(item.m_ElfVo);
            }
            UpdateElfInfo();
        }

        /// <summary>
        /// Rebinds the three initial pages and the counter each time the view opens, because m_list
        /// may have changed since the slots were built.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            InitPageInfo(0);
            InitPageInfo(1);
            InitPageInfo(2);
            UpdateElfInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated -= DataUpdated;
        }

        public void OnCenterFinish()
        {
            // Each page object is named by its page number in InitPageGrid, so the centered page's
            // name gives m_CurPage.
            m_CurPage = int.Parse(m_CenterOnChild.centeredObject.name);
            if (m_CurPage < m_PageMax)
            {
                // Builds the page after the centered one ahead of time so that swiping forward
                // finds it ready.
                InitPageGrid(m_CurPage + 1);
            }
            Debug.Log("Max:" + m_PageMax + " Cur:" + m_CurPage);
        }


        public override void DataUpdated(object sender, int code)
        {
            // Only the destroy update from the elf model closes the view; other codes and senders
            // are ignored.
            if (Singleton<ElfMode>.Instance == sender && code == ElfMode.UPDATE_ELF_DESTROY)
            {
                CloseView();
            }
        }

        void UpdateElfInfo()
        {
            // Fills the localized format with the selected count and SELECT_MAX, for example 3 and
            // 10.
            lab_count.text = string.Format(LanguageManager.GetWord("ElfDestroyView_100"), m_SelectList.Count,SELECT_MAX);
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public void OpenView(uint id)
        {
            // The id is stored before base.OpenView so that UpdateInfo can leave that elf out of
            // the list when it builds it.
            m_CurSelectID = id;
            base.OpenView();
        }
    }
}
