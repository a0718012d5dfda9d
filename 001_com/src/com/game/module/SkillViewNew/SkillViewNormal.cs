/*
 * Fills the shared skill panel with the player's current skills and their level-by-level details,
 * and sends normal and one-key upgrade requests. ResetSkillList builds one pooled row per non-null
 * skill and sends row clicks to the base selection handler, which then calls UpdateSkillInfo.
 * UpdateSkillInfo writes the current and next-level attribute rows, the required level and the
 * upgrade cost, then lets btnStateUpdate set the buttons. Both click handlers check the selected
 * skill through SkillViewLogic before asking SkillControl to learn it.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.debug;
using UnityEngine;

namespace com.game.module.SkillViewNew
{
    public class SkillViewNormal : SkillBaseView
    {
        /// <summary>
        /// Moves the upgrade button and shows the one-key button, then takes the skills from
        /// SkillMode.
        /// </summary>
        public override void ResetSkillList()
        {
            btn_upgrade.transform.localPosition = new Vector3(-143f, 0, 0);
            btn_oneKeyUpGrade.SetActive(true);
            List<SysSkillBaseVo> smos = Singleton<SkillMode>.Instance.CurrentSkills();
            SkillViewListItem item = null;
            int len = 0;
            for (int i = 0; i < smos.Count; i++)
            {
                if (smos[i] == null)
                {
                    continue;
                }
                // len counts only non-null entries, so pool slots stay contiguous: skills [A,
                // null, B] land in slots 0 and 1.
                item = gr_skillList.GetPoolItem<SkillViewListItem>(len++);
                item.SetInfo(skillViewType, smos[i]);
                // Once any row reports it can upgrade, CanUpgrade stays true for the rest of the
                // list.
                CanUpgrade = CanUpgrade || item.CanUpGrade;
                item.OnClick = OnSelectSkillHandler;
            }
        }

        protected override void UpdateSkillInfo(object skillObj)
        {
            SysSkillBaseVo svo = skillObj as SysSkillBaseVo;
            // NGUI colour tags: one colour for the caption, another for the value, each closed
            // with [-].
            string format = "[9D7354]{0}：[-][5b3818]{1}[-]";
            lab_skillName.text = string.Format("Lv.{0} {1}", svo.skill_lvl, svo.name);
            lab_skillDesc.text = svo.desc;

            // Hides the grid's rows before refilling, so a five-row skill followed by a four-row
            // one does not keep a stale fifth row.
            gr_currAttr.SetItemListActive(false);
            int len = 0;
            UILabel cattrItem1 = gr_currAttr.GetPoolItem<UILabel>(len++);
            UILabel cattrItem2 = gr_currAttr.GetPoolItem<UILabel>(len++);
            UILabel cattrItem3 = gr_currAttr.GetPoolItem<UILabel>(len++);
            cattrItem1.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_100"), svo.skill_lvl);    // 等级
            // cd is divided by 1000 and given an S suffix, so 3000 shows as 3S.
            cattrItem2.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_200"), (svo.cd / 1000) + "S");  //冷却时间
            cattrItem3.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_300"), svo.need_value);    // 需要怒气值
            // A skill with a buff shows one row from the buff table in place of the percent and
            // fixed rows, giving four rows rather than five. buff_id[0] and buff_id[1] are both
            // used as lookup keys, so a non-empty array needs at least two entries.
            if (svo.buff_id.Length > 0) //buff
            {
                SysBuffVo bvo = BaseDataMgr.instance.GetSysBuffVo((uint)svo.buff_id[0], (uint)svo.buff_id[1]);
                string addvalue = bvo.valueArray[2].ToString();
                // A non-zero valueArray[1] makes valueArray[2] display as hundredths of a percent,
                // so 1500 shows as 15%; otherwise the raw value is shown.
                if (bvo.valueArray[1] != 0)
                {
                    addvalue = bvo.valueArray[2] / 100f + "%";
                }
                UILabel cattrItem4 = gr_currAttr.GetPoolItem<UILabel>(len++);  // 百分比加成
                cattrItem4.text = string.Format(format, bvo.name, addvalue);
            }
            else
            {
                UILabel cattrItem4 = gr_currAttr.GetPoolItem<UILabel>(len++);  // 百分比加成
                UILabel cattrItem5 = gr_currAttr.GetPoolItem<UILabel>(len++);  // 固定值
                // data_per is shown in hundredths of a percent: 250 becomes 2.5%.
                cattrItem4.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_400"), svo.data_per / 100f + "%");
                cattrItem5.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_500"), svo.data_fixed);
            }


            // next holds the id of the following level; a null lookup means the skill is at its
            // last level.
            var svoNext = BaseDataMgr.instance.GetSysSkillBaseVo((uint)svo.next);
            if (svoNext != null)
            {
                gr_nextAttr.SetItemListActive(false);
                int i = 0;
                UILabel nattrItem1 = gr_nextAttr.GetPoolItem<UILabel>(i++);
                UILabel nattrItem2 = gr_nextAttr.GetPoolItem<UILabel>(i++);
                UILabel nattrItem3 = gr_nextAttr.GetPoolItem<UILabel>(i++);
                nattrItem1.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_600"), svoNext.skill_lvl);    // 等级
                nattrItem2.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_700"), (svoNext.cd / 1000) + "S"); //冷却时间
                nattrItem3.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_800"), svoNext.need_value);    // 需要怒气值
                if (svoNext.buff_id.Length > 0) //buff
                {
                    SysBuffVo bvo = BaseDataMgr.instance.GetSysBuffVo((uint)svoNext.buff_id[0], (uint)svoNext.buff_id[1]);
                    string addvalue = bvo.valueArray[2].ToString();
                    if (bvo.valueArray[1] != 0)
                    {
                        addvalue = bvo.valueArray[2] / 100f + "%";
                    }
                    UILabel cattrItem4 = gr_nextAttr.GetPoolItem<UILabel>(i++);   // 百分比加成
                    cattrItem4.text = string.Format(format, bvo.name, addvalue);
                }
                else
                {
                    UILabel nattrItem4 = gr_nextAttr.GetPoolItem<UILabel>(i++);  // 百分比加成
                    UILabel nattrItem5 = gr_nextAttr.GetPoolItem<UILabel>(i++);  // 固定值
                    nattrItem4.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_900"), svoNext.data_per / 100f + "%");
                    nattrItem5.text = string.Format(format, LanguageManager.GetWord("SkillViewNormal_1000"), svoNext.data_fixed);
                }

                string levelFormat = format;
                // The required level turns red when the next level's lvl exceeds the player's
                // level, for example 30 needed at level 28.
                if (svoNext.lvl > MeVo.instance.Level)
                {
                    levelFormat = "[9d7354]{0}：[-][ff0000]{1}[-]";
                }
                lab_needLvl.text = string.Format(levelFormat, LanguageManager.GetWord("SkillViewNormal_1100"), VoUtils.GetLevelString((uint)svoNext.lvl)[0]);

            }
            else
            {
                // At the last level the next grid shows one message row, and the cost area is
                // hidden, overriding the base handler's default.
                gr_nextAttr.SetItemListActive(false);// 进度已满
                UILabel item = gr_nextAttr.GetPoolItem<UILabel>(0);
                item.text = LanguageManager.GetWord("SkillViewNormal_1200");
                costBG.SetActive(false);
            }
            gr_currAttr.Reposition();
            gr_nextAttr.Reposition();
            // cost gold
            ItemContainer sctner = NGUITools.AddMissingComponent<ItemContainer>(spr_icon.gameObject).initContainer();
            sctner.setGoods(900003, 0, true, 0);
            sctner.setItemCount((uint)svo.beiley, true, false);
            // The cost count is svo.beiley and turns red when the player's gold is below it.
            sctner.labelNumber.color = MeVo.instance.gold >= (ulong)svo.beiley ? Color.white : Color.red;
            sctner.updateGoodsSprite();
            // The required-level label appears only when a next level exists.
            NGUITools.SetActive(lab_needLvl, svoNext != null);
            // Runs last, so the captions and enabled states follow the selection already shown.
            btnStateUpdate();
        }

        /// <summary>
        /// Checks the skill first, sends the learn request by skill id, opens the waiting view
        /// through the base, then reports a fixed newbie step.
        /// </summary>
        public override void OnUpgradeClick()
        {
            SysSkillBaseVo svo = selectItemView.skillVO as SysSkillBaseVo;
            if (!SkillViewLogic.CheckSkillCanUpgrade(svo))
            {
                return;
            }
            Singleton<SkillControl>.Instance.LearnSkill((uint)svo.id);
            base.OnUpgradeClick();
            StatisLog.SendNewbieStep(10340);
        }

        /// <summary>
        /// Checks money first and shows error code 4 when it falls short, then runs the general
        /// upgrade check, then sends the one-key learn request; unlike OnUpgradeClick it opens no
        /// waiting view.
        /// </summary>
        public void OnOneKeyUpgradeClick()
        {
            SysSkillBaseVo svo = selectItemView.skillVO as SysSkillBaseVo;
            if (!SkillViewLogic.IsMoneyEnough(svo))
            {
                ErrorCodeManager.ShowError(4);
                return;
            }
            
            if (!SkillViewLogic.CheckSkillCanUpgrade(svo))
            {
                return;
            }
            Singleton<SkillControl>.Instance.OneKeyLearnSkill((uint)svo.id);
        }
    }
}
