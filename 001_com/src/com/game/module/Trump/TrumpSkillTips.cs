/*
 * A lazily created singleton that drives one skill tooltip panel. init binds the panel's
 * GameObject, hides it, caches its labels and buttons, and wires the close and details buttons.
 * The Show methods record a skill id, write the colored name and the description, empty the
 * open-condition label and make the panel visible. Several of them go through ShowLearnSkillTips.
 * The details button opens guide 0xa4 with the recorded id, then closes TrumpView and
 * TrumpOperationView. clear drops the panel reference, and after that every Show method and
 * CloseView does nothing until init runs again.
 */
namespace Com.Game.Module.Trump
{
    using Assets.Scripts.com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using UnityEngine;

    internal class TrumpSkillTips
    {
        /// <summary>
        /// Created on the first read of Instance and never replaced; clear only resets skillGo.
        /// </summary>
        private static TrumpSkillTips _instance;
        /// <summary>
        /// When null, the panel is unbound and every Show method returns without doing anything.
        /// </summary>
        public GameObject skillGo;
        private UILabel txtName;
        private UILabel txtDesc;
        private UILabel txtOpenCondition;
        private Button btnDetails;
        private Button btnClose;
        /// <summary>
        /// Read by the details button handler when it is clicked, so it holds the id from the most
        /// recent Show call.
        /// </summary>
        private uint skillId;

        public void clear()
        {
            this.skillGo = null;
        }

        public void CloseView()
        {
            if (this.skillGo != null)
            {
                this.skillGo.SetActive(false);
            }
        }

        /// <summary>
        /// If the panel is null, only skillGo is reset; the cached labels and buttons keep their
        /// earlier values.
        /// </summary>
        public void init(GameObject _skillGo)
        {
            this.skillGo = _skillGo;
            if (this.skillGo != null)
            {
                this.skillGo.SetActive(false);
                this.txtName = NGUITools.FindInChild<UILabel>(this.skillGo, "txt1");
                this.txtName.color = Color.white;
                this.txtDesc = NGUITools.FindInChild<UILabel>(this.skillGo, "txt3");
                this.txtOpenCondition = NGUITools.FindInChild<UILabel>(this.skillGo, "open_condition");
                if (this.txtOpenCondition != null)
                {
                    this.txtOpenCondition.text = string.Empty;
                }
                this.btnDetails = NGUITools.FindInChild<Button>(this.skillGo, "btn_details");
                this.btnClose = NGUITools.FindInChild<Button>(this.skillGo, "btn_close");
                if (this.btnClose != null)
                {
                    // Only hides the panel; the references stay bound, so a later Show can reopen
                    // it.
                    this.btnClose.onClick = delegate (GameObject obj) {
                        this.skillGo.SetActive(false);
                    };
                }
                if (this.btnDetails != null)
                {
                    this.btnDetails.SetActive(true);
                    // The handler runs guide 0xa4 with the current skillId and then closes both
                    // trump windows.
                    this.btnDetails.onClick = go => {
                        UIGuideConst.openByUIGuideID(0xa4, this.skillId);
                        com.game.module.test.Singleton<TrumpView>.Instance.CloseView();
                        com.game.module.test.Singleton<TrumpOperationView>.Instance.CloseView();
                    };
                }
            }
        }

        public void ShowLearnSkillTips(SysSkillBaseVo skillVo, int x = 0, int y = 0)
        {
            if (this.skillGo != null)
            {
                this.skillId = (uint) skillVo.id;
                // The details button is hidden on this path. That includes the normal,
                // third-normal, rebirth and transform tips, which all delegate here. Only
                // ShowTalentSkillTips shows it.
                this.btnDetails.SetActive(false);
                this.txtName.text = ColorUtils.GetEquipColor(skillVo.color, skillVo.name);
                this.txtDesc.text = skillVo.desc;
                if (this.txtOpenCondition != null)
                {
                    this.txtOpenCondition.text = string.Empty;
                }
                this.skillGo.SetActive(true);
            }
        }

        public void ShowNormalSkill3Tips(SysSkillBaseVo skillVo, int index, int x = 0, int y = 0)
        {
            if (this.skillGo != null)
            {
                this.ShowLearnSkillTips(skillVo, x, y);
            }
        }

        public void ShowNormalSkillTips(TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
        {
            if (this.skillGo != null)
            {
                // ShowLearnSkillTips replaces this value with skillInfo's id, and that is the id
                // the details button uses.
                this.skillId = skillVo.id;
                this.ShowLearnSkillTips(skillVo.skillInfo, x, y);
            }
        }

        public void ShowRebirthSkillTips(TrumpNormalSkillVo skillVo, int x = 0, int y = 0)
        {
            if (this.skillGo != null)
            {
                this.skillId = skillVo.id;
                this.ShowLearnSkillTips(skillVo.skillInfo, x, y);
            }
        }

        public void ShowTalentSkillTips(TrumpVo trumpVo, int x = 0, int y = 0)
        {
            if (this.skillGo != null)
            {
                // Talent tips look up the skill's base data by the trump's talentSkill id and keep
                // the details button visible.
                this.skillId = trumpVo.talentSkill;
                this.skillGo.SetActive(true);
                this.btnDetails.SetActive(true);
                SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(trumpVo.talentSkill);
                this.txtName.text = ColorUtils.GetEquipColor(dataById.color, dataById.name);
                string word = LanguageManager.GetWord("TrumpSkillView_1000", new string[0]);
                this.txtDesc.text = dataById.desc;
                if (this.txtOpenCondition != null)
                {
                    this.txtOpenCondition.text = string.Empty;
                }
                this.skillGo.SetActive(true);
                Debug.Log("=====");
            }
        }

        public void ShowTransSkillTip(TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
        {
            if (this.skillGo != null)
            {
                this.skillId = skillVo.id;
                this.ShowLearnSkillTips(skillVo.skillInfo, x, y);
            }
        }

        /// <summary>
        /// The first read constructs the instance with no panel bound; init must run before the
        /// Show methods have any effect.
        /// </summary>
        public static TrumpSkillTips Instance
        {
            get
            {
                if (TrumpSkillTips._instance == null)
                {
                    TrumpSkillTips._instance = new TrumpSkillTips();
                }
                return TrumpSkillTips._instance;
            }
        }
    }
}
