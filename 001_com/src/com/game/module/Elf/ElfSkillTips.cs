/*
 * Pops up a tooltip for one skill. It either lists the skill's elf team or, for special skills,
 * describes a tiered bonus based on a player value. OpenView stores the skill id, the special flag
 * and the side. When the player's campGroup is nonzero it sends Send115_1, then opens the base
 * view. HandleAfterOpenView places the panel and its mask on the chosen side, hides lab_desc and
 * fills the text through UpdateSpecialSkill or UpdateInfo, then resets the scroll view. While the
 * view is open, a CampMode update with code 1 redraws a special skill with spcID 42. Clicking the
 * mask closes the view.
 */
using com.game.manager;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Guild;
using com.game.Public.Message;
using UnityEngine;
using Com.Game.Module.Camp;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.consts;
using com.game.module.Achievement;
using com.game.consts;
using com.game.Public.Rules;

namespace Com.Game.Module.Elf
{
    internal class ElfSkillTips : BaseView<ElfSkillTips>
    {
        private UIGrid m_grid;

        private UIWidgetContainer mask;

        UIScrollView UIScrollView;

        public ElfSkillTips()
        {
        }

        public override int panelID
        {
            get { return 308; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy { get { return false; } }

        protected override void Init()
        {
            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = (o) =>
            {
                CloseView();
            };
            m_grid = this.FindInChild<UIGrid>("grid");
            UIScrollView = this.FindInChild<UIScrollView>("Panel");
        }

        private void UpdateInfo()
        {
            // When vo is null the team loop is skipped and every existing row is hidden, but the
            // name and description still come from skillvo.
            SysElfSkillVo vo= BaseDataMgr.instance.GetDataById<SysElfSkillVo>(m_SkillID);
            SysSkillBaseVo skillvo = BaseDataMgr.instance.GetSysSkillBaseVo(m_SkillID);
            this.FindInChild<UILabel>("lab_name").text = skillvo.name;
            this.FindInChild<UILabel>("Panel/lab_text").text = skillvo.desc;

            uint j=0;
            if (vo != null)
            {
                foreach (int id in vo.elf_team)
                {
                    GameObject t_item;
                    if (j < m_grid.transform.childCount)
                    {
                        t_item = m_grid.transform.GetChild((int)j).gameObject;
                    }
                    else
                    {
                        // Extra rows clone child 0, so the grid needs one template row. A new
                        // ElfItem wrapper is bound to each row on every refresh.
                        t_item = NGUITools.AddChild(m_grid.gameObject, m_grid.transform.GetChild(0).gameObject);
                    }
                    t_item.SetActive(true);
                    ElfItem item = new ElfItem();
                    item.gameobject = t_item;
                    item.SetSysElfVo((uint)id);

                    j++;
                }
            }
            // Rows beyond the team size stay as children but are hidden.
            for (; j < m_grid.transform.childCount; j++)
            {
                m_grid.transform.GetChild((int)j).gameObject.SetActive(false);
            }

            // The grid is shown again here because UpdateSpecialSkill hides it and the view is not
            // destroyed between openings.
            m_grid.gameObject.SetActive(true);
            m_grid.Reposition();
        }

        private void UpdateSpecialSkill()
        {
            SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(m_SkillID);
            UILabel label_num = FindInChild<UILabel>("lab_num");
            label_num.text = string.Empty;
            // c holds the player's current value for the bonus. It stays 0 for id 44, for an
            // unknown id and for a tower with LastMapId 0.
            uint c = 0;
            // Starts with an NGUI colour tag, and the tier lines are appended after it.
            string t_text = "[5b3818]";
            string t_change = string.Empty;
            //根据特殊技能id处理
            switch (vo.spcID)
            {
                case 39://女神魅力加成
                    t_change = LanguageManager.GetWord("ElfSkillTips_100");
                    c = Singleton<FlowerMode>.Instance.MyCharm;
                    label_num.text = LanguageManager.GetWord("ElfSkillTips_200") + c;
                    break;
                case 40://爬塔层数加成
                    t_change = LanguageManager.GetWord("ElfSkillTips_300");
                    // With LastMapId 0 a separate label is shown and c stays 0, so no tier
                    // threshold above 0 is reached.
                    if (Singleton<ClimbTowerMode>.Instance.LastMapId == 0)
                    {
                        label_num.text = LanguageManager.GetWord("ElfSkillTips_400");
                    }
                    else
                    {
                        c = Singleton<ClimbTowerMode>.Instance.LastMapId;
                        label_num.text = LanguageManager.GetWord("ElfSkillTips_500") + BaseDataMgr.instance.GetDataById<SysThroughVo>(c).name;
                    }
                    break;
                case 41://帮贡加成
                    t_change = LanguageManager.GetWord("ElfSkillTips_600");
                    c = Singleton<GuildMode>.Instance.totalDevotion;
                    label_num.text = LanguageManager.GetWord("ElfSkillTips_700") + c;
                    break;
                case 42://声望值加成
                    t_change = LanguageManager.GetWord("ElfSkillTips_800");
                    // A missing camp record counts as 0 credit.
                    c = Singleton<CampMode>.Instance.m_CampInfo != null ? Singleton<CampMode>.Instance.m_CampInfo.credit : 0;
                    label_num.text = LanguageManager.GetWord("ElfSkillTips_900") + c;
                    break;
                case 43://成就点加成
                    t_change = LanguageManager.GetWord("ElfSkillTips_1000");
                    c = Singleton<AchievementMode>.Instance.MyPoint;
                    label_num.text = LanguageManager.GetWord("ElfSkillTips_1100") + c;
                    break;
                case 44://属性变化
                    t_change = LanguageManager.GetWord("ElfSkillTips_1200");
                    c = 0;
                    break;
                default:
                    break;
            }
            // For spcID 44, spcArg is read in triples of attribute id, mode and amount. Mode 1
            // fills t_change with the attribute name and the amount plus "%", for example 5
            // becomes "5%". Any other mode is formatted through RoleAttrFormat.
            if (vo.spcID == 44)
            {
                for (int i = 0; i < vo.spcArg.Length; i += 3)
                {
                    string key = VoUtils.GetRoleAttr(vo.spcArg[i]);
                    if (vo.spcArg[i + 1] == 1)
                    {
                        t_text += string.Format(t_change, key, vo.spcArg[i + 2] + "%");
                    }
                    else
                    {
                        t_text += VoUtils.RoleAttrFormat((PropertyConst)vo.spcArg[i], (ulong)vo.spcArg[i + 2], false, true, false, LanguageManager.GetWord("ElfSkillTips_1300"), string.Empty, string.Empty, false);
                    }
                }
            }
            else
            {
                FindChild("lab_desc").SetActive(true);
                // For the other ids, the triples are threshold, attribute id and amount, read in
                // the stored order. If c is below the first threshold, the whole text starts grey.
                if (c < vo.spcArg[0])
                {
                    t_text = "[a0a0a0]";
                }
                for (int i = 0; i < vo.spcArg.Length; i += 3)
                {
                    string key = VoUtils.GetRoleAttr(vo.spcArg[i + 1]);
                    // A tier whose threshold c reaches, and which is last or whose next threshold
                    // c is below, ends the starting colour: every later tier is grey. For
                    // thresholds 10, 20 and 30 with c = 25, tiers 1 and 2 keep the starting colour
                    // and tier 3 is grey. With c = 5, all three are grey.
                    if (c >= vo.spcArg[i])
                    {
                        if (i + 3 >= vo.spcArg.Length || (c < vo.spcArg[i + 3]))
                        {

                            // For spcID 40 the threshold is a tower map id, so the name of that
                            // SysThroughVo entry is shown instead of the number.
                            if (vo.spcID != 40)
                            {
                                t_text += string.Format(t_change, vo.spcArg[i], key, vo.spcArg[i + 2]) + "[-][a0a0a0]";
                            }
                            else
                            {
                                SysThroughVo data = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)vo.spcArg[i]);
                                t_text += string.Format(t_change, data.name, key, vo.spcArg[i + 2]) + "[-][a0a0a0]";
                            }

                            continue;
                        }
                    }
                    if (vo.spcID != 40)
                    {
                        t_text += string.Format(t_change, vo.spcArg[i], key, vo.spcArg[i + 2]);
                    }
                    else
                    {
                        SysThroughVo data = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)vo.spcArg[i]);
                        t_text += string.Format(t_change, data.name, key, vo.spcArg[i + 2]);
                    }
                }
            }

