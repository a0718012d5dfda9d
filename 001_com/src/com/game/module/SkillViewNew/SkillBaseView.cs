/*
 * Drives a skill upgrade panel that a normal variant and a pet variant subclass; each subclass
 * fills in the list, the details and the upgrade request. Init binds child widgets by path and
 * turns three containers into ItemAsynCreater pools, each using a child as its row template.
 * ResetView clears the panel and asks the subclass to refill the list, which ORs each row's
 * upgradable flag into CanUpgrade. Clicking a row goes through OnSelectSkillHandler, which
 * restores default visibility and then passes the row's data to the subclass's UpdateSkillInfo.
 * Subclasses then call btnStateUpdate to match the buttons to the selected row's lock state.
 */
using UnityEngine;
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.module.test;

namespace com.game.module.SkillViewNew
{
    public class SkillBaseView : SimpleView
    {
        public UIScrollView scrollView;
        protected UIGrid btnGrid;
        protected Button btn_oneKeyUpGrade;

        protected Button btn_upgrade;
        protected UISprite spr_icon;
        protected UILabel lab_skillName;
        protected UILabel lab_needLvl;

        public ItemAsynCreater gr_skillList;
        protected ItemAsynCreater gr_currAttr;
        protected ItemAsynCreater gr_nextAttr;

        protected UISprite spr_arrow;
        protected UILabel lab_skillDesc;
        protected UILabel lab_nextSkillDesc;
        protected GameObject costBG;

        protected GameObject guildvalue;
        protected GameObject guilditem;
        protected UILabel labelvalue;

        /// <summary>
        /// True when at least one listed skill can be upgraded; ResetView clears it and subclasses
        /// OR each row's flag into it while building the list.
        /// </summary>
        public bool CanUpgrade;
        /// <summary>
        /// The highlighted row, read by UpdateSelect, btnStateUpdate, RefinePointUpdate and the
        /// upgrade clicks, so a row must be selected before any of them runs.
        /// </summary>
        public SkillViewListItem selectItemView;

        public virtual SkillViewType skillViewType
        {
            get { return SkillViewType.Normal; }
        }

        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("rightBG/panel");
            btnGrid = FindInChild<UIGrid>("btnGrid");
            btn_upgrade = FindInChild<Button>("btnGrid/btn_upgrade");
            btn_oneKeyUpGrade = FindInChild<Button>("btnGrid/btn_oneKeyupgrade");
            costBG = FindChild("costBG");
            spr_icon = FindInChild<UISprite>("costBG/spr_icon");

            lab_skillName = FindInChild<UILabel>("lab_skillName");
            lab_needLvl = FindInChild<UILabel>("lab_needLvl");

            gr_skillList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("rightBG/panel/gr_skillList"));
            gr_skillList.itemTemplete = FindChild("rightBG/panel/gr_skillList/item");

            gr_currAttr = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("gr_currAttr"));
            gr_currAttr.itemTemplete = (FindChild("gr_currAttr/lab_attr"));

            gr_nextAttr = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("gr_nextAttr"));
            gr_nextAttr.itemTemplete = FindChild("gr_nextAttr/lab_attr");

            spr_arrow = FindInChild<UISprite>("spr_arrow");
            lab_skillDesc = FindInChild<UILabel>("lab_skillDesc");
            lab_nextSkillDesc = FindInChild<UILabel>("lab_nextSkillDesc");

            guildvalue = FindChild("guildvalue");
            guilditem = FindChild("guildvalue/guilditem");
            labelvalue = FindInChild<UILabel>("guildvalue/labelvalue");
        }

        public void ResetView()
        {
            guildvalue.SetActive(false);
            // Hides every pooled row so rows left from an earlier, longer list do not stay visible
            // after the refill.
            gr_skillList.SetItemListActive(false);

            btn_oneKeyUpGrade.SetActive(true);
            // The caption depends on the view type; the button is then hidden until a subclass or
            // btnStateUpdate shows it again.
            btn_oneKeyUpGrade.label.text = skillViewType == SkillViewType.Pet ? LanguageManager.GetWord("SkillBaseView_100") : LanguageManager.GetWord("SkillBaseView_200");
            btn_oneKeyUpGrade.SetActive(false);

            // Must be cleared before ResetSkillList, because subclasses only OR row flags into it
            // and never reset it.
            CanUpgrade = false;
            ResetSkillList();
            gr_skillList.Reposition();
        }

        public virtual void ResetSkillList() { }

        public void UpdateSelect()
        {
            OnSelectSkillHandler(selectItemView);
        }

        /// <summary>
        /// Handles row clicks and reselection, and item must not be null. The old row is
        /// unhighlighted only when a different row is picked, and the choice is copied into
        /// SkillNewView. Default visibility is restored before UpdateSkillInfo so subclass changes,
        /// such as hiding the attribute grids or the cost area, override these defaults.
        /// </summary>
        public virtual void OnSelectSkillHandler(SkillViewListItem item)
        {
            if (selectItemView != null && selectItemView != item)
            {
                selectItemView.SetHighLightState(false);
            }
            selectItemView = item;
            selectItemView.SetHighLightState(true);
            Singleton<SkillNewView>.Instance.selectItemView = item;

            gr_nextAttr.transform.localPosition = new Vector3(-20f, 20f, gr_nextAttr.transform.position.z);
            NGUITools.SetActive(spr_arrow, true);
            gr_currAttr.gameObject.SetActive(true);
            gr_nextAttr.gameObject.SetActive(true);
            NGUITools.SetActive(lab_nextSkillDesc, false);
            costBG.SetActive(true);
            UpdateSkillInfo(item.skillVO);
        }

        protected virtual void UpdateSkillInfo(object skillObj) { }

        /// <summary>
        /// A locked row disables both buttons and gets a locked caption. Pet views also hide the
        /// one-key button when locked and show it when unlocked. The one-key button's enabled state
        /// always copies the upgrade button's.
        /// </summary>
        protected void btnStateUpdate()
        {
            if (selectItemView.IsLock)
            {
                btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_300");
                if (skillViewType == SkillViewType.Pet)
                {
                    btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_400");
                    btn_oneKeyUpGrade.SetActive(false);
                }
            }
            else
            {
                btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_500");
                if (skillViewType == SkillViewType.Pet)
                {
                    btn_oneKeyUpGrade.SetActive(true);
                }
            }
            btn_upgrade.isEnabled = !selectItemView.IsLock;
            btn_oneKeyUpGrade.isEnabled = btn_upgrade.isEnabled;
        }

        /// <summary>
        /// Acts only when the selection holds a SysSkillRefineVo; the required refine points turn
        /// red when guild devotion is below them, for example 50 devotion against 80 points.
        /// </summary>
        public void RefinePointUpdate()
        {
            SysSkillRefineVo svo = selectItemView.skillVO as SysSkillRefineVo;
            if (svo == null) { return; }
            ItemContainer sctner = NGUITools.AddMissingComponent<ItemContainer>(spr_icon.gameObject).initContainer();
            sctner.setGoods(900013, 0, true, 0);
            sctner.setItemCount(svo.refine_point, true, false);
            sctner.labelNumber.color = Singleton<GuildMode>.Instance.Devotion >= svo.refine_point ? Color.white : Color.red;
            sctner.updateGoodsSprite();
        }

        /// <summary>
        /// Subclasses call this after sending their upgrade request, so the waiting view opens only
        /// once a request has gone out.
        /// </summary>
        public virtual void OnUpgradeClick()
        {
            Singleton<WaitingView>.Instance.OpenView();

        }
    }
}
