/*
 * Lets the player pick elves for an adventure and checks that their summed fight value reaches a
 * required amount. OpenView stores the requirement, the callback and an optional vo, and starts an
 * empty selection. After the window opens, UpdateInfo builds the sorted candidate list, and each
 * click in OnItemClick toggles a pick and refreshes the three slots, the fight label and the Go
 * button. Go passes the selected ids to the callback and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using Com.Game.Module.Elf;
using PCustomDataType;

namespace com.game.module.ElfAdventure
{
    class ElfAGoView : BaseView<ElfAGoView>
    {
        ElfAGoScroll m_Scroll;
        ElfItem[] selectItems;

        UILabel labNeed;
        UILabel labFight;
        Button btn_go;
        GameObject none;
        GameObject tips;

        int needFight = 0;
        ElfAGoCallBack callback;
        SysAdventureElfVo vo;

        List<PElf> m_list;

        /// <summary>
        /// Receives the ids of the selected elves when Go is pressed.
        /// </summary>
        public delegate void ElfAGoCallBack(List<uint> selectList);

        public override string url
        {
            get { return "UI/ElfAdventure/ElfAGoView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 0; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool waiting
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private int m_PageMax = 1;
        private int m_CurPage = 0;

        const int PageItemMax = 20;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            none = FindChild("none");
            tips = FindChild("tips");

            m_Scroll = new ElfAGoScroll();

            labNeed = FindInChild<UILabel>("need");
            labNeed.text = LanguageManager.GetWord("ElfAGoView_100") + needFight;
            labFight = FindInChild<UILabel>("fight");
            labFight.text = LanguageManager.GetWord("ElfAGoView_200");

            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = OnGo;
            // Go starts disabled and is enabled only by UpdateSelectElfs, which first runs after a
            // click.
            btn_go.isEnabled = false;

            m_Scroll.gameobject = FindChild("storelist");
            m_Scroll.OnClickElf = OnItemClick;

            selectItems = new ElfItem[3];

            // Three fixed slots, "elfs/0" to "elfs/2", start hidden until picks fill them.
            for (int i = 0; i < 3; i++)
            {
                selectItems[i] = new ElfItem();
                selectItems[i].gameobject = FindChild("elfs/" + i);
                selectItems[i].gameobject.SetActive(false);
            }
        }

        void OnGo(GameObject go)
        {
            if (callback != null)
            {
                callback(m_SelectList);

                // Without a vo, the chosen ids are recorded as used, so UpdateInfo leaves them out
                // on later opens.
                if(vo == null)
                    Singleton<ElfAdventureMode>.Instance.usedElfId.AddRange(m_SelectList);
            }
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        public void OpenView(int needFight,ElfAGoCallBack callback,SysAdventureElfVo vo=null)
        {
            this.needFight = needFight;
            this.callback = callback;
            this.vo = vo;
            // A new list on each open, so picks from an earlier open are not carried over.
            m_SelectList = new List<uint>();

            base.OpenView();
        }

        void UpdateInfo()
        {
            if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
            {
                // Candidates are store elves whose isAdventure is 0. With a vo they are also
                // filtered by elf type, where vo.type 0 admits every type; without a vo, ids
                // already in usedElfId are removed.
                m_list = new List<PElf>(Singleton<ElfMode>.Instance.m_ElfStoreList).FindAll(o => o.isAdventure == 0);
                if (vo != null)
                {
                    m_list = m_list.FindAll(o => vo.type==0 || (uint)BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId).type==vo.type);
                }
                else
                {
                    m_list = m_list.FindAll(o => !Singleton<ElfAdventureMode>.Instance.usedElfId.Contains(o.id));
                }
            }

            none.SetActive(m_list.Count == 0);
            tips.SetActive(vo == null);

            // Sorts by quality, then level, then elfId, each descending; for example, comparing o1
            // of quality 3 with o2 of quality 5 returns 2, so o2 comes first.
            m_list.Sort((o1, o2) =>
            {
                SysElfVo qlty1 = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                SysElfVo qlty2 = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);

                if (qlty2.qlty != qlty1.qlty)
                    return qlty2.qlty - qlty1.qlty;

                if (o2.lvl != o1.lvl)
                    return (int)(o2.lvl - o1.lvl);

                return (int)(o2.elfId - o1.elfId);
            });

            // The scroll is handed this open's selection list before it is filled with the
            // candidates.
            m_Scroll.SetSelect(m_SelectList);
            m_Scroll.SetInfo(m_list, null, true, true);
            m_Scroll.SetCurPage(true);
        }

        #region 排阵选择
        /// <summary>
        /// When true, a click replaces the selection so only one elf can be chosen; otherwise up to
        /// three can be chosen.
        /// </summary>
        bool m_IsFirstElf;
        public bool IsFirstElf { get { return m_IsFirstElf; } set { m_IsFirstElf = value; } }

        uint m_CurPos;

        PElf m_CurPosElf;

        ElfItem m_CurSelect;

        uint m_CurElfID;

        SysElfVo m_CurElfVo;

        PElf m_CurPElfVo;

        int m_Curfilter = 0;

        List<uint> m_SelectList = new List<uint>();

        void OnItemClick(ElfItem sel)
        {
            // The clicked elf's records are looked up again only when it differs from the
            // previously clicked elf.
            if (m_CurElfID != sel.m_ElfVo.id)
            {
                m_CurElfID = sel.m_ElfVo.id;
                m_CurPElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_CurElfID);
                m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurPElfVo.elfId);

            }

            // Clicking an elf that is already selected deselects it in either mode.
            if (sel.Select)
            {
                m_SelectList.Remove(sel.m_ElfVo.id);
                sel.Select = false;
            }
            else
            {
                if (IsFirstElf)
                {
                    // The scroll's selection is reset and the list is emptied before this elf is
                    // added, which leaves exactly one pick.
                    m_Scroll.SetSelect();
                    sel.Select = true;

                    m_SelectList.Clear();
                    m_SelectList.Add(sel.m_ElfVo.id);
                }
                else
                {
                    // A fourth pick is ignored and the slots stay unchanged, matching the three
                    // slot objects.
                    if (m_SelectList.Count >= 3)
                    {
                        return;
                    }
                    sel.Select = true;
                    m_SelectList.Add(sel.m_ElfVo.id);
                }

            }
            UpdateSelectElfs();
        }

        void UpdateSelectElfs()
        {
            int fight = 0;

            // Slots beyond the selection count are hidden. Each shown slot adds its elf's fight
            // value, which FightValueCC returns as text and int.Parse converts.
            for (int i = 0; i < selectItems.Length; i++)
            {
                selectItems[i].gameobject.SetActive(i<m_SelectList.Count);

                if (i < m_SelectList.Count)
                {
                    // The slot's elf is found by id in the full store list, not in the filtered
                    // candidates.
                    PElf elf = Singleton<ElfMode>.Instance.m_ElfStoreList.Find(p => p.id == m_SelectList[i]);

                    selectItems[i].SetPElfVo(elf);
                    fight += int.Parse(Singleton<ElfMode>.Instance.FightValueCC(ElfMode.ClaceElfBaseProperty(elf), elf));
                }
            }
            labFight.text = LanguageManager.GetWord("ElfAGoView_300") + fight;
            // Example: picks worth 1200 and 900 against a need of 2500 total 2100, so the
            // ElfAGoView_400 text shows and Go stays disabled; a third pick worth 500 makes 2600
            // and enables Go.
            if(fight < needFight)
                labNeed.text = LanguageManager.GetWord("ElfAGoView_400") + needFight;
            else
                labNeed.text = LanguageManager.GetWord("ElfAGoView_500") + needFight;

            btn_go.isEnabled = fight >= needFight;
        }

        #endregion

    }
}
