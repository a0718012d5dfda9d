/*
 * Lets the player choose up to six elves from their elf store for the camp backyard house, and
 * shows the name, quality, type, stars and 3D model of the elf last clicked. OpenView seeds the
 * selection from the backyard mode's current house list and then opens the base view. Init wires
 * the buttons and the five quality toggles and builds the sorted list. HandleAfterOpenView picks
 * the first elf to display. Confirming sends the selected ids to the backyard control. Closing
 * re-shows the backyard view's elf items, and destroying disposes the model and reactivates the
 * elf view if it is open.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Elf;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Com.Game.Module.Camp
{
    class CampElfChoiceView : BaseView<CampElfChoiceView>
    {
        protected ElfStoreScrollN m_Scroll;
        protected UILabel lab_name;
        protected UILabel lab_qlty;
        protected UISprite spr_type;
        protected UIGrid m_StarGrid;

        protected GameObject m_ModelContainer;

        private GameObject m_tool;

        /// <summary>
        /// Quality filter: 0 keeps every elf, and any other value keeps only elves whose configured
        /// qlty equals it.
        /// </summary>
        private int m_Curfilter;

        private List<uint> m_SelectList = new List<uint>();

        /// <summary>
        /// Selection cap: OnItemClick refuses further additions once the list holds this many ids.
        /// </summary>
        private byte ElfAllNum = 6;

        private int m_PageMax = 1;
        private int m_CurPage;
        private const int PageItemMax = 20;
        private List<PElf> m_list;
        private ElfItem m_CurSelect;

        public override string url
        {
            get { return "UI/CampBackyard/CampElfChoiceView.assetbundle"; }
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

        protected override void Init()
        {
            // Both close and cancel go through the overridden CloseView, so the backyard elf items
            // are restored either way.
            this.FindInChild<Button>("btn_close").onClick = o =>
            {
                CloseView();
            };
            m_ModelContainer = FindChild("store/modecontrol");
            lab_name = this.FindInChild<UILabel>("store/lab_name");
            lab_qlty = this.FindInChild<UILabel>("store/lab_qlty");
            spr_type = this.FindInChild<UISprite>("store/lab_qlty/spr_type");
            m_StarGrid = this.FindInChild<UIGrid>("store/stars");
            m_Scroll = new ElfStoreScrollN();
            m_Scroll.gameobject = FindChild("store/storelist");
            m_Scroll.OnClickElf = OnItemClick;
            m_tool = FindChild("store/tool");
            m_tool.SetActive(true);
            NGUITools.FindInChild<Button>(m_tool, "btn_cancel").onClick = o=>
            {
                CloseView();
            };
            NGUITools.FindInChild<Button>(m_tool, "btn_ok").onClick = o =>
                {
                    // Sends the whole selection list, including ids seeded in OpenView and not
                    // deselected since.
                    Singleton<CampBackyardControl>.Instance.RequestElfCampHouseSelectMsg(m_SelectList);
                    CloseView();
                };
            // The toggle names 0 to 4 double as filter values: toggle "0" shows all elves, and
            // toggle "3" shows only quality 3.
            for (int i = 0; i < 5; i++)
            {
                var tog = this.FindInChild<UIToggle>("store/tog/" + i);
                tog.onStateChange = o =>
                {
                    // onStateChange fires for toggles turning off as well as on, so only the one
                    // turning on rebuilds the list; a switch between toggles refilters once.
                    if (o)
                    {
                        var type = int.Parse(UIToggle.current.gameObject.name);
                        m_Curfilter = type;
                        InitPage();
                    }
                };
            }
            // Builds the list once with the current filter, so it is ready when
            // HandleAfterOpenView reads m_list.
            InitPage();
        }
        private void InitPage()
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
            {
                // FindAll returns a new list, so the sort below reorders only this copy, not the
                // mode's store list.
                m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll(o => {
                    if (m_Curfilter == 0)
                        return true;
                    SysElfVo vo = BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId);
                    return vo.qlty == m_Curfilter;
                });
            }
            else
            {
                m_list = new List<PElf>();
            }
            // Order: the elf at m_CurPos first, then elves already in the camp house, then higher
            // quality first within each group. For two non-house elves of quality 2 (o1) and 4
            // (o2), 4 - 2 = 2 puts o2 ahead.
            m_list.Sort((PElf o1, PElf o2) => {
                if (o1.pos == m_CurPos)
                    return -1;
                if (o2.pos == m_CurPos)
                    return 1;
                bool b1 = Singleton<CampBackyardMode>.Instance.IsElfCampHouseListById((int)o1.id);
                bool b2 = Singleton<CampBackyardMode>.Instance.IsElfCampHouseListById((int)o2.id);
                if (b1 == b2)
                {
                    var vo1 = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                    var vo2 = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);
                    return vo2.qlty - vo1.qlty;
                }
                else
                {
                    if (b1)
                        return -1;
                    else
                        return 1;
                }
            });
            // The selection persists across filter changes and is handed to the scroll together
            // with each rebuilt list.
            m_Scroll.SetSelect(m_SelectList);
            m_Scroll.SetInfo(m_list, null, true, true);
            m_Scroll.SetCurPage(true);
        }

        /// <summary>
        /// Reloads the info panel and model only when a different elf is clicked, then toggles that
        /// elf's selection. The info still changes when an addition is refused at the cap.
        /// </summary>
        private void OnItemClick(ElfItem sel)
        {
            if (m_CurElfID != sel.m_ElfVo.id)
            {
                m_CurElfID = sel.m_ElfVo.id;
                m_CurPElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_CurElfID);
                m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurPElfVo.elfId);
                UpdateElfInfo();
            }

            if (sel.Select)
            {
                // The list holds elf ids, the same keys OpenView copies from the house list.
                m_SelectList.Remove(sel.m_ElfVo.id);
                sel.Select = false;
            }
            else
            {
                if (m_SelectList.Count >= ElfAllNum)
                    return;
                sel.Select = true;
                m_SelectList.Add(sel.m_ElfVo.id);
            }
        }

        /// <summary>
        /// Shows the elf at m_CurPos if there is one, otherwise the head of the sorted list; with
        /// an empty list nothing is displayed.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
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
                    // Index 0 is the top of the sort, so a house elf of the highest quality is
                    // preferred here.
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

        public bool IsFirstElf { get; set; }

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
            // Only update code 7 from ElfMode closes the view; other senders and codes are
            // ignored.
            if (Singleton<ElfMode>.Instance == sender)
                if (code == 7)
                {
                    CloseView();
                    return;
                }
        }

        public override void CloseView()
        {
            base.CloseView();
            // Runs after the base close and only while the backyard view is open with its elf
            // items present.
            if (Singleton<CampBackyardView>.Instance.IsOpened && Singleton<CampBackyardView>.Instance.ELFitems != null)
                Singleton<CampBackyardView>.Instance.ELFitems.SetActive(true);
        }

        #region 精灵信息界面
        private uint m_CurPos;
        private PElf m_CurPosElf;
        private uint m_CurElfID;
        private SysElfVo m_CurElfVo;
        private PElf m_CurPElfVo;
        private bool m_isInit = false;

        /// <summary>
        /// An id of 0 means no elf is chosen, and the panel is left unchanged. Stars fill from the
        /// left: with star 3 and five star children, children 0 to 2 get "star02" and 3 to 4 get
        /// "star01".
        /// </summary>
        private void UpdateElfInfo()
        {
            if (m_CurElfID != 0)
            {
                lab_name.text = m_CurElfVo.name;
                lab_qlty.text = ElfMode.GetElfQlty(m_CurElfVo.qlty);
                spr_type.spriteName = ElfMode.ElfTypeIconByType(m_CurElfVo.type);
                for (int i = 0; i < m_StarGrid.transform.childCount; i++)
                {
                    if (i < m_CurPElfVo.star)
                        NGUITools.FindInChild<UISprite>(m_StarGrid.transform.GetChild(i).gameObject, null).spriteName = "star02";
                    else
                        NGUITools.FindInChild<UISprite>(m_StarGrid.transform.GetChild(i).gameObject, null).spriteName = "star01";
                }
                LoadModel();
            }

        }


        private ElfNDisplay m_elfNDisplay = null;

        /// <summary>
        /// Disposes any earlier display before creating the next one, so clicking from elf to elf
        /// does not stack models in the container.
        /// </summary>
        private void LoadModel()
        {
            DispModel();
            ElfNVo vo = new ElfNVo();
            vo.m_ElfId = m_CurPElfVo.elfId;
            vo.ModelLoadCallBack = LoadModelComplete;
            m_elfNDisplay = DisplayCreater.CreateElfN(vo, false, false, 10704);
        }

        private void LoadModelComplete(BaseDisplay obj)
        {
            m_elfNDisplay = obj as ElfNDisplay;
            // The load can finish after the view closed or with another display type; in either
            // case the object is disposed rather than parented.
            if (!IsOpened || m_elfNDisplay == null)
            {
                obj.Dispose();
                return;
            }
            m_elfNDisplay.GoBase.transform.parent = m_ModelContainer.transform;
            // Height offset and uniform scale come from the elf's config, so each model fits the
            // container by its own values.
            m_elfNDisplay.GoBase.transform.localPosition = new Vector3(0, m_CurElfVo.height_show, 0);
            float num1 = m_CurElfVo.model_show;
            m_elfNDisplay.GoBase.transform.localScale = new Vector3(num1, num1, num1);
            // NGUITools.SetLayer applies the layer to the model's whole hierarchy, not only its
            // root.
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
        /// Fills a skill's name and up to four team slots item0 to item3, reusing one ElfItem by
        /// repointing its gameobject. With an elf_team of length 2, item0 and item1 are shown and
        /// item2 and item3 are hidden.
        /// </summary>
        private void SetSkillItem(GameObject obj, SysElfSkillVo vo)
        {
            SysSkillBaseVo skillvo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.unikey);
            NGUITools.FindInChild<UILabel>(obj, "lab_name").text = skillvo.name;

            var teamItem = new Com.Game.Module.Elf.ElfItem();
            for (int i = 0; i < 4; i++)
            {
                if (i < vo.elf_team.Length)
                {
                    teamItem.gameobject = NGUITools.FindChild(obj, "item" + i);
                    teamItem.gameobject.SetActive(true);
                    teamItem.SetSysElfVo((uint)vo.elf_team[i]);
                }
                else
                    NGUITools.FindChild(obj, "item" + i).SetActive(false);
            }
        }

        #endregion

        /// <summary>
        /// Resets position 1 and refills the selection from the house list keys before
        /// base.OpenView, so the list and first display built during opening see them.
        /// </summary>
        public void OpenView()
        {
            m_CurPos = 1;
            m_CurPosElf = Singleton<ElfMode>.Instance.GetElfGroupByPos(m_CurPos);
            m_SelectList.Clear();
            foreach (var item in Singleton<CampBackyardMode>.Instance.elfCampHouseListMsg)
            {
                m_SelectList.Add(item.key);
            }
            base.OpenView();
        }

        /// <summary>
        /// Because isDestroy is true, the model is disposed here along with the view.
        /// </summary>
        public override void Destroy()
        {
            if (Singleton<ElfView>.Instance.IsOpened)
            {
                Singleton<ElfView>.Instance.gameObject.SetActive(true);
            }
            DispModel();
            base.Destroy();
        }
    }
}
