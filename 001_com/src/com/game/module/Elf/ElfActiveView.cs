/*
 * Shows a panel for choosing which elves fill a formation position and sends the chosen layout to
 * the server. OpenView(pos) is the entry point. It records the position, decides whether this is
 * the single-choice leader slot (position 1), and seeds m_SelectList from ElfMode before handing
 * over to base.OpenView. Init wires the buttons and quality-filter toggles, UpdateInfo filters and
 * sorts the store list into the scroll, and item clicks update the detail area and the selection.
 * Confirming builds an id-to-position list for Send_110_13, and the panel closes itself when
 * ElfMode reports UPDATE_ELF_ACTICE.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.data;
using com;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;

namespace Com.Game.Module.Elf
{
    /// <summary>
    /// Com.Game.Module.Elf.ElfActiveView
    /// </summary>
    class ElfActiveView : BaseView<ElfActiveView>

    {
        public override string url
        {
            get { return "UI/Elf/ElfActiveView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 308; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// True while editing position 1. It makes item clicks single-select and changes how btn_ok
        /// builds its list.
        /// </summary>
        bool m_IsFirstElf;

        public bool IsFirstElf
        {
            get { return m_IsFirstElf; }
            set { m_IsFirstElf = value; }
        }

        ElfStoreScroll m_Scroll;

        UILabel lab_name;
        UILabel lab_qlty;
        UISprite spr_type;

        UIGrid m_StarGrid;

        GameObject m_ModelContainer;

        GameObject m_tool;

        /// <summary>
        /// Quality filter set by the toggles: 0 shows every elf, and any other value keeps only
        /// elves whose SysElfVo.qlty equals it.
        /// </summary>
        int m_Curfilter;

        /// <summary>
        /// Ids of the ticked elves, seeded by OpenView and changed by OnItemClick. The order
        /// matters because btn_ok assigns positions in list order.
        /// </summary>
        List<uint> m_SelectList = new List<uint>();

        int m_PageMax = 1;
        int m_CurPage = 0;
        const int PageItemMax = 20;

        List<PCustomDataType.PElf> m_list;

        ElfItem m_CurSelect;


        /// <summary>
        /// Formation position being edited, set by OpenView; 1 is the leader slot.
        /// </summary>
        uint m_CurPos;

        PCustomDataType.PElf m_CurPosElf;

        /// <summary>
        /// Elf whose details and model are shown. 0 means none, and UpdateElfInfo then does
        /// nothing.
        /// </summary>
        uint m_CurElfID = 0;
        SysElfVo m_CurElfVo;
        PCustomDataType.PElf m_CurPElfVo;

        bool m_isInit = false;

        ElfNDisplay m_elfNDisplay;

        protected override void Init()
        {
            //btn_close
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { 
                CloseView();
            };

            m_ModelContainer = FindChild("store/modecontrol");

            lab_name = this.FindInChild<UILabel>("store/lab_name");

            lab_qlty = this.FindInChild<UILabel>("store/lab_qlty");
            spr_type = this.FindInChild<UISprite>("store/lab_qlty/spr_type");

            m_StarGrid = this.FindInChild<UIGrid>("store/stars");

            m_Scroll = new ElfStoreScroll();
            m_Scroll.gameobject = FindChild("store/storelist");
            m_Scroll.OnClickElf = OnItemClick;

            m_tool = FindChild("store/tool");
            m_tool.SetActive(true);

            m_tool.FindInChild<Button>("btn_cancel").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            m_tool.FindInChild<Button>("btn_ok").onClick = delegate(GameObject o)
            {
                if (IsFirstElf)
                {
                    // For the leader slot, the ticked elf goes to position 1; there is at most
                    // one, and curID ends as the last id. Every other placed elf keeps its
                    // position, except the old leader and the newly chosen elf. Example: choosing
                    // 7 with placed {3 at 1, 5 at 2, 7 at 3} sends (7,1),(5,2).
                    List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();

                    uint curID = 0;
                    foreach (uint id in m_SelectList)
                    {
                        PCustomDataType.PKeyValue KeyValue = new PCustomDataType.PKeyValue();
                        KeyValue.key = id;
                        KeyValue.val = 1;
                        list.Add(KeyValue);
                        curID = id;
                    }
                    foreach (PCustomDataType.PElf p in Singleton<ElfMode>.Instance.m_elfList)
                    {
                        if (p.pos != 1 && p.id != curID)
                        {
                            PCustomDataType.PKeyValue KeyValue = new PCustomDataType.PKeyValue();
                            KeyValue.key = p.id;
                            KeyValue.val = p.pos;
                            list.Add(KeyValue);
                        }
                    }
                    Singleton<ElfControl>.Instance.Send_110_13(list);
                }
                else
                {
                    // For support slots the current leader stays at 1, and the ticked elves are
                    // numbered from 2 in selection order. Placed elves that are not ticked are
                    // left out. Example: leader 3 with ticks [9, 4] sends (3,1),(9,2),(4,3).
                    List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
                    PCustomDataType.PElf firstPos = Singleton<ElfMode>.Instance.GetElfGroupByPos(1);
                    if (firstPos != null)
                    {
                        PCustomDataType.PKeyValue KeyValue = new PCustomDataType.PKeyValue();
                        KeyValue.key = firstPos.id;
                        KeyValue.val = 1;
                        list.Add(KeyValue);
                    }
                    uint pos = 2;
                    foreach (uint id in m_SelectList)
                    {
                        PCustomDataType.PKeyValue KeyValue = new PCustomDataType.PKeyValue();
                        KeyValue.key = id;
                        KeyValue.val = pos++;

                        list.Add(KeyValue);
                    }
                    Singleton<ElfControl>.Instance.Send_110_13(list);
                }
            };

            // Five toggles named 0 to 4. The toggle's object name is parsed as the filter value,
            // so renaming the objects would break int.Parse.
            for (int i = 0; i < 5; i++)
            {
                UIToggle tog = this.FindInChild<UIToggle>("store/tog/" + i);
                tog.onStateChange = delegate(bool o)
                {
                    // Only the true state rebuilds the page; a false state is ignored.
                    if (o)
                    {
                        int index = int.Parse(UIToggle.current.gameObject.name);
                        m_Curfilter = index;
                        InitPage();
                    }
                };
            }

            InitPage();
        }

        void InitPage()
        {
            UpdateInfo();
        }

        void UpdateInfo()
        {
            if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
            {
                // Elves in slot 1 are hidden when editing another slot, so the leader cannot also
                // fill a support slot. If the store list is null, m_list keeps its earlier value,
                // or starts empty if there is none yet.
                m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll(o =>
                {
                    if (m_CurPos != 1 && o.pos == 1)
                    {
                        return false;
                    }
                    if (m_Curfilter == 0)
                    {
                        return true;
                    }
                    else
                    {
                        SysElfVo tmp = BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId);
                        return tmp.qlty == m_Curfilter;
                    }
                });
            }
            else if (m_list == null)
            {
                m_list = new List<PCustomDataType.PElf>();
            }

            // Sort order: the elf already at the edited position comes first, then elves in a
            // group before those not in one, then higher quality first. For example, qualities 3
            // and 1 give 1 - 3 = -2, so the quality 3 elf sorts earlier.
            m_list.Sort(delegate(PCustomDataType.PElf o1, PCustomDataType.PElf o2)
            {
                if (o1.pos == m_CurPos)
                {
                    return -1;
                }
                if (o2.pos == m_CurPos)
                {
                    return 1;
                }
                bool o1ifg = Singleton<ElfMode>.Instance.IsElfGroupById((int)o1.id);
                bool o2ifg = Singleton<ElfMode>.Instance.IsElfGroupById((int)o2.id);

                if (o1ifg == o2ifg)
                {
                    SysElfVo o1Elf = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                    SysElfVo o2Elf = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);
                    return o2Elf.qlty - o1Elf.qlty;
                }
                if (o1ifg)
                {
                    return -1;
                }
                return 1;
            });
            // m_SelectList is not cleared here, so ticks survive a filter change even when their
            // elves are filtered out of the list.
            m_Scroll.SetSelect(m_SelectList);
            m_Scroll.SetInfo(m_list, null, true, true);
            m_Scroll.SetCurPage(true);
        }

        void OnItemClick(ElfItem sel)
        {
            // The details and model change only when a different elf is clicked. Clicking the elf
            // already shown just toggles its tick without reloading the model.
            if (m_CurElfID != sel.m_ElfVo.id)
            {
                m_CurElfID = sel.m_ElfVo.id;
                m_CurPElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_CurElfID);
                m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurPElfVo.elfId);

                UpdateElfInfo();
            }

            if (sel.Select)
            {
                m_SelectList.Remove(sel.m_ElfVo.id);
                sel.Select = false;
            }
            else
            {
                if (IsFirstElf)
                {
                    // The leader slot keeps a single tick: the scroll's selection is reset, this
                    // item is ticked, and the list is replaced by its id.
                    m_Scroll.SetSelect();
                    sel.Select = true;
                    m_SelectList.Clear();
                    m_SelectList.Add(sel.m_ElfVo.id);
                }
                else
                {
                    // Support slots allow at most five ticks. A sixth click is ignored, although
                    // the detail area above has already switched to that elf.
                    if (m_SelectList.Count >= 5)
                    {
                        return;
                    }
                    sel.Select = true;
                    m_SelectList.Add(sel.m_ElfVo.id);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Shows the elf already at the edited position. If the slot is empty it falls back to
            // the first entry of the sorted list, and with an empty list nothing is shown.
            m_CurPElfVo = Singleton<ElfMode>.Instance.GetElfGroupByPos(m_CurPos);
            if (m_CurPElfVo != null)
            {
                m_CurElfID = m_CurPElfVo.id;
                m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurPElfVo.elfId);

                UpdateElfInfo();
            }
            else
            {
                if (m_list == null || m_list.Count <= 0)
                {
                    m_CurPElfVo = null;
                }
                else
                {
                    m_CurPElfVo = m_list[0];
                }
                if (m_CurPElfVo != null)
                {
                    m_CurElfID = m_CurPElfVo.id;
                    m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurPElfVo.elfId);

                    UpdateElfInfo();
                }
            }
            m_isInit = true;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only events raised by ElfMode itself are handled; UPDATE_ELF_ACTICE closes the
            // panel.
            if (Singleton<ElfMode>.Instance == sender)
            {
                if (code == ElfMode.UPDATE_ELF_ACTICE)
                {
                    CloseView();
                }
            }
        }
        void UpdateElfInfo()
        {
            if (m_CurElfID != 0)
            {
                lab_name.text = m_CurElfVo.name;
                lab_qlty.text = ElfMode.GetElfQlty(m_CurElfVo.qlty);
                spr_type.spriteName = ElfMode.ElfTypeIconByType(m_CurElfVo.type);
                // Stars are lit by index: with star 3 and five children, children 0 to 2 get
                // star02 and children 3 to 4 get star01.
                for (int i = 0; i < m_StarGrid.transform.childCount; i++)
                {
                    if (i < m_CurPElfVo.star)
                    {
                        m_StarGrid.transform.GetChild(i).gameObject.FindInChild<UISprite>().spriteName = "star02";
                    }
                    else
                    {
                        m_StarGrid.transform.GetChild(i).gameObject.FindInChild<UISprite>().spriteName = "star01";
                    }
                }
                LoadModel();
                
            }
        }

        private void LoadModel()
        {
            // The previous model is disposed first so that only one display exists at a time; the
            // callback assigns the new one again.
            DispModel();

            ElfNVo elfnVo = new ElfNVo();
            elfnVo.m_ElfId = m_CurPElfVo.elfId;
            elfnVo.ModelLoadCallBack = LoadModelComplete;
            //显示层模型不走回收机制,不然切换场景还在继续使用，但模型已经被回收重用
            m_elfNDisplay = DisplayCreater.CreateElfN(elfnVo, false, false, 10704) as ElfNDisplay;
        }

        private void LoadModelComplete(BaseDisplay obj)
        {
            m_elfNDisplay = obj as ElfNDisplay;
            // Loading finishes later, so the panel may have closed in the meantime. In that case
            // the new display is disposed instead of attached.
            if (!IsOpened || m_elfNDisplay == null)
            {
                obj.Dispose();
                return;
            }
                
            m_elfNDisplay.GoBase.transform.parent = m_ModelContainer.transform;
            // Height offset and uniform scale come from the elf's table entry, and the model is
            // moved to the Mode layer.
            m_elfNDisplay.GoBase.transform.localPosition = new Vector3(0, m_CurElfVo.height_show, 0);
            float value = m_CurElfVo.model_show;
            m_elfNDisplay.GoBase.transform.localScale = new Vector3(value, value, value);
            NGUITools.SetLayer(m_elfNDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            m_elfNDisplay.ChangeDire(3);
        }

        private void DispModel()
        {
            if (m_elfNDisplay != null)
            {
                m_elfNDisplay.Dispose();
                m_elfNDisplay = null;
            }
        }

        /// <summary>
        /// Fills up to four slots named item0 to item3 from the skill's elf_team and hides the
        /// rest. One ElfItem wrapper is reused by pointing it at each slot in turn.
        /// </summary>
        void SetSkillItem(GameObject obj, SysElfSkillVo vo)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.unikey);
            obj.FindInChild<UILabel>("lab_name").text = skillVo.name;
            ElfItem item = new ElfItem();

            for (int i = 0; i < 4; i++)
            {

                if (i < vo.elf_team.Length)
                {
                    item.gameobject = obj.FindChild("item" + i);
                    item.gameobject.SetActive(true);
                    item.SetSysElfVo((uint)vo.elf_team[i]);
                }
                else
                {
                    obj.FindChild("item" + i).SetActive(false);
                }

            }
        }

        /// <summary>
        /// Use this instead of the base OpenView: the position, leader flag and preselection set
        /// here are read by the handlers that follow. For support slots, every placed elf not at
        /// position 1 starts ticked.
        /// </summary>
        public void OpenView(uint pos)
        {
            this.m_CurPos = pos;

            IsFirstElf = m_CurPos == 1;

            m_CurPosElf = Singleton<ElfMode>.Instance.GetElfGroupByPos(m_CurPos);

            // Clearing drops any ticks left over from an earlier opening.
            m_SelectList.Clear();
            if (IsFirstElf)
            {
                if (m_CurPosElf != null)
                {
                    m_SelectList.Add(m_CurPosElf.id);
                }
            }
            else
            {
                foreach (PCustomDataType.PElf el in Singleton<ElfMode>.Instance.m_elfList)
                {
                    if (el.pos != 1)
                    {
                        m_SelectList.Add(el.id);
                    }
                }
            }
            base.OpenView();
        }

        public override void Destroy()
        {
            //重新打开出战精灵界面
            if (Singleton<ElfView>.Instance.IsOpened)
            {
                Singleton<ElfView>.Instance.gameObject.SetActive(true);
            }
            // Releases the current model display before the base teardown.
            DispModel();
            base.Destroy();
        }

    }
}
