/*
 * Runs a panel for arranging up to six elves into a group: a store list filtered by quality and
 * sorted, six group slots, a row of skill icons, summed attributes and a total fight value.
 * Clicking a store entry, clicking a filled slot or pressing the auto-group button each edits
 * m_SelectList and then sends the whole ordered list through ElfControl.Send_110_13. The slots are
 * redrawn from ElfMode data in HandleAfterOpenView and in DataUpdated, not from m_SelectList
 * directly. On open the view requests data with Send_110_18 and nulls ElfMode's group list, so
 * UpdateElfList draws nothing until that list is filled again. UpdateFirst and LoadModelComplete
 * show an asynchronously loaded elf model and reuse it when the same elf is shown again.
 */
using System;
using com.game.data;
using com.game.Public.Message;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using UnityEngine;

namespace Com.Game.Module.Elf
{
    class ElfGroupView : BaseView<ElfGroupView>
    {
        /// <summary>
        /// Passed to RulesView when the "rule" button is clicked, so the rules window opens the
        /// entry for this panel.
        /// </summary>
        public override int panelID
        {
            get { return 308; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Returning false keeps the panel's objects after it closes, which is why Init wires its
        /// handlers only once.
        /// </summary>
        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// Group slots keyed 0 to 5; slot 0 holds the elf whose pos is 1 and slots 1 to 5 hold the
        /// others in list order.
        /// </summary>
        private Dictionary<uint, ElfItem> m_Elfs;
        /// <summary>
        /// Skill icon sprites keyed 0 to 5, filled left to right by UpdateElfList.
        /// </summary>
        private Dictionary<uint, UISprite> m_Buff;
        private GameObject m_BuffObj;
        private GameObject m_SkillObj;
        private GameObject m_ModelContainer;
        private UIGrid m_StarGrid;
        private UIGrid m_attrGrid;
        private UIGrid storeListGrid;
        private UILabel lab_firstname, lab_firstqlty, Lab_zhanli, Lab_skilldesc;
        private UISprite spr_firsttype;
        private ElfStoreScroll m_Scroll;
        /// <summary>
        /// Quality filter for the store list; 0 shows every elf, any other value keeps only elves
        /// whose qlty equals it.
        /// </summary>
        private int m_Curfilter;
        /// <summary>
        /// Filtered and sorted store list; OnGroupClick sorts this same list in place.
        /// </summary>
        private List<PCustomDataType.PElf> m_list;
        private uint m_CurPos;
        private PCustomDataType.PElf m_CurPosElf;
        private uint m_CurElfID;
        private SysElfVo m_CurElfVo;
        private PCustomDataType.PElf m_CurPElfVo;
        /// <summary>
        /// Elf ids of the group in send order, at most six; the index in this list plus 1 becomes
        /// the order value sent to the server.
        /// </summary>
        private List<uint> m_SelectList;
        /// <summary>
        /// Time of the last accepted group edit, shared by both click handlers so that edits closer
        /// than 0.2 seconds apart are ignored.
        /// </summary>
        private float timer = 0;
        private UISprite skillicon,skilljia;
        private SysElfVo m_FirstElfVo;
        private ElfNDisplay m_elfNDisplay;

        public ElfGroupView()
        {
            // Created here rather than in Init because Init clears and refills these dictionaries.
            m_Elfs = new Dictionary<uint, ElfItem>();
            m_Buff = new Dictionary<uint, UISprite>();
            m_SelectList=new List<uint>();
        }

        protected override void Init()
        {

            UIWidgetContainer wc =(UIWidgetContainer) FindInChild<Button>("rule");
            wc.onClick = o =>
            {
                RulesView.instance.ShowWindow(panelID);
            };



            m_Scroll = new ElfStoreScroll();
            m_Scroll.gameobject = FindChild("storelist");
            m_Scroll.OnClickElf = OnItemClick;

            //初始化模型容器
            m_ModelContainer = FindChild("first/modecontrol");
            m_SkillObj = FindChild("groups/skills");
            m_BuffObj = FindChild("right/buff");
            m_attrGrid = FindInChild<UIGrid>("right/attr/grid");
            m_StarGrid = FindInChild<UIGrid>("first/stars");
            lab_firstname = FindInChild<UILabel>("first/lab_name");
            lab_firstqlty = FindInChild<UILabel>("first/lab_qlty/");
            Lab_zhanli = FindInChild<UILabel>("groups/Label");
            spr_firsttype = FindInChild<UISprite>("first/lab_qlty/spr_type");

            UIWidgetContainer wc_change = (UIWidgetContainer)FindInChild<Button>("groups/skills/btn_change");
            wc_change.onClick = o =>
            {
                Singleton<ElfUpgradeView>.Instance.OpenView(Com.Game.Module.Elf.ElfUpgradeView.EELF_UPGRADE_TYPE.Skill);
            };

            Lab_skilldesc = FindInChild<UILabel>("groups/skills/desc");

            UIWidgetContainer wc_groups = (UIWidgetContainer)FindInChild<Button>("groups/btn_groups");
            wc_groups.onClick = OnGroupClick;

            m_Elfs.Clear();
            // Builds six slots, item0 to item5; OnItemArrayClick later reads the index back from
            // this object name.
            for (uint i = 0; i <= 5; ++i)
            {
                ElfItem item = new ElfItem();
                item.gameobject = FindChild("groups/item" + i);
                UIWidgetContainer wc_item = (UIWidgetContainer)item.gameobject.GetComponent<Button>();
                wc_item.onClick = OnItemArrayClick;

                m_Elfs.Add(i, item);
            }

            // 绑定五个按钮的点击事件
            for (int i = 0; i < 5; ++i)
            {
                UIToggle t = FindInChild<UIToggle>("tog/" + i);
                t.onStateChange = o =>
                {
                    if (o)
                    {

                        // Each toggle's object name is its filter value, so toggle "3" sets
                        // m_Curfilter to 3. The handler acts only on the toggle that becomes
                        // checked.
                        int num = int.Parse(UIToggle.current.gameObject.name);
                        m_Curfilter = num;
                        InitPage();
                        // Scrolls back to the top so a shorter filtered list is not shown from an
                        // old offset.
                        m_Scroll.Scroll(0f);
                    }
                };
            }

            for (uint i = 0; i < 6; ++i)
            {
                GameObject go = NGUITools.FindChild(m_BuffObj,"item"+i);
                UISprite sprite = NGUITools.FindInChild<UISprite>(go, "icon");
                // Every buff icon draws from the "SkillIcon" atlas, so UpdateElfList only has to
                // set spriteName.
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                m_Buff[i] = sprite;
            }


            InitPage();



        }

        private void InitPage()
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            if (ElfMode.Instance.m_ElfStoreList!=null)
            {
                 // m_list is rebuilt only when ElfMode has a store list; otherwise the previous
                 // m_list is sorted and shown again.
                 m_list = ElfMode.Instance.m_ElfStoreList.FindAll(o =>
                {
                    if (m_Curfilter == 0)
                    {
                        return true;
                    }
                    SysElfVo voData = BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId);
                    return voData.qlty == m_Curfilter;
                });
            }

            // The parameters are swapped (o2 first), so each difference below sorts descending.
            // Elves already in the group come first, then higher qlty, then higher fight value,
            // then higher id. Example: qlty 4 against qlty 3 puts the qlty 4 elf first.
            m_list.Sort(delegate (PCustomDataType.PElf o2, PCustomDataType.PElf o1)
            {
                bool a = ElfMode.Instance.IsElfGroupById((int)o1.id);
                bool b = ElfMode.Instance.IsElfGroupById((int)o2.id);
                if (a == b)
                {
                    SysElfVo o1vo = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                    SysElfVo o2vo = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);

                    Dictionary<PropertyConst, int> datadic1 = new Dictionary<PropertyConst, int>();
                    Dictionary<PropertyConst, int> datadic2 = new Dictionary<PropertyConst, int>();
                    datadic1 = ElfMode.ClaceElfBaseProperty(o1);
                    datadic2 = ElfMode.ClaceElfBaseProperty(o2);

                    if (o1vo.qlty != o2vo.qlty)
                    {
                        return o1vo.qlty - o2vo.qlty;
                    }
                    else
                    {
                        // FightValueCC returns a string, so it is parsed to int before comparing;
                        // it is recomputed for each comparison.
                        if (int.Parse(ElfMode.Instance.FightValueCC(datadic1, o1)) !=
                            int.Parse(ElfMode.Instance.FightValueCC(datadic2, o2)))
                        {
                            return int.Parse(ElfMode.Instance.FightValueCC(datadic1, o1)) -
                                   int.Parse(ElfMode.Instance.FightValueCC(datadic2, o2));
                        }
                        else
                        {
                            return (int)o1.id - (int)o2.id;
                        }
                    }
                }
                else
                {
                    // a refers to the second argument, so returning 1 when it is grouped places
                    // that elf before the first argument.
                    return a ? 1 : -1;
                }
                
            });
            // 更新精灵列表
            m_Scroll.SetSelect(m_SelectList);
            m_Scroll.SetInfo(m_list, null, false, true);
            m_Scroll.SetCurPage(true);
            // With fewer than 12 entries dragging is switched off on the UIScrollView; 12 or more
            // turns it back on.
            if (m_list.Count <12 )
            {
                 m_Scroll.gameobject.GetComponent<UIScrollView>().enabled = false;
                
            }
            else
            {
                m_Scroll.gameobject.GetComponent<UIScrollView>().enabled = true;
            }


        }

