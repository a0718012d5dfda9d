/*
 * Shows the result popup after a trump is upgraded, comparing its state before and after. OpenView
 * stores the earlier TrumpVo snapshot and the upgrade type before opening the base view, so both
 * are set when HandleAfterOpenView runs. That handler plays a sound and looks up the current state
 * of the same trump by id from TrumpMode. It then fills the star-up layout or the quality-up
 * layout side by side with the snapshot. A background effect is loaded asynchronously in Init and
 * attached whenever it arrives. Closing clears TrumpMode's stored old trump, and Destroy drops the
 * local snapshot.
 */
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpEvloveUpView : BaseView<TrumpEvloveUpView>
    {
        /// <summary>
        /// Selects which layout HandleAfterOpenView builds; OpenView defaults to UpStar when no
        /// type is passed.
        /// </summary>
        public enum Type
        {
            UpStar,
            UpQuality
        }

        private UIWidgetContainer mask;

        /// <summary>
        /// Holds the trump's state before the upgrade; it is compared against the state fetched
        /// fresh by id.
        /// </summary>
        private TrumpVo trumpOldVo;
        private Type type;
        private GameObject goDesc;
        private GameObject goSkill;
        private GameObject goSkillIcon;
        private UILabel labelName1;
        private UILabel labelName2;
        private UILabel labelSkillName;
        private UILabel labelSkillDesc;
        private UISprite spTitle;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        public override void Destroy()
        {
            trumpOldVo = null;
        }

        protected override void Init()
        {
            this.mask = FindInChild<UIWidgetContainer>("mask");
            // Tapping anywhere on the mask dismisses the popup.
            mask.onClick = (go) =>
            {
                this.CloseView();
            };

            goSkill = FindChild("info/skill");
            goSkillIcon = FindChild("info/skill/icon");
            labelSkillName = FindInChild<UILabel>("info/skill/name");
            labelSkillDesc = FindInChild<UILabel>("info/skill/desc");
            goDesc = FindChild("info/desc");
            labelName1 = FindInChild<UILabel>("info/name1");
            labelName2 = FindInChild<UILabel>("info/name2");
            spTitle = FindInChild<UISprite>("info/title1");

            // The load is asynchronous, so the effect may attach after the view is already
            // showing, or not at all if the view is gone by then.
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(com.game.utils.UrlUtils.GetUIEffectUrl("30017"), this.BgEffectCreatedCallback, null, true, true, false);
        }

        protected override void HandleAfterOpenView()
        {
            com.game.sound.SoundMgr.Instance.PlayUIAudio("3017", 0, false);
            // Moves the mask onto the Viewport layer each time the view opens.
            NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));

            if (type == Type.UpStar) {
                this.showViewUpStar(trumpOldVo);
            }else{
                this.showViewUpQuality(trumpOldVo);
            }

            // Turning the root off and on again re-runs OnDisable and OnEnable on its components
            // after the content has been filled in.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Clears the shared old-trump record so a later popup cannot reuse it.
            Singleton<TrumpMode>.Instance.trumpVoOld = null;
        }

        private void BgEffectCreatedCallback(GameObject obj)
        {
            // The load callback can arrive after the view was destroyed; Unity's overloaded null
            // check catches a destroyed object here.
            if (gameObject == null)
            {
                return;
            }

            GameObject effectUI = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(effectUI, UrlUtils.GetUIEffectUrl("30017"));
            // Offsets the effect and enlarges every particle system under it, including inactive
            // ones, by 1.2 in both size and speed.
            effectUI.transform.localPosition = new Vector3(-12.5f, 130f);
            UnityEngine.ParticleSystem[] ups = effectUI.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
            foreach (UnityEngine.ParticleSystem ups2 in ups)
            {
                ups2.startSize *= 1.2f;
                ups2.startSpeed *= 1.2f;
            }
            // The effect goes onto the TopUI layer, which differs from the mask's Viewport layer.
            NGUITools.SetLayer(effectUI, LayerMask.NameToLayer("TopUI"));
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public void OpenView(TrumpVo oldVo, Type type = Type.UpStar)
        {
            this.trumpOldVo = oldVo;
            this.type = type;
            base.OpenView();
        }

        private void showViewUpStar(TrumpVo oldVo)
        {
            // The Id is cast to uint for the lookup, and the result is the trump's current
            // post-upgrade state.
            TrumpVo newVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)oldVo.Id);
            showBaseInfo(oldVo, newVo);

            goSkill.SetActive(false);
            goDesc.SetActive(true);
            // Star-up shows the description block instead of a skill, so both name labels are
            // blanked.
            labelName1.text = string.Empty;
            labelName2.text = string.Empty;
            this.spTitle.spriteName = "jinhuachenggong";
        }

        private void showViewUpQuality(TrumpVo oldVo)
        {
            TrumpVo newVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)oldVo.Id);
            showBaseInfo(oldVo, newVo);
            this.spTitle.spriteName = "pinjietisheng";

            goDesc.SetActive(false);
            // Only one unlocked skill is shown; the whole skill block hides when the quality rise
            // opened none.
            TrumpNormalSkillVo skillVo = getAddSkill(oldVo, newVo);
            if (skillVo == null)
            {
                goSkill.SetActive(false);
            }else{
                goSkill.SetActive(true);
                TrumpLogic.setSkillItem(skillVo.skillInfo, goSkillIcon, false, false);
                this.labelSkillName.text = skillVo.skillInfo.name;
                this.labelSkillDesc.text = skillVo.skillInfo.desc;
            }
        }

        /// <summary>
        /// Compares every old skill against every new one and returns the first whose id matches
        /// and which went from closed to open. For example, if skill 5 was closed before and is
        /// open now, the new entry for 5 is returned. The method returns null when nothing changed
        /// or a list is empty.
        /// </summary>
        private TrumpNormalSkillVo getAddSkill(TrumpVo oldVo, TrumpVo newVo)
        {
            foreach (TrumpNormalSkillVo old in oldVo.normalSkillList)
            {
                foreach (TrumpNormalSkillVo now in newVo.normalSkillList)
                {
                    if (old.id == now.id && !old.isOpen && now.isOpen)
                    {
                        return now;
                    }
                }
            }
            return null;
        }

        private void showBaseInfo(TrumpVo oldVo, TrumpVo newVo)
        {
            // Container "info/1" shows the old state and "info/2" the new one; AddMissingComponent
            // reuses an existing TrumpContainer when the popup is reopened.
            GameObject container1 = NGUITools.FindChild(gameObject, "info/1");
            GameObject container2 = NGUITools.FindChild(gameObject, "info/2");

            TrumpContainer trumpContainer1 = NGUITools.AddMissingComponent<TrumpContainer>(container1).initContainer(0.5f);
            TrumpContainer trumpContainer2 = NGUITools.AddMissingComponent<TrumpContainer>(container2).initContainer(0.5f);
            trumpContainer1.setTrumpVO(oldVo, false);
            trumpContainer2.setTrumpVO(newVo, false);
        }
    }
}
