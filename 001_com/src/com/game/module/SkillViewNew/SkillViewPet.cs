/*
 * Presents a selected pet skill in the shared skill panel as text descriptions of the current and
 * next level in place of attribute grids, and sends pet skill upgrades through TrumpControl.
 * Overriding skillViewType makes the base class use pet captions and show or hide the one-key
 * button by lock state. Upgrades are gated by the pet being owned and by the player's pet skill
 * points.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace com.game.module.SkillViewNew
{
    public class SkillViewPet : SkillBaseView
    {
        public override SkillViewType skillViewType
        {
            get { return SkillViewType.Pet; }
        }

        public override void ResetSkillList()
        {
            List<SysTrumpVo> svos = BaseDataMgr.instance.GetDataListByType<SysTrumpVo>();
            for (int i = 0; i < svos.Count; i++)
            {
                SysTrumpVo item = svos[i];
                var petVO = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(item.id);
            }
            for (int j = 0; j < svos.Count; j++)
            {
                SysTrumpVo vo = svos[j];
                var petVO = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(vo.id);
            }
        }

        /// <summary>
        /// Fills pool slot index with a pet row, ORs its upgradable flag into CanUpgrade and sends
        /// its clicks to the base selection handler.
        /// </summary>
        private void CreatePetSkillItem(TrumpVo petVO, SysTrumpVo sysPetVO, int index)
        {
            SkillViewListItem item = gr_skillList.GetPoolItem<SkillViewListItem>(index);
            item.SetPetInfo(skillViewType, sysPetVO, petVO);
            CanUpgrade = CanUpgrade || item.CanUpGrade;
            item.OnClick = OnSelectSkillHandler;
        }

        protected override void UpdateSkillInfo(object skillObj)
        {
            SysSkillBaseVo svo = skillObj as SysSkillBaseVo;
            // The base handler has just shown the arrow and both grids; pet skills use text
            // descriptions, so they are hidden again here.
            NGUITools.SetActive(spr_arrow, false);
            gr_currAttr.gameObject.SetActive(false);
            gr_nextAttr.gameObject.SetActive(false);

            lab_skillName.text = string.Format("Lv.{0} {1}", svo.skill_lvl, svo.name);
            lab_skillDesc.text = LanguageManager.GetWord("SkillViewPet_100") + svo.desc;
            NGUITools.SetActive(lab_nextSkillDesc, true);
            // A null next-level entry means the pet skill is at its last level: a message replaces
            // the next description and the cost area is hidden.
            SysSkillBaseVo svoNext = BaseDataMgr.instance.GetSysSkillBaseVo((uint)svo.next);
            if (svoNext != null)
            {
                lab_nextSkillDesc.text = LanguageManager.GetWord("SkillViewPet_200") + svoNext.desc;
            }
            else
            {
                lab_nextSkillDesc.text = LanguageManager.GetWord("SkillViewPet_300"); // 进度已满
                costBG.SetActive(false);
            }
            spr_icon.spriteName = "900005";
            string need = Singleton<SkillMode>.Instance.GetPetSkillPoint() + "/" + svo.point;
            if (Singleton<SkillMode>.Instance.GetPetSkillPoint() < svo.point) need = ColorConst.RedText(need);

            // Pet skills show no level requirement.
            NGUITools.SetActive(lab_needLvl, false);
            btnStateUpdate();

            // The button grid layout is left alone while the guide view is open.
            if (!Singleton<com.game.module.Guide.GuideView>.Instance.IsOpened)
            {
                btnGrid.Reposition();
            }
        }

        /// <summary>
        /// Checks run in order: the general upgrade rules, then that the pet exists, then that pet
        /// skill points cover svo.point; for example 5 points against 8 stops here with a message.
        /// The request is sent with the pet's Id, not the skill id, and the waiting view opens
        /// afterwards.
        /// </summary>
        public override void OnUpgradeClick()
        {
            SysSkillBaseVo svo = selectItemView.skillVO as SysSkillBaseVo;
            if (!SkillViewLogic.CheckSkillCanUpgrade(svo))
            {
                return;
            }
            if (selectItemView.petVO == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewPet_400"));
                return;
            }
            if (Singleton<SkillMode>.Instance.GetPetSkillPoint() < svo.point)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewPet_500"));
                return;
            }
            Singleton<TrumpControl>.Instance.SendUpSkill((uint)selectItemView.petVO.Id);        // 修行升级技能
            base.OnUpgradeClick();
        }

        public void OnResetSkillPointClick()
        {
            SysSkillBaseVo svo = selectItemView.skillVO as SysSkillBaseVo;
            if (selectItemView.petVO == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewPet_600"));
                return;
            }
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4713);
            uint costDm = priceVo.diam[0];
        }
    }
}
