/*
 * Fills the refine tab of the skill panel. ResetSkillList builds the list of the player's refine
 * skills and shows the guild contribution value. UpdateSkillInfo draws the current and next-level
 * attributes of the chosen skill. Every list item's click goes to the base view's
 * OnSelectSkillHandler. UpdateSkillInfo casts whatever object it receives to SysSkillRefineVo, and
 * OnUpgradeClick reads the same type from the selected item. A refine record of type 1 adds its
 * bonus on top of a base skill found through skill_group; any other type shows a single attribute
 * pair from att.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.SkillViewNew
{
    public class SkillViewRefine : SkillBaseView
    {
        /// <summary>
        /// The list items receive this value in ResetSkillList so they render refine data.
        /// </summary>
        public override SkillViewType skillViewType
        {
            get
            {
                return SkillViewType.Refine;
            }
        }

        public override void ResetSkillList()
        {
            labelvalue.text = Singleton<global::Com.Game.Module.Guild.GuildMode>.Instance.Devotion.ToString();
            btn_upgrade.transform.localPosition = new Vector3(143, 0, 0);
            
            List<uint> list = MeVo.instance.refineSkills;
            // Sorts the list from refineSkills in place, so items appear in ascending id order.
            list.Sort();
            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                // Zero ids are skipped without using up a pool slot, because num only advances for
                // real entries. For example, {0, 5, 7} fills slots 0 and 1 with ids 5 and 7.
                if (list[i] == 0)
                {
                    continue;
                }
                SysSkillRefineVo dataById = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(list[i]);
                SkillViewListItem poolItem = gr_skillList.GetPoolItem<SkillViewListItem>(num++);                
                poolItem.SetRefineInfo(skillViewType, dataById);
                // Works as a running OR: once any item reports it can upgrade, CanUpgrade stays
                // true for the rest of the loop.
                CanUpgrade = CanUpgrade || poolItem.CanUpGrade;
                poolItem.OnClick = new Action<SkillViewListItem>(OnSelectSkillHandler);
            }
            // Adds an ItemContainer to guilditem if it has none, initialises it, and shows goods
            // id 900013 with its sprite.
            global::ItemContainer item = NGUITools.AddMissingComponent<global::ItemContainer>(guilditem.gameObject).initContainer();
            item.setGoods(900013,0,true,0);
            item.updateGoodsSprite(true);
            guildvalue.SetActive(true);
        }

        /// <summary>
        /// Works out the next level by looking up the record's next id. A null result means there
        /// is no next level, so a single text row is shown and the cost background is hidden.
        /// </summary>
        protected override void UpdateSkillInfo(object skillObj)
        {
            SysSkillRefineVo sysSkillRefineVo = skillObj as SysSkillRefineVo;
            SysSkillBaseVo skillByGroup = Singleton<global::Com.Game.Module.Role.SkillMode>.Instance.GetSkillByGroup(sysSkillRefineVo.skill_group);
            // Only type 1 needs the base skill. When the base skill is missing, the method logs an
            // error and returns before any label is touched, so the previous selection's text
            // stays.
            if (sysSkillRefineVo.type == 1 && skillByGroup == null)
            {
                Debug.LogError("数据错误：找不到修炼技能对应的基础技能");
                return;
            }
            SysSkillRefineVo dataById = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(sysSkillRefineVo.next);
            lab_skillName.text = string.Format("Lv.{0} {1}",sysSkillRefineVo.skill_lvl, sysSkillRefineVo.name);
            lab_skillDesc.text = sysSkillRefineVo.desc;
            string format = "[9D7354]{0}：[-][5b3818]{1}[-]";
            // Hides all pooled rows in both lists before refilling them, because the number of
            // rows depends on the type and on whether a next level exists.
            gr_currAttr.SetItemListActive(false);
            gr_nextAttr.SetItemListActive(false);
            int index = 0;
            UILabel poolItem = this.gr_currAttr.GetPoolItem<UILabel>(index++);
            poolItem.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_100"), (object) sysSkillRefineVo.skill_lvl);
            string str = string.Empty;
            if (sysSkillRefineVo.type == 1)
            {
                UILabel label2 = this.gr_currAttr.GetPoolItem<UILabel>(index++);
                UILabel label3 = this.gr_currAttr.GetPoolItem<UILabel>(index++);
                // data_per is stored in hundredths of a percent. For example, 250 becomes 2.5 and
                // is shown as "2.5%".
                float num2 = ((float)sysSkillRefineVo.data_per) / 100f;
                float num3 = ((float)skillByGroup.data_per) / 100f;
                if (num2 > 0f)
                {
                    str = com.game.consts.ColorConst.GreenText(" +" + num2 + "%");
                }
                // Shows the base skill's percentage followed by the refine bonus in green, which
                // appears only when the bonus is positive. For example, base 1000 and refine 250
                // give "10% +2.5%".
                label2.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_200"), (object) (num3 + "%" + str));
                str = string.Empty;
                if (sysSkillRefineVo.data_fixed > 0)
                {
                    str = com.game.consts.ColorConst.GreenText(" +" + sysSkillRefineVo.data_fixed);
                }
                // The fixed value follows the same pattern: the base data_fixed is shown, and "
                // +N" is appended only when the refine data_fixed is above zero.
                label3.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_400"), (object) (skillByGroup.data_fixed + str));
            }
            else
            {
                uint[] att = sysSkillRefineVo.att;
                // For other types, att[0] is cast to PropertyConst to get a display name and
                // att[1] is shown as its value.
                if ((att != null) && (att.Length > 0))
                {
                    UILabel label4 = this.gr_currAttr.GetPoolItem<UILabel>(index++);
                    label4.text = string.Format(format, Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst) att[0], false), att[1]);
                }
            }
            // The next-level rows use their own counter and start again at slot 0 of gr_nextAttr.
            if (dataById != null)
            {
                int num5 = 0;
                UILabel label5 = this.gr_nextAttr.GetPoolItem<UILabel>(num5++);
                label5.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_500"), (object) dataById.skill_lvl);
                if (sysSkillRefineVo.type == 1)
                {
                    UILabel label6 = this.gr_nextAttr.GetPoolItem<UILabel>(num5++);
                    UILabel label7 = this.gr_nextAttr.GetPoolItem<UILabel>(num5++);
                    float num6 = ((float) dataById.data_per) / 100f;
                    str = string.Empty;
                    if (num6 > 0f)
                    {
                        // Builds the bonus with inline NGUI color tags instead of ColorConst.
                        str = "[09C600] +" + num6 + "%";
                    }
                    // Uses the same base percentage from skillByGroup, so only the bonus part
                    // differs from the current-level row.
                    float num7 = ((float) skillByGroup.data_per) / 100f;
                    label6.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_600"), (object) (num7 + "%" + str));
                    str = string.Empty;
                    if (dataById.data_fixed > 0)
                    {
                        str = "[6cd000] +" + dataById.data_fixed;
                    }
                    label7.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_800"), (object) (skillByGroup.data_fixed + str));
                }
                else
                {
                    uint[] numArray2 = dataById.att;
                    if ((numArray2 != null) && (numArray2.Length > 0))
                    {
                        UILabel label8 = this.gr_nextAttr.GetPoolItem<UILabel>(num5++);
                        label8.text = string.Format(format, Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst) numArray2[0], false), numArray2[1]);
                    }
                }
                string str2 = format;
                // When the next level needs a higher player level than MeVo.instance.Level, the
                // requirement row switches to a different color format. Otherwise it uses the
                // attribute format.
                if (dataById.lvl > MeVo.instance.Level)
                {
                    str2 = "[ffffff]{0}：[-][ff0000]{1}[-]";
                }
                // Shows only the first string returned by GetLevelString.
                lab_needLvl.text = string.Format(str2, LanguageManager.GetWord("SkillViewRefine_900"), VoUtils.GetLevelString(dataById.lvl, false)[0]);
            }
            else
            {
                this.gr_nextAttr.SetItemListActive(false);
                // At the last level, slot 0 of the next list shows the "SkillViewRefine_1000" word
                // instead of attributes.
                UILabel label9 = this.gr_nextAttr.GetPoolItem<UILabel>(0);
                label9.text = LanguageManager.GetWord("SkillViewRefine_1000");
                costBG.SetActive(false);
            }
            // Both grids are repositioned only after all their rows are filled.
            this.gr_currAttr.Reposition();
            this.gr_nextAttr.Reposition();
            this.RefinePointUpdate();
            // The level requirement label is visible only when a next level exists.
            global::NGUITools.SetActive(this.lab_needLvl, dataById != null);
            this.btnStateUpdate();
        }

        public override void OnUpgradeClick()
        {
            // Sends the selected record's id with a false flag to SkillControl, then lets the base
            // class finish the click handling.
            SysSkillRefineVo skillData = selectItemView.skillVO as SysSkillRefineVo;
            Singleton<global::Com.Game.Module.Role.SkillControl>.Instance.UpgradeRefineSkill(skillData.id, false);
            base.OnUpgradeClick();
        }
    }
}
