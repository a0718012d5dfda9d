/*
 * Implements one entry in a skill tab's list, filled by whichever of the three Set methods suits
 * the tab. Awake caches the child widgets and routes clicks on the entry to the OnClick delegate.
 * The CanUpGrade and IsLock setters both store the flag and show or hide the red dot and the lock
 * sprite, so each Set method only has to compute the two flags.
 */
using UnityEngine;
using System;
using Com.Game.Module.Manager;
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.vo;
using com.game.data;

namespace com.game.module.SkillViewNew
{
    public class SkillViewListItem : MonoBehaviour
    {
        private UISprite spr_lock;

        private UISprite spr_hhhd;

        private UILabel lab_petName;

        private UIGrid gr_nameContainer;

        private UISprite spr_icon;

        private UILabel lab_skillName;

        public Action<SkillViewListItem> OnClick;

        public SkillViewType viewType;

        /// <summary>
        /// Holds a SysSkillBaseVo, a SysSkillRefineVo or null (pet entries); SkillNewView matches
        /// OpenSkillId against it.
        /// </summary>
        public object skillVO;

        public UIWidgetContainer btn;

        private UISprite background;
        private UISprite highlight;

        #region,宠物技能信息
        public TrumpVo petVO;
        #endregion

        #region，可以升级，可以锁定
        private bool _CanUpGrade;
        private bool _IsLock;
        #endregion

        private void Awake()
        {
            btn = GetComponent<UIWidgetContainer>();
            // Clicks go to whatever delegate is in OnClick when the click happens; with none set,
            // a click does nothing.
            btn.onClick = (e) =>
            {
                if (OnClick != null)
                {
                    OnClick(this);
                }
            };

            background = NGUITools.FindInChild<UISprite>(gameObject, "background");
            highlight = NGUITools.FindInChild<UISprite>(gameObject, "highlight");
            spr_lock = NGUITools.FindInChild<UISprite>(gameObject, "spr_lock");
            spr_hhhd = NGUITools.FindInChild<UISprite>(gameObject,"spr_hhhd");
            lab_petName = NGUITools.FindInChild<UILabel>(gameObject, "gr_nameContainer/lab_petName");
            gr_nameContainer = NGUITools.FindInChild<UIGrid>(gameObject, "gr_nameContainer");
            spr_icon = NGUITools.FindInChild<UISprite>(gameObject, "spr_icon");
            // The icon atlas is set once here, so the Set methods only need to change spriteName.
            spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            lab_skillName = NGUITools.FindInChild<UILabel>(gameObject, "gr_nameContainer/lab_skillName");
        }

        public void SetInfo(SkillViewType viewType, SysSkillBaseVo skillVO)
        {
            // Text and icon are rebuilt only for a new record reference, while both flags are
            // recomputed on every call because level and gold can change.
            if (this.skillVO != skillVO)
            {
                lab_petName.SetActive(true);
                this.skillVO = skillVO;
                ResetView();

                spr_icon.spriteName = skillVO.icon.ToString();
                lab_skillName.text = "Lv." + skillVO.skill_lvl;
                lab_petName.text = skillVO.name;
                gr_nameContainer.Reposition();
            }

            SysSkillBaseVo next = BaseDataMgr.instance.GetSysSkillBaseVo((uint)skillVO.next);
            // Example: next level needs level 20, player is 25, current cost 300, gold 500, so the
            // red dot shows; with no next record it never shows.
            CanUpGrade = next != null && MeVo.instance.Level >= next.lvl && MeVo.instance.gold >= (ulong)skillVO.beiley;
            IsLock = skillVO.lvl > MeVo.instance.Level;
        }

        public void SetPetInfo(SkillViewType viewType, SysTrumpVo sysVo, TrumpVo petVO)
        {
            // ResetView clears petVO, so it must run before petVO is assigned.
            ResetView();
            // A null skillVO keeps pet entries out of SkillNewView's skill id search.
            this.skillVO = null;
            this.petVO = petVO;
            lab_petName.text = sysVo.name;
            lab_petName.SetActive(true);
            gr_nameContainer.Reposition();
            IsLock = petVO == null;
            uint SkillPoint = Singleton<SkillMode>.Instance.GetPetSkillPoint();
            // A pet that is not owned is locked and never gets a red dot.
            CanUpGrade = petVO != null && SkillPoint > 0;
        }

        public void SetRefineInfo(SkillViewType viewType, SysSkillRefineVo skillVO)
        {
            lab_petName.SetActive(true);
            this.skillVO = skillVO;
            ResetView();
            spr_icon.spriteName = skillVO.icon.ToString();
            lab_skillName.text = "Lv." + skillVO.skill_lvl;
            lab_petName.text = skillVO.name;
            gr_nameContainer.Reposition();
            IsLock = skillVO.lvl > MeVo.instance.Level;

            var next = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(skillVO.next);
            // Devotion must cover the cost and also strictly exceed totalDevotionLimit; for
            // example, 120 against cost 100 passes with limit 110 but fails with limit 130.
            CanUpGrade = next != null && MeVo.instance.Level >= next.lvl &&
                Singleton<GuildMode>.Instance.Devotion >= skillVO.refine_point &&
                Singleton<GuildMode>.Instance.Devotion > Singleton<GuildMode>.Instance.totalDevotionLimit;
        }

        private void ResetView()
        {
            lab_petName.SetActive(true);
            this.petVO = null;
        }

        public bool CanUpGrade
        {
            get { return _CanUpGrade; }
            set
            {
                _CanUpGrade = value;
                spr_hhhd.SetActive(_CanUpGrade);
            }
        }

        public bool IsLock
        {
            get { return _IsLock; }
            set
            {
                _IsLock = value;
                spr_lock.SetActive(_IsLock);
                // The lock sprite is shown and greyed together, so both follow the same flag.
                spr_lock.IsGray = _IsLock;
            }
        }

        public void SetHighLightState(bool val)
        {
            // Exactly one of the background and the highlight sprite is active at a time.
            background.SetActive(!val);
            highlight.SetActive(val);
        }
    }
}