        private void OnItemArrayClick(GameObject go)
        {
          
            // An active "melmeza" marker means the slot is empty, so there is nothing to remove.
            if(NGUITools.FindChild(go, "melmeza").activeSelf)
            {
                return;
            }
            // Clicks within 0.2 seconds of the last accepted edit are dropped; timer is updated
            // only after both checks pass.
            if (Time.time - timer < 0.2f)
            {
                return;
            }


            timer = Time.time;
            // Strips the 4-character "item" prefix, so "item3" gives 3, which is used as an index
            // into m_SelectList.
            int pos = int.Parse(go.gameObject.name.Remove(0, 4));
            // An index past the end of m_SelectList removes nothing, but the current list is still
            // sent.
            if (m_SelectList.Count > pos)
            {
                m_SelectList.RemoveAt(pos);
            }

  
            // Renumbers the remaining ids from 1, so removing the second of [7, 3, 9] sends {7:1,
            // 9:2}.
            List<PCustomDataType.PKeyValue> kvList1 = new List<PCustomDataType.PKeyValue>();
            uint i = 1;
            foreach(uint elfId in m_SelectList)
            { 
                PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                kv.key = elfId;
                kv.val = i++;
                kvList1.Add(kv);
            }
            // Only the request is sent here; the slots refresh when ElfMode reports new data, and
            // UpdateElfList then rebuilds m_SelectList.
            Singleton<ElfControl>.Instance.Send_110_13(kvList1);
        }


