/*
 * Shows the elf skill catalogue as an icon grid, with a detail pane for the selected skill. Init
 * caches the grid, its template item and six elf slots. UpdateSkill then maps each skill id to the
 * quality of the first elf in its team. Opening the view sends Send_110_18 and draws the grid, and
 * a dataUpdated code 18 from ElfMode clears the selection and draws it again. Selecting an item
 * fills the name, text and quality labels. It enables the use button only for skills that
 * ElfMode.MapSkills(1) contains, and shows the team elves, masking any not in m_Earn.list.
 */
using com.game;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.Public.Rules;

namespace Com.Game.Module.Elf
{
    internal class ElfSkillListView : BaseView<ElfSkillListView>
    {
        private UIGrid m_grid;
        private GameObject m_ItemObj;

        /// <summary>
        /// Six slots keyed 0 to 5, bound to right/skill/grid/item0 to item5 in Init. SetItemData
        /// fills them in team order and hides the unused ones.
        /// </summary>
        private Dictionary<uint,ElfItem> m_Elflist=new Dictionary<uint, ElfItem>();
        /// <summary>
        /// Maps each skill id to the quality of its first team elf. UpdateSkill rebuilds it, and
        /// both the filter check and the quality label read it.
        /// </summary>
        private Dictionary<uint, int> m_SkillQutl = new Dictionary<uint, int>();

        private List<SysElfSkillVo> m_skillList;