            this.FindInChild<UILabel>("lab_name").text = vo.name;
            this.FindInChild<UILabel>("Panel/lab_text").text = t_text;
            // Only the text is shown for special skills. UpdateInfo makes the grid visible again.
            m_grid.gameObject.SetActive(false);

        }

        protected override void HandleAfterOpenView()
        {
            if (m_left)
            {
                // The mask gets the opposite offset, which cancels the panel's shift of 58 on the
                // left side or 300 on the right, so it keeps its place relative to the panel's
                // parent.
                gameObject.transform.localPosition = new Vector3(58, -50, gameObject.transform.localPosition.z);
                mask.transform.localPosition = new Vector3(-58, 50, gameObject.transform.localPosition.z);
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(300, -50, gameObject.transform.localPosition.z);
                mask.transform.localPosition = new Vector3(-300, 50, gameObject.transform.localPosition.z);
            }
            // lab_desc starts hidden on every opening. Only the tiered branch of
            // UpdateSpecialSkill shows it.
            FindChild("lab_desc").SetActive(false);
            if (m_special)
            {
                UpdateSpecialSkill();
            }
            else
            {
                UpdateInfo();
            }
            // The scroll view is reset after the text changes, so a long description starts from
            // the top.
            this.UIScrollView.ResetPosition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        private void UpdateGoodsHandler(object sender, int code)
        {
            if (code == 1 && m_special)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(m_SkillID);
                // Only spcID 42 reads CampMode data, so only that skill is redrawn when camp data
                // changes.
                if (vo.spcID == 42)
                {
                    UpdateSpecialSkill();
                }
            }
        }

        bool m_special = false;
        uint m_SkillID = 0;
        bool m_left = false;
        public void OpenView(uint skillid, bool special = false, bool left = false)
        {
         //向服务器请求军团数据
            uint groupid=MeVo.instance.campGroup;
            // Camp data is requested only when the player is in a camp group. Its result reaches
            // the tooltip through UpdateGoodsHandler.
            if (groupid != 0)
            {
                Singleton<CampControl>.Instance.Send115_1();
             }          
             m_special = special;
            m_SkillID = skillid;
            m_left = left;
            base.OpenView();
        }
    }
}