        /// <summary>
        /// Adds a store elf to the end of the group. It is refused if it is already selected, if
        /// its state is not 0, if six are already chosen, or if it is clicked within 0.2 seconds of
        /// the last edit.
        /// </summary>
        private void OnItemClick(ElfItem sel)
        {
            if (m_SelectList.Contains(sel.m_ElfVo.id))
            {
                return;
            }

            if (sel.m_ElfVo.state != 0)
            {
                return;
            }

            if (m_SelectList.Count >= 6)
            {
                return;
            }

           
            if (Time.time - timer < 0.2f)
            {
                return;
            }
            timer = Time.time;

            // The elf is appended, so it takes the next order value; with two already chosen it is
            // sent with val 3.
            m_SelectList.Add(sel.m_ElfVo.id);

            List<PCustomDataType.PKeyValue> kvList = new List<PCustomDataType.PKeyValue>();
            uint i = 1;
            foreach (uint elfId in m_SelectList)
            {
                PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                kv.key = elfId;
                kv.val = i++;
                kvList.Add(kv);
            }
            Singleton<ElfControl>.Instance.Send_110_13(kvList);
        }

        private void OnGroupClick(GameObject go)
        {
            // list refers to the same object as m_list, so the store list order changes too.
            List<PCustomDataType.PElf> list = m_list;

            // Sorts by quality, fight value and id only, all descending, so the strongest elves
            // are taken first whether or not they are already grouped.
            list.Sort(delegate (PCustomDataType.PElf o2, PCustomDataType.PElf o1)
            {
                SysElfVo o1vo = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
                SysElfVo o2vo = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);

                Dictionary<PropertyConst, int> datadic1 = new Dictionary<PropertyConst, int>();
                Dictionary<PropertyConst, int> datadic2 = new Dictionary<PropertyConst, int>();
                datadic1 = ElfMode.ClaceElfBaseProperty(o1);
                datadic2 = ElfMode.ClaceElfBaseProperty(o2);

                if (o1vo.qlty != o2vo.qlty)
                {
                    return o1vo.qlty - o2vo.qlty;
                }
                else
                {

                    if (int.Parse(ElfMode.Instance.FightValueCC(datadic1, o1)) !=
                        int.Parse(ElfMode.Instance.FightValueCC(datadic2, o2)))
                    {
                        return int.Parse(ElfMode.Instance.FightValueCC(datadic1, o1)) -
                               int.Parse(ElfMode.Instance.FightValueCC(datadic2, o2));
                    }
                    else
                    {
                        return (int)o1.id - (int)o2.id;
                    }
                }
            });


