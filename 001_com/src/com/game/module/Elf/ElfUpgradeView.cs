/*
 * Runs the popup that feeds, advances or picks a skill for one stored creature, chosen by
 * m_OpenType. A caller sets the mode, target id and slot data through an OpenView overload; Init
 * then labels the window and fills either the paged creature list or the skill grid. Clicks build
 * m_SelectList or CurSkillId, and the confirm button turns them into ElfControl requests before
 * closing. ElfMode supplies the data and triggers a close when it reports an advance or star
 * update.
 */
using com.game;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Elf
{
    /// <summary>
    /// Singleton-style view over BaseView; state is reset in the OpenView overloads, so open it
    /// through them rather than by calling Init directly.
    /// </summary>
    class ElfUpgradeView : BaseView<ElfUpgradeView>
    {
        ElfStoreScroll m_Scroll;
        GameObject Skillitem;
        UIGrid PageView;
        UIGrid grid;
        UIGrid skillGrid;
        int m_Curfilter;
        /// <summary>
        /// Ids of chosen feeder creatures, kept in click order; that order decides which slot key
        /// each id is paired with on confirm.
        /// </summary>
        List<uint> m_SelectList = new List<uint>();
        List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
        /// <summary>
        /// Slot keys passed in for Spirit mode; its length is also the Spirit selection limit.
        /// </summary>
        List<uint> pos = new List<uint>();
        /// <summary>
        /// Selection limit for Advance mode, taken from the length of the list passed to OpenView.
        /// </summary>
        int count;
        List<uint> Skilllist = new List<uint>();
        uint CurSkillId;

        /// <summary>
        /// Skill items currently and previously clicked, used to move the "select" marker between
        /// them.
        /// </summary>
        GameObject cur;
        GameObject last;

        GameObject m_tool;
        GameObject m_none;
        /// <summary>
        /// Paging fields; nothing in this class reads or writes them beyond their start values.
        /// </summary>
        int m_PageMax = 1;
        int m_CurPage = 0;
        UILabel lab_desc;
        const int PageItemMax = 20;
        List<PCustomDataType.PElf> m_list;
        uint m_CurID;
        PCustomDataType.PElf m_CurElf;
        uint m_CurElfID;
        SysElfVo m_CurElfVo;
        PCustomDataType.PElf m_CurPElfVo;
        string zhanlitxt;

        public enum EELF_UPGRADE_TYPE
        {
            Spirit,
            Advance,
            Skill
        }
        public override string url
        {
            get { return "UI/Elf/ElfUpgradeView.assetbundle"; }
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
            // True marks the view for destruction on close, so Init and its child lookups run
            // again on each open.
            get { return true; }
        }

        public EELF_UPGRADE_TYPE m_OpenType = EELF_UPGRADE_TYPE.Spirit;

        /// <summary>
        /// Reads m_OpenType and, outside Skill mode, m_CurElf, so an OpenView overload must have
        /// set both before this runs.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };
            lab_desc = FindInChild<UILabel>("lab_desc");
            // Title, button caption and hint text depend on the mode; Skill mode leaves lab_desc
            // for UpdateSkillList to set.
            switch (m_OpenType)
            {
                case EELF_UPGRADE_TYPE.Spirit:
                    FindInChild<UILabel>("lab_title").text = LanguageManager.GetWord("ElfUpgradeView_100");
                    NGUITools.FindInChild<UILabel>(gameObject, "btn_ok/label").text = LanguageManager.GetWord("ElfUpgradeView_100");
                    lab_desc.text = LanguageManager.GetWord("ElfUpgradeView_600");
                    break;
                case EELF_UPGRADE_TYPE.Advance:
                    FindInChild<UILabel>("lab_title").text = LanguageManager.GetWord("ElfUpgradeView_200");
                    NGUITools.FindInChild<UILabel>(gameObject, "btn_ok/label").text = LanguageManager.GetWord("ElfUpgradeView_400");
                    lab_desc.text = LanguageManager.GetWord("ElfUpgradeView_700");
                    break;
                case EELF_UPGRADE_TYPE.Skill:
                    FindInChild<UILabel>("lab_title").text = LanguageManager.GetWord("ElfUpgradeView_300");
                    NGUITools.FindInChild<UILabel>(gameObject, "btn_ok/label").text = LanguageManager.GetWord("ElfUpgradeView_500");
                    break;
                default:
                    break;
            }


            m_none = FindChild("store/none");
            m_none.SetActive(false);
            // Skill mode uses the skill grid only; the other modes build an ElfStoreScroll whose
            // click callback feeds OnItemClick.
            if (m_OpenType == EELF_UPGRADE_TYPE.Skill)
            {
                skillGrid = this.FindInChild<UIGrid>("store/SkillList/grid");
                Skillitem = FindChild("store/SkillList/grid/item");
                UpdateSkillList();
            }
            else
            {
                m_Scroll = new ElfStoreScroll();
                m_Scroll.gameobject = FindChild("store/storelist");
                PageView = NGUITools.FindInChild<UIGrid>(m_Scroll.gameobject, "PageView");
                grid = NGUITools.FindInChild<UIGrid>(m_Scroll.gameobject, "PageView/grid");
                m_Scroll.OnClickElf = OnItemClick;
                UpdateInfo();
            }

            NGUITools.FindInChild<Button>(gameObject, "btn_ok").onClick = delegate (GameObject o)
            {
                // Spirit: pairs the selected ids with slot keys by position, e.g. pos [0,2] and
                // picks [101,205] give (0,101) and (2,205). OnItemClick caps picks at pos.Count,
                // so pos[i++] stays in range.
                if (m_OpenType == EELF_UPGRADE_TYPE.Spirit)
                {
                    if (m_SelectList.Count <= 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ElfUpgradeView_800"));
                        return;
                    }
                    list.Clear();
                    int i = 0;
                    foreach (var item in m_SelectList)
                    {
                        var temp = new PCustomDataType.PKeyValue();
                        temp.key = pos[i++];
                        temp.val = item;
                        list.Add(temp);
                    }

                    Singleton<ElfControl>.Instance.Send_110_16(m_CurElf.id, list);
                    CloseView();
                }
                else if (m_OpenType == EELF_UPGRADE_TYPE.Advance)
                {
                    if (m_SelectList.Count <= 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ElfUpgradeView_800"));
                        return;
                    }


                    // Before advancing, each picked creature whose list is non-empty gets a 110_16
                    // request with soulNum entries keyed 0..soulNum-1 and value 0. For soulNum 3
                    // that is keys 0, 1, 2. The shared list field is cleared and refilled for each
                    // creature.
                    for (int i = 0; i < m_SelectList.Count; i++)
                    {
                        var elf = Singleton<ElfMode>.Instance.GetElfByID(m_SelectList[i]);
                        if (elf.list.Count <= 0)
                            continue;
                        list.Clear();

                        for (int j = 0; j < elf.soulNum; j++)
                        {
                            var card = new PCustomDataType.PKeyValue();
                            card.key = (uint)j;
                            card.val = 0;
                            list.Add(card);
                        }
                        Singleton<ElfControl>.Instance.Send_110_16(elf.id, list);
                    }

                    // Sent after the per-creature requests, with the target id and all picked ids.
                    Singleton<ElfControl>.Instance.Send_110_4(m_CurElf.id, m_SelectList);
                    CloseView();
                }
                else
                {
                    // Skill mode needs a chosen skill; CurSkillId is set by a click or by
                    // HandleAfterOpenView.
                    if (CurSkillId == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ElfUpgradeView_1200"));
                        return;
                    }
                    Singleton<ElfControl>.Instance.Send_110_19(CurSkillId);
                    CloseView();
                }

            };
        }

        /// <summary>
        /// Builds m_list from ElfMode's store list, sorts it and passes it to the scroll with the
        /// current selection.
        /// </summary>
        void UpdateInfo()
        {
            if (Singleton<ElfMode>.Instance.m_ElfStoreList != null)
            {
                // Spirit candidates exclude the target, grouped creatures and those in BATTLE or
                // GROUPHOLD state, and keep only quality 2. m_Curfilter 0 accepts all survivors;
                // otherwise quality must equal it.
                if (m_OpenType == EELF_UPGRADE_TYPE.Spirit)
                    m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll(o =>
                    {
                        if (o.id == m_CurElf.id)
                            return false;
                        if (Singleton<ElfMode>.Instance.IsElfGroupById((int)o.id))
                            return false;
                        if (o.state == (int)PCustomDataType.EElfState.BATTLE)
                            return false;
                        if (o.state == (int)PCustomDataType.EElfState.GROUPHOLD)
                            return false;
                        var vo = BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId);
                        if (vo.qlty != 2)
                            return false;
                        if (m_Curfilter == 0)
                            return true;
                        return vo.qlty == m_Curfilter;
                    });
                else
                    m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll(o =>
                    {
                        if (o.elfId != m_CurElf.elfId)
                            return false;
                        if (o.id == m_CurElf.id)
                            return false;
                        if (Singleton<ElfMode>.Instance.IsElfGroupById((int)o.id))
                            return false;
                        return true;
                    });
            }

            // Spirit lists highest quality first; Advance lists lowest star first, so the weakest
            // copies come up first.
            if (m_OpenType == EELF_UPGRADE_TYPE.Spirit)
                m_list.Sort((o1, o2) =>
                {
                    var vo1 = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                    var vo2 = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);
                    return vo2.qlty - vo1.qlty;
                });
            else
                m_list.Sort((o1, o2) =>
                {
                    return o1.star - o2.star;
                });

            // An empty list shows the "none" marker and swaps the hint to a mode-specific empty
            // message.
            m_none.SetActive(m_list.Count <= 0);
            if (m_list.Count <= 0)
            {
                if (m_OpenType == EELF_UPGRADE_TYPE.Spirit)
                    lab_desc.text = LanguageManager.GetWord("ElfUpgradeView_1300");
                else
                    lab_desc.text = LanguageManager.GetWord("ElfUpgradeView_1400");
            }

            // Only one of the two grids stays active; null checks cover the grid that was never
            // looked up for this mode.
            if (m_OpenType == EELF_UPGRADE_TYPE.Skill)
            {
                skillGrid.Reposition();
                skillGrid.SetActive(m_list.Count > 0);

                if (grid != null)
                    grid.SetActive(false);
            }
            else
            {
                m_Scroll.SetInfo(m_list, null);
                m_Scroll.SetSelect(m_SelectList);
                m_Scroll.SetCurPage(false);
                grid.Reposition();
                grid.gameObject.SetActive(m_list.Count > 0);

                if (skillGrid != null)
                    skillGrid.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the skill grid from ElfMode.MapSkills(2), reusing existing children by index and
        /// cloning Skillitem for the rest.
        /// </summary>
        void UpdateSkillList()
        {
            Skilllist = Singleton<ElfMode>.Instance.MapSkills(2);
            if (Skilllist != null)
            {
                for (int i = 0; i < Skilllist.Count; i++)
                {
                    GameObject go;
                    if (i < skillGrid.transform.childCount)
                        go = skillGrid.transform.GetChild(i).gameObject;
                    else
                        go = NGUITools.AddChild(skillGrid.gameObject, Skillitem).gameObject;

                    // The child is named after its skill id; HandleAfterOpenView finds it by this
                    // name and UpdateChangeSkill parses the id back from it.
                    go.name = (Skilllist[i]).ToString();
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(Skilllist[i]);
                    var icon = NGUITools.FindInChild<UISprite>(go, "icon");
                    icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                    icon.spriteName = vo.icon.ToString();

                    // go and vo are declared inside the loop, so each handler keeps its own item
                    // and skill data.
                    NGUITools.FindInChild<UIWidgetContainer>(go, "icon").onClick = (o =>
                    {
                        last = cur;
                        cur = go;
                        UpdateChangeSkill(vo);
                    });
                }
                skillGrid.gameObject.SetActive(Skilllist.Count > 0);
                m_none.SetActive(Skilllist.Count <= 0);
            }
            if (Skilllist.Count <= 0)
            {
                lab_desc.text = LanguageManager.GetWord("ElfUpgradeView_900");
            }
            else
            {
                lab_desc.text = LanguageManager.GetWord("ElfUpgradeView_1000");
            }
            skillGrid.Reposition();
        }

        /// <summary>
        /// Hides the marker on last, shows it on cur and takes CurSkillId from cur's name; lab_desc
        /// then shows the skill's description.
        /// </summary>
        void UpdateChangeSkill(SysSkillBaseVo vo)
        {
            if (last != null)
            {
                last.transform.Find("select").gameObject.SetActive(false);
            }
            if (cur != null)
            {
                cur.transform.Find("select").gameObject.SetActive(true);
                CurSkillId = uint.Parse(cur.name);
            }
            lab_desc.text = vo.desc;
        }

        /// <summary>
        /// Toggles an item; an unselected item is only added while the count is below GetSelectMax,
        /// so clicks past the limit do nothing.
        /// </summary>
        void OnItemClick(ElfItem sel)
        {
            var item = sel;
            if (!item.Select)
            {
                if (m_SelectList.Count < GetSelectMax())
                {
                    item.Select = true;
                    m_SelectList.Add(item.m_ElfVo.id);
                }
            }
            else
            {
                item.Select = false;
                m_SelectList.Remove(item.m_ElfVo.id);
            }
            if (m_OpenType == EELF_UPGRADE_TYPE.Advance)
            {
                // The format string gets the selection count for both of its arguments.
                lab_desc.text = string.Format(LanguageManager.GetWord("ElfUpgradeView_1100"), m_SelectList.Count, m_SelectList.Count);
            }
            UpdateElfInfo();
        }

        /// <summary>
        /// Spirit is limited by slot count, other modes by the count stored in OpenView; with no
        /// OpenView(id, pos, t) call that count stays 0.
        /// </summary>
        int GetSelectMax()
        {
            if (m_OpenType == EELF_UPGRADE_TYPE.Spirit)
            {
                return pos.Count;
            }
            else
            {
                return count;
            }
        }

        /// <summary>
        /// Skill mode preselects ElfMode's SkillId, or the first listed skill when it is 0, and
        /// highlights it. Here last is null, so no marker is hidden.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (m_OpenType == EELF_UPGRADE_TYPE.Skill)
            {
                if (Singleton<ElfMode>.Instance.SkillId != 0)
                    CurSkillId = Singleton<ElfMode>.Instance.SkillId;
                else if (Skilllist.Count > 0)
                    CurSkillId = Skilllist[0];

                if (CurSkillId != 0)
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(CurSkillId);
                    cur = NGUITools.FindChild(skillGrid.gameObject, CurSkillId.ToString());
                    UpdateChangeSkill(vo);
                }
            }
            else
            {
                UpdateElfInfo();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler; removal works because delegates to the same
            // method on the same instance compare equal.
            Singleton<ElfMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// Ignores events from other senders; an advance or star update from ElfMode closes the
        /// view.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (Singleton<ElfMode>.Instance == sender)
            {
                if (code == ElfMode.UPDATE_ELF_ADVANCE)
                {
                    CloseView();
                }
                else if (code == ElfMode.UPDATE_ELF_STAR)
                {
                    CloseView();
                }
            }
        }

        /// <summary>
        /// Gathers the target's base attributes into a dictionary, from column 0 as the key and
        /// column 2 as the value.
        /// </summary>
        void UpdateElfInfo()
        {
            var dict = new Dictionary<PropertyConst, int>();
            var elf = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurElf.elfId);
            if (m_OpenType == EELF_UPGRADE_TYPE.Spirit)
            {
                foreach (var arr in elf.att)
                {
                    dict[(PropertyConst)((int)arr[0])] = (int)arr[2];
                }
                // The star bonus is added only when the number of selected feeders equals the
                // target's current star count. It reads row star-1, so a creature with 3 stars
                // uses star[2]. Stars start at 1, so index -1 is not read here.
                if (m_SelectList.Count == m_CurElf.star)
                {
                    foreach (var arr in elf.star[m_CurElf.star - 1])
                    {
                        if (dict.ContainsKey((PropertyConst)((int)arr[0])))
                            dict[(PropertyConst)((int)arr[0])] += (int)arr[1];
                        else
                            dict[(PropertyConst)((int)arr[0])] = (int)arr[1];
                    }
                }
            }
            // Loads the server record and config row only when m_CurElfID is non-zero.
            if (m_CurElfID != 0)
            {
                m_CurPElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_CurElfID);
                m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurPElfVo.elfId);
            }
        }

        /// <summary>
        /// In Spirit mode pos is kept as slot keys; otherwise only its length is kept as the pick
        /// limit. For example, Advance with three entries allows three picks. The selection is
        /// cleared and the target is looked up before base.OpenView runs Init.
        /// </summary>
        public void OpenView(uint id, List<uint> pos, EELF_UPGRADE_TYPE t = EELF_UPGRADE_TYPE.Spirit)
        {
            if (t == EELF_UPGRADE_TYPE.Spirit)
                this.pos = pos;
            else
                this.count = pos.Count;
            m_OpenType = t;
            m_SelectList.Clear();
            m_CurID = id;
            m_CurElf = Singleton<ElfMode>.Instance.GetElfByID(m_CurID);
            base.OpenView();
        }

        /// <summary>
        /// Used for Skill mode, which first sends 110_18. This overload does not set the target or
        /// the selection limits.
        /// </summary>
        public void OpenView(EELF_UPGRADE_TYPE t = EELF_UPGRADE_TYPE.Spirit)
        {
            if (t == EELF_UPGRADE_TYPE.Skill)
                Singleton<ElfControl>.Instance.Send_110_18();
            m_OpenType = t;
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
