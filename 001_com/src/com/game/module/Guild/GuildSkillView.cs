/*
 * Shows a guild skill panel: six slots on the left list the guild's learned skills followed by
 * locked placeholders, and the right side shows the selected skill's name, description, current
 * and next-level bonus, and its gold and contribution costs against what the player has. Opening
 * checks guild membership and then asks GuildMode for skill info. The view listens to
 * GuildMode.dataUpdated and, depending on the update code, rebuilds either the list or only the
 * detail panel. Slot objects are renamed to their skill id so a click can read the id back from
 * the name. Selection lives in selectSkillId and selectSkillObj, which ShowSkillList, SkillOnClick
 * and SetSelectItem all read and write.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.vo;

namespace Com.Game.Module.Guild
{
    public class GuildSkillView : BaseView<GuildSkillView>
    {

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Guild/GuildSkillView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 71; }
        }


        public Button btnClose;

        private UILabel labSkillName;

        private UILabel labSkillDesc;

        private UILabel labCurAttrName;

        private UILabel labCurAttrVal;

        private UILabel labNextAttrName;

        private UILabel labNextAttrVal;

        private UILabel labNeedGold;

        private UILabel labHaveGold;

        private UILabel labNeedContri;

        private UILabel labHaveContri;

        private Button btnLearn;

        private UILabel labTopTip;

        /// <summary>
        /// Slot objects found in Init under left/item0 to left/item5; slot i shows GuildSkills[i]
        /// if learned, otherwise initGuildSkills[i].
        /// </summary>
        private List<GameObject> skillObjs;



        /// <summary>
        /// Zero means nothing selected: SetSelectItem returns early, and ShowSkillList picks a
        /// default only while it is zero, so a choice survives list rebuilds.
        /// </summary>
        private uint selectSkillId = 0;

        /// <summary>
        /// Compared by reference in SetSelectItem to decide which slot's highlight is on.
        /// </summary>
        private GameObject selectSkillObj;

        protected override void Init()
        {
            labSkillName = FindInChild<UILabel>("right/skillname");
            labSkillDesc = FindInChild<UILabel>("right/desc");
            labCurAttrName = FindInChild<UILabel>("right/cur/propname");
            labCurAttrVal = FindInChild<UILabel>("right/cur/propvalue");
            labNextAttrName = FindInChild<UILabel>("right/next/info/propname");
            labNextAttrVal = FindInChild<UILabel>("right/next/info/propvalue");
            labTopTip = FindInChild<UILabel>("right/next/toptip");
            // Stays hidden until SetSelectItem meets a skill with no next level.
            NGUITools.SetActive(labTopTip, false);
            labNeedGold = FindInChild<UILabel>("right/needgold/value");
            labHaveGold = FindInChild<UILabel>("right/havegold/value");
            labNeedContri = FindInChild<UILabel>("right/needcontri/value");
            labHaveContri = FindInChild<UILabel>("right/havecontri/value");

            FindInChild<UISprite>("right/needcontri/icon").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/needcontri/icon").spriteName = 900013.ToString();
            FindInChild<UISprite>("right/havecontri/icon").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/havecontri/icon").spriteName = 900013.ToString();

            btnLearn = FindInChild<Button>("right/btn_learn");
            btnLearn.onClick = LearnOnClick;
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;

            skillObjs = new List<GameObject>();
            // The prefab must contain exactly these six slot children; their order sets the index
            // used against the skill arrays.
            for (int i = 0; i < 6; i++)
            {
                GameObject obj = FindChild("left/item" + i);
                skillObjs.Add(obj);
            }
        }
        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }
        /// <summary>
        /// Gold is checked first and a shortfall returns with no feedback here; contribution is
        /// checked only after gold passes.
        /// </summary>
        private void LearnOnClick(GameObject go)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);
            if (skillVo == null)
            {
                return;
            }
            if (!GoodsConst.isGoldEnough((ulong)skillVo.beiley))
            {
                return;
            }
            // With too little contribution, for example Devotion 80 against need_value 100, this
            // view closes and GuildQifuView opens instead of sending a request.
            if ((long)GuildMode.Instance.Devotion < skillVo.need_value)
            {
                CloseView();
                GuildQifuView.Instance.OpenView();
            }
            else
            {
                GuildMode.Instance.LearnSkill(selectSkillId);
                // The result comes back as UPDATE_GUILD_SKILL_LEARN through UpdateSkillInfoHander.
                WaitingView.Instance.DelayOpenView(btnLearn);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same method group.
            GuildMode.Instance.dataUpdated += UpdateSkillInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            GuildMode.Instance.dataUpdated -= UpdateSkillInfoHander;
        }

        /// <summary>
        /// Dispatches on the update code: skill info rebuilds the list, a learn result moves the
        /// selection to GuildMode.LearnSkillId and rebuilds, and a devotion change only refreshes
        /// the detail panel, whose contribution text and colour depend on it.
        /// </summary>
        private void UpdateSkillInfoHander(object sender, int code)
        {
            if (code == GuildMode.Instance.UPDATE_GUILD_SKILL_INFO)
            {
                ShowSkillList();
            }
            else if (code == GuildMode.Instance.UPDATE_GUILD_SKILL_LEARN)
            {
                selectSkillId = GuildMode.Instance.LearnSkillId;
                ShowSkillList();
            }
            else if (code == GuildMode.Instance.UPDATE_DEVOTION)
            {
                SetSelectItem();

            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Data may not have arrived yet; ShowSkillList then returns on a null list, and the
            // later UPDATE_GUILD_SKILL_INFO rebuilds it.
            ShowSkillList();

        }

        public override void OpenView()
        {
            // A guildId of zero or less means no guild: a message is shown and the view is not
            // opened.
            if (MeVo.instance.guildId <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildSkillView_600"));
                return;
            }

            base.OpenView();
            // The request goes out after base.OpenView, so the handler is expected to be
            // registered by the time the reply arrives.
            GuildMode.Instance.RequestSkillInfo();
        }
        private void ShowSkillList()
        {
            // With four learned skills, slots 0 to 3 show them and slots 4 and 5 show placeholders
            // from initGuildSkills[4] and [5].
            List<uint> skills = GuildMode.Instance.GuildSkills;
            if (skills == null)
                return;
            uint[] initSkills = GuildMode.Instance.initGuildSkills;
            for (int i = 0; i < skillObjs.Count; i++)
            {
                GameObject obj = skillObjs[i];
                UISprite spr = NGUITools.FindInChild<UISprite>(obj, "item/pzk");
                // Every highlight is cleared here; SetSelectItem turns the selected one back on.
                NGUITools.FindChild(obj, "item/hightlight").SetActive(false);
                if (i < skills.Count)
                {

                    SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skills[i]);
                    // For learned skills the "lock" child is shown and "unlock" hidden;
                    // placeholders do the reverse.
                    NGUITools.FindChild(obj, "lock").SetActive(true);
                    NGUITools.FindChild(obj, "unlock").SetActive(false);
                    NGUITools.SetActive(spr, true);
                    NGUITools.FindInChild<UILabel>(obj, "lock/name").text = string.Format("{0} Lv.{1}", vo.name, vo.skill_lvl);
                    spr.atlas = AtlasManager.Instance.GetAtlas("SkillIcon");
                    spr.spriteName = vo.icon.ToString();
                    // The skill id becomes the object's name so SkillOnClick can parse it back.
                    obj.name = skills[i].ToString();
                }
                else//还剩没解除的技能
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(initSkills[i]);
                    NGUITools.FindChild(obj, "lock").SetActive(false);
                    NGUITools.FindChild(obj, "unlock").SetActive(true);
                    NGUITools.SetActive(spr, false);
                    NGUITools.FindInChild<UILabel>(obj, "unlock/name").text = LanguageManager.GetWord("GuildSkillView_200") + vo.lvl + LanguageManager.GetWord("GuildSkillView_300"); ;
                    // "none" fails uint.TryParse, so clicking a placeholder changes nothing.
                    obj.name = "none";

                }
                Button btn = obj.GetComponent<Button>();
                // Each rebuild reassigns the same handler to every slot, placeholders included.
                btn.onClick = SkillOnClick;
            }
            // A default of the first learned skill is chosen only when nothing is selected yet.
            if (selectSkillId == 0 && skills.Count > 0)
            {
                selectSkillId = skills[0];
                selectSkillObj = skillObjs[0];
            }
            SetSelectItem();
        }
        private void SkillOnClick(GameObject go)
        {
            uint skillId = 0;

            if (!uint.TryParse(go.name, out skillId))
            {
                return;
            }
            selectSkillId = skillId;
            selectSkillObj = go;
            SetSelectItem();

        }
        /// <summary>
        /// Fills the right panel from the record for selectSkillId and sets each slot's highlight
        /// by reference to selectSkillObj.
        /// </summary>
        private void SetSelectItem()
        {
            if (selectSkillId == 0)
            {
                return;
            }
            for (int i = 0; i < skillObjs.Count; i++)
            {
                NGUITools.FindChild(skillObjs[i], "item/hightlight").SetActive(skillObjs[i] == selectSkillObj);
            }
            SysSkillBaseVo selectSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);

            labSkillName.text = selectSkill.name + "  Lv." + selectSkill.skill_lvl;
            labSkillDesc.text = selectSkill.desc;
            labCurAttrName.text = VoUtils.GetRoleAttr(selectSkill.key) + ":";
            labCurAttrVal.text = "+" + selectSkill.data_fixed;

            labNeedContri.text = selectSkill.need_value.ToString();
            labHaveContri.text = GuildMode.Instance.Devotion.ToString();
            // White when Devotion meets need_value, red when short; for example Devotion 50
            // against 60 turns it red.
            labNeedContri.color = GuildMode.Instance.Devotion >= selectSkill.need_value ? Color.white : Color.red;

            labNeedGold.text = selectSkill.beiley.ToString();
            labHaveGold.text = MeVo.instance.gold.ToString();
            // Gold is compared as ulong after casting beiley.
            labNeedGold.color = MeVo.instance.gold >= (ulong)selectSkill.beiley ? Color.white : Color.red;
            // A positive next is the id of the next-level record, whose key and data_fixed show
            // the bonus after learning; otherwise the top tip replaces the next-level labels.
            if (selectSkill.next > 0)
            {
                NGUITools.SetActive(labTopTip, false);
                NGUITools.SetActive(labNextAttrName, true);
                NGUITools.SetActive(labNextAttrVal, true);
                SysSkillBaseVo nextSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)selectSkill.next);
                labNextAttrName.text = VoUtils.GetRoleAttr(nextSkill.key) + ":";
                labNextAttrVal.text = "+" + nextSkill.data_fixed;
            }
            else
            {
                NGUITools.SetActive(labTopTip, true);
                NGUITools.SetActive(labNextAttrName, false);
                NGUITools.SetActive(labNextAttrVal, false);
            }
        }
    }
}