            m_SelectList.Clear();
            foreach(PCustomDataType.PElf elfVo in list)
            {
                // Elves with state 2 are skipped; the first six remaining elves form the new
                // group.
                if (elfVo.state == 2){
                    continue;
                }

                if(m_SelectList.Count >=6)
                {
                    break;
                }
                m_SelectList.Add(elfVo.id);
            }
    
           
            
            // The whole new group replaces the old one on the server, with order values 1 to 6 in
            // sorted order.
            List<PCustomDataType.PKeyValue> kvList1 = new List<PCustomDataType.PKeyValue>();
            uint k = 1;
            foreach (uint elfId in m_SelectList){
                PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                kv.key = elfId;
                kv.val = k++;
                kvList1.Add(kv);
            }
            Singleton<ElfControl>.Instance.Send_110_13(kvList1);
        }


        protected override void HandleAfterOpenView()
        {
            Singleton<ElfControl>.Instance.Send_110_18();
            
            // Nulling the cached group list makes UpdateElfList return early until the Send_110_18
            // reply fills it and dataUpdated fires.
            ElfMode.Instance.m_elfList = null;
            UpdateElfList();
            UpdateSkill();
            // Checking toggle 0 goes through the handler set in Init, which sets the filter to 0
            // and rebuilds the store list.
            FindInChild<UIToggle>("tog/0").value = true;
            m_Scroll.Scroll(0f);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler so DataUpdated is not left attached to
            // ElfMode after the view goes away.
            ElfMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            ElfMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (Singleton<ElfMode>.Instance == sender)
            {
                // A changed elf list and an activation both redraw the store list and the group,
                // because either can change which elves are grouped.
                if (code == ElfMode.UPDATE_ELF_ELFLIST)
                {
                    UpdateInfo();
                    UpdateElfList();
                }
                else if (code == ElfMode.UPDATE_ELF_ACTICE)
                {
                    UpdateInfo();
                    UpdateElfList();
                    
                }
                else if (code == ElfMode.UPDATE_ELF_EARN_SkillList || code == ElfMode.UPDATE_ELF_EARN_SkillOn)
                {
                    UpdateSkill();
                }
                
            }
        }



        /// <summary>
        /// Redraws the slots, the total fight value, the skill icons and the summed attributes from
        /// ElfMode.m_elfList, and resets m_SelectList to that list's order.
        /// </summary>
        private void UpdateElfList()
        {
            Dictionary<PropertyConst, int> attrs = new Dictionary<PropertyConst, int>();



            if (ElfMode.Instance.m_elfList == null)
                return;

            m_SelectList.Clear();

            uint i = 1;
            int allvalue = 0;
            foreach (PCustomDataType.PElf elf in ElfMode.Instance.m_elfList)
            {
                Dictionary<PropertyConst, int> att = new Dictionary<PropertyConst, int>();
                att = ElfMode.ClaceElfBaseProperty(elf);
                allvalue = allvalue + int.Parse(ElfMode.Instance.FightValueCC(att,elf));

                m_SelectList.Add(elf.id);
                // Slot 0 is kept for the elf whose pos is 1; every other elf takes the next of
                // slots 1 to 5, so i ends one past the last filled slot.
                if (elf.pos != 1)
                {
                   
                    ElfItem item = m_Elfs[i];
                    NGUITools.FindChild(m_Elfs[i].gameobject, "melmeza").SetActive(false);
                    item.SetPElfVo(elf);
                    i++;
                }
                else
                {
                    ElfItem item1 = m_Elfs[0];
                    NGUITools.FindChild(m_Elfs[0].gameobject, "melmeza").SetActive(false);
                    item1.SetPElfVo(elf);
                }


                // 计算总属性加值  
                Dictionary<PropertyConst, int> dic1 = ElfMode.ClaceElfProperty(elf);
                foreach (KeyValuePair<PropertyConst, int> kv in dic1)
                {
                    ElfMode.AddProperty(attrs, (uint) kv.Key, kv.Value);
                }
                // 装备属性
                Dictionary<PropertyConst, int> dic2 = ElfMode.ClaceElfEquipProperty(elf);
                foreach (KeyValuePair<PropertyConst, int> kv in dic2)
                {
                    ElfMode.AddProperty(attrs, (uint)kv.Key, kv.Value);
                }
            }


            // 更新布阵
            Lab_zhanli.text = LanguageManager.GetWord("ElfGroupView_100") + allvalue.ToString();


            // When GetElfGroupByPos(1) returns null the reset below starts at slot 0 instead of
            // after the last filled slot.
            if (ElfMode.Instance.GetElfGroupByPos(1) == null)
            {
                i = 0;
            }

            // Slots left over are cleared and their "melmeza" marker is shown again, which
            // OnItemArrayClick reads as an empty slot.
            for (; i < m_Elfs.Count; ++i)
            {

                m_Elfs[i].SetPElfVo((PCustomDataType.PElf)null);
                NGUITools.FindChild(m_Elfs[i].gameobject, "melmeza").SetActive(true);



            }


            i = 0;
            foreach (PCustomDataType.PElf elf in ElfMode.Instance.m_elfList)
            {

                SysElfVo tmpElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(elf.elfId);

                SysSkillBaseVo skillvo = BaseDataMgr.instance.GetSysSkillBaseVo((uint) (tmpElfVo.skill));
                // Elves whose skill record is missing get no icon and do not advance i, so the
                // shown icons stay packed from the left.
                if (skillvo == null)
                {
                    continue;
                }
                    m_Buff[i].spriteName = skillvo.icon.ToString();
                // skillvo is declared inside the loop, so each icon's handler opens the tips for
                // its own elf's skill.
                NGUITools.FindInChild<UIWidgetContainer>(m_Buff[i].gameObject).onClick = o =>
                {
                    Singleton<ElfSkillTips>.Instance.OpenView((uint)skillvo.id, true, false);
                };
                    i++;

            }

            // Unused icons get an empty sprite and lose their click handler, so a stale icon opens
            // no tips.
            for(; i < m_Buff.Count; i++)
            {
                NGUITools.FindInChild<UIWidgetContainer>(m_Buff[i].gameObject).onClick = null;
                m_Buff[i].spriteName =string.Empty;
            }



            // 更新属性
            i = 0;
            foreach (KeyValuePair<PropertyConst, int> kvp in attrs)
            {
                GameObject item;
                // Existing grid children are reused in order; if there are more attributes than
                // children, child 0 is cloned, so the grid must contain at least one child.
                if (i < m_attrGrid.transform.childCount)
                {
                    item = m_attrGrid.transform.GetChild((int)i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(m_attrGrid.gameObject, m_attrGrid.transform.GetChild(0).gameObject);
                }

                item.SetActive(true);
                UILabel label = NGUITools.FindInChild<UILabel>(item);
                // Each line is "name:value" using NGUI color tags, with the name looked up from
                // the attribute key.
                label.text = string.Format("[675446]{0}:[-][291E1C]{1}[-]", VoUtils.GetRoleAttr((int)kvp.Key), kvp.Value);
                ++i;

            }
            // Children beyond the attribute count are hidden rather than destroyed; with 3
            // attributes and 5 children, children 3 and 4 are hidden.
            for (; i < m_attrGrid.transform.childCount; ++i)
            {
                m_attrGrid.transform.GetChild((int)i).gameObject.SetActive(false);
            }
            // Reposition is needed because children were activated and hidden, which changes the
            // grid layout.
            m_attrGrid.Reposition();

        }

        /// <summary>
        /// Redraws the shared skill slot from ElfMode.SkillId and rebinds the icon click on every
        /// call, so repeated calls leave a single handler.
        /// </summary>
        private void UpdateSkill()
        {
            GameObject go = NGUITools.FindChild(m_SkillObj,"item0");
            skillicon = NGUITools.FindInChild<UISprite>(go, "icon");
            skilljia = NGUITools.FindInChild<UISprite>(go, "melmeza");
            NGUITools.FindInChild<UIWidgetContainer>(go, "icon").onClick = o =>
           {
               Singleton<ElfUpgradeView>.Instance.OpenView(Com.Game.Module.Elf.ElfUpgradeView.EELF_UPGRADE_TYPE.Skill);
           };
            // No skill record means no shared skill is set: show the "melmeza" marker and a
            // placeholder text.
            SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(ElfMode.Instance.SkillId);
            if (vo != null)
            {
                NGUITools.SetActive(skilljia,false);
                skillicon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                skillicon.spriteName = vo.icon.ToString();
                Lab_skilldesc.text = vo.desc;
            }
            else
            {
                NGUITools.SetActive(skilljia, true);
                skillicon.spriteName = string.Empty;
                Lab_skilldesc.text = LanguageManager.GetWord("ElfGroupView_200");
            }
        }


        /// <summary>
        /// Shows one elf's name, quality, type icon, stars and model; null hides them and disposes
        /// the model.
        /// </summary>
        private void UpdateFirst(PCustomDataType.PElf elfvo)
        {
            if (elfvo == null)
            {
                DestoryModel();
                lab_firstname.gameObject.SetActive(false);
                lab_firstqlty.text = spr_firsttype.spriteName = string.Empty;
                m_StarGrid.gameObject.SetActive(false);
            }
            else
            {
                m_FirstElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(elfvo.elfId);
                lab_firstname.text = m_FirstElfVo.name;
                lab_firstqlty.text = ElfMode.GetElfQlty(m_FirstElfVo.qlty);
                spr_firsttype.spriteName = ElfMode.ElfTypeIconByType(m_FirstElfVo.type);

                m_StarGrid.gameObject.SetActive(true);
                lab_firstname.gameObject.SetActive(true);
                for (int i = 0; i < m_StarGrid.transform.childCount; ++i)
                {
                    // An elf with 3 stars gets "star02" on the first three star sprites and
                    // "star01" on the rest.
                    if (i < elfvo.star)
                    {
                        NGUITools.FindInChild<UISprite>(m_StarGrid.transform.GetChild(i).gameObject).spriteName =
                            "star02";

                    }
                    else
                    {
                        NGUITools.FindInChild<UISprite>(m_StarGrid.transform.GetChild(i).gameObject).spriteName =
                            "star01";
                    }
                }
                // If the displayed model is already this elf, only the show animation is replayed,
                // and only once the model has finished loading.
                if (m_elfNDisplay != null && ((m_elfNDisplay.GetVo()) as ElfNVo).m_ElfId == elfvo.elfId)
                {
                    if (m_elfNDisplay.GoBase != null && m_elfNDisplay.isCreatedModeSucced)
                    {
                        m_elfNDisplay.PlayUIShow(null, true);
                    }
                    return;
                }

                DestoryModel();

                ElfNVo roleNVo = new ElfNVo();
                roleNVo.m_ElfId = elfvo.elfId;

                roleNVo.ModelLoadCallBack = LoadModelComplete;
                // Creation is asynchronous; the model is placed in the panel only when
                // LoadModelComplete is called back.
                m_elfNDisplay = DisplayCreater.CreateElfN(roleNVo, false, false, 10704);
            }

        }



        /// <summary>
        /// Runs when the model finishes loading; by then the view may have closed or another model
        /// may have been asked for.
        /// </summary>
        private void LoadModelComplete(BaseDisplay obj)
        {
            m_elfNDisplay = obj as ElfNDisplay;

            // A result that arrives after the view closed, or that is not an ElfNDisplay, is
            // disposed instead of being attached.
            if (!IsOpened || m_elfNDisplay == null)
            {
                obj.Dispose();
                return;
            }

            m_elfNDisplay.GoBase.transform.parent = m_ModelContainer.transform;

            // Height, scale and layer come from the elf's data row; the layer lets the model
            // camera render it.
            m_elfNDisplay.GoBase.transform.localPosition = new Vector3(0, m_FirstElfVo.height_show, 0);

            float scale = m_FirstElfVo.model_show;
            m_elfNDisplay.GoBase.transform.localScale = new Vector3(scale, scale, scale);
            NGUITools.SetLayer(m_elfNDisplay.GoBase, LayerMask.NameToLayer("Mode"));

            m_elfNDisplay.ChangeDire(DireEnum.Down);
            m_elfNDisplay.PlayUIShow();
        }

        /// <summary>
        /// Nulling the field after Dispose stops UpdateFirst from reusing a disposed model.
        /// </summary>
        private void DestoryModel()
        {
            if (m_elfNDisplay != null) 
            {
                m_elfNDisplay.Dispose();
                m_elfNDisplay = null;
            }
        }

        public override void Clear()
        {
            base.Clear();
        }
    }
}