        /// <summary>
        /// 0 means no filter. Any other value shows only skills whose mapped quality equals it.
        /// </summary>
        private int m_Curfilter=0;
        public override int panelID
        {
            get
            {
                return 308;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("rule").onClick = (GameObject o) => {
                RulesView.instance.ShowWindow(panelID);
            };


            m_grid = this.FindInChild<UIGrid>("storelist/grid");

            m_ItemObj = NGUITools.FindChild(m_grid.gameObject, "item");
			// The atlas is set on the template, so every clone made from it in UpdateInfo uses the
			// SkillIcon atlas.
			NGUITools.FindInChild<UISprite>(m_ItemObj,"icon").atlas= Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");

            //圣灵列表初始化
            for (uint i = 0; i < 6; i++)
            {
                ElfItem ef = new ElfItem();
                ef.gameobject = FindChild("right/skill/grid/item" + i);
                m_Elflist[i] = ef;
            }
            UpdateSkill();
        }

        private void UpdateSkill()
        {
            m_SkillQutl.Clear();
            m_skillList = BaseDataMgr.instance.GetDataListByType<SysElfSkillVo>();

            foreach (SysElfSkillVo vo in m_skillList)
            {
                // Only elf_team[0] decides the quality, so a team of mixed qualities is filed
                // under its first elf.
                SysElfVo elfvo = BaseDataMgr.instance.GetDataById<SysElfVo>((uint)vo.elf_team[0]);
                m_SkillQutl[vo.unikey] = (int)elfvo.qlty;
            }

        }

        private void UpdateInfo()
        {
            // i counts shown items, not skills, so filtered-out skills leave no gaps: item i holds
            // the i-th matching skill.
            uint i = 0;
            foreach(SysElfSkillVo vo in m_skillList)
            {
                if(m_Curfilter!=0)
                {               
                    if (m_SkillQutl[vo.unikey] != m_Curfilter)
                    {
                        continue;
                    }
                }

                uint skillid = vo.unikey;
                GameObject t_item;
                // Grid children are reused by position, and new ones are cloned from the cached
                // template item.
                if (i < m_grid.transform.childCount)
                {
                    t_item = m_grid.transform.GetChild((int)i).gameObject;
                }
                else
                {
                    t_item = NGUITools.AddChild(m_grid.gameObject, m_ItemObj);
                }
                SysSkillBaseVo sysSkillVo= BaseDataMgr.instance.GetSysSkillBaseVo(vo.unikey);

                //当前拥有
                if (Singleton<ElfMode>.Instance.list != null && Singleton<ElfMode>.Instance.MapSkills(1).Contains(sysSkillVo.unikey))
                {
                    NGUITools.FindChild(t_item, "zhezhao").SetActive(false);
                }
                else
                {
                    NGUITools.FindChild(t_item, "zhezhao").SetActive(true);
                }
                
                //icon
                NGUITools.FindInChild<UISprite>(t_item, "icon").spriteName = sysSkillVo.icon.ToString();
                // skillid is a fresh local in each iteration, so each closure keeps its own id.
                // Assigning onClick replaces the handler on a reused item.
                NGUITools.FindInChild<UIWidgetContainer>(t_item, "bg").onClick = (GameObject o)=>
                {
                    SetItemData(skillid);
                };
                t_item.SetActive(true);

                // The first shown item is selected automatically. SetItemData returns early for
                // the current id, which is why DataUpdated resets m_CurSkillID to 0 first.
                if(i==0)
                {
                    SetItemData(skillid);
                }
                i++;
            }

            // Any children left over from an earlier, longer list are hidden, not destroyed.
            for (; i < m_grid.transform.childCount; i++)
            {
                m_grid.transform.GetChild((int)i).gameObject.SetActive(false);
            }
            m_grid.Reposition();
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
            if (Singleton<ElfMode>.Instance == sender)
            {
                switch (code)
                {
                    // The literal 018 is the decimal value 18.
                    case 018:
                        m_CurSkillID = 0;
                        UpdateInfo();
                        break;
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The grid is drawn at once from the current data and drawn again when ElfMode raises
            // code 18.
            Singleton<ElfControl>.Instance.Send_110_18();            
            UpdateInfo();
        }

        private uint m_CurSkillID = 0;
        private void SetItemData(uint id)
        {
            // Clicking the selected item again does nothing.
            if (m_CurSkillID == id) 
            {
                return;
            }

            m_CurSkillID = id;

            SysElfSkillVo vo = BaseDataMgr.instance.GetDataById<SysElfSkillVo>(id);
            SysSkillBaseVo skillVo= BaseDataMgr.instance.GetSysSkillBaseVo(id);
            // When the base record is missing, the pane keeps the previous skill's content while
            // m_CurSkillID already holds the new id.
            if (skillVo == null) 
            {
                return;
            }
            this.FindInChild<UILabel>("right/skillinfo/lab_name").text = skillVo.name;
            this.FindInChild<UILabel>("right/skillinfo/lab_txt").text = skillVo.desc;
            this.FindInChild<UILabel>("right/skillinfo/lab_qlty").text = ElfMode.GetElfQlty((uint)m_SkillQutl[id]);

            if (Singleton<ElfMode>.Instance.list != null && Singleton<ElfMode>.Instance.MapSkills(1).Contains(vo.unikey))
            {
                this.FindInChild<Button>("btn_use").isEnabled=true;
                this.FindInChild<UILabel>("btn_use/label").text = LanguageManager.GetWord("ElfSkillListView_100");
                this.FindInChild<Button>("btn_use").onClick = (GameObject o) =>
                {
                    // If ChangeId of this skill equals ElfMode's current SkillId, a message is
                    // shown and no request is sent. Otherwise Send_110_19 receives that ChangeId
                    // value.
                    if (Singleton<ElfMode>.Instance.ChangeId(skillVo.unikey) == Singleton<ElfMode>.Instance.SkillId)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ElfSkillListView_200"), MessageManager.ShowType.NORMAL);
                        return;
                    }

                    Singleton<ElfControl>.Instance.Send_110_19(Singleton<ElfMode>.Instance.ChangeId(skillVo.unikey));
                };
            }
            else
            {
                // For skills not in MapSkills(1), the button is disabled and relabelled. Its old
                // onClick is left in place but cannot fire.
                this.FindInChild<UILabel>("btn_use/label").text= LanguageManager.GetWord("ElfSkillListView_300");
                this.FindInChild<Button>("btn_use").isEnabled = false;
            }

            //圣灵信息填充
            List<uint> elArr= Singleton<ElfMode>.Instance.m_Earn.list;

            // Slot j shows the j-th elf of the team and is masked when that elf id is not in
            // m_Earn.list. Slots after the team are hidden.
            uint j = 0;
            foreach(int id_t in vo.elf_team)
            {
                SysElfVo evo= BaseDataMgr.instance.GetDataById<SysElfVo>((uint)id_t);

                m_Elflist[j].gameobject.SetActive(true);
                m_Elflist[j].SetSysElfVo(evo);

                m_Elflist[j].SetZheZhao(!elArr.Contains((uint)id_t));

                j++;
            }

            for(; j<m_Elflist.Count; j++)
             {
                 m_Elflist[j].gameobject.SetActive(false);
             }

        }
    }
}
