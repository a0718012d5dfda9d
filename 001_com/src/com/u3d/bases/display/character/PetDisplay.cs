/*
 * Displays a pet built from a TrumpVo and tied to a master. CreatePet tags the vo as Type 403,
 * fills in its model and material asset paths and passes it to SetVo. For Type 403 vos, AddScript
 * attaches only a base controller. Other vos get a full set of skill, attack, be-attacked, move,
 * AI and talent-skill components. ClearPetTarget and ReturnToMaster reset the target fields and
 * redirect the PetAiController. HP changes reach MyDataUpdate and drive the health bar. SpeakWord
 * shows chatter on a cooldown that is shared through the TrumpMode singleton. Every member defers
 * to its XLua hotfix delegate when one is registered.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;

namespace com.u3d.bases.display.character
{
    public class PetDisplay : ActionDisplay
    {
        /// <summary>
        /// Set to true at the end of AddScript's full component branch.
        /// </summary>
        public bool isLoading;
        /// <summary>
        /// Combat target references. ClearPetTarget nulls all three, while ReturnToMaster clears
        /// only attackPetDisplay.
        /// </summary>
        public ActionDisplay attackMasterDisplay;
        public ActionDisplay attackPetDisplay;
        public ActionDisplay masterAttackDisplay;
        private float nextCitySpeakTime;
        private float lastHurtSpeakTime;
        private float lastDeadSpeakTime;
        private bool speaking;
        /// <summary>
        /// While true, each HP update schedules the health bar to hide again 2 seconds later.
        /// SetHealthNeedHide(false) turns this off and shows the bar.
        /// </summary>
        private bool needAutoHideHealth;
        private int showTime;
        /// <summary>
        /// Assigned only in AddScript's full branch, so it stays null for Type 403 vos, and
        /// talentSkillController then returns null.
        /// </summary>
        private com.u3d.bases.controller.TrumpTalentSkillController _talentSkillController;
        private System.Random rand;

        /// <summary>
        /// XLua hotfix hooks. When a field is non-null, its member calls the Lua delegate instead
        /// of running its own body.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_CreatePet;
        private static XLua.DelegateBridge __Hotfix0_ClearPetTarget;
        private static XLua.DelegateBridge __Hotfix0_ReturnToMaster;
        private static XLua.DelegateBridge __Hotfix0_get_SortingLayer;
        private static XLua.DelegateBridge __Hotfix0_get_talentSkillController;
        private static XLua.DelegateBridge __Hotfix0_AddScript;
        private static XLua.DelegateBridge __Hotfix0_InitHealthView;
        private static XLua.DelegateBridge __Hotfix0_SetHealthNeedHide;
        private static XLua.DelegateBridge __Hotfix0_MyDataUpdate;
        private static XLua.DelegateBridge __Hotfix0_SpeakCityWords;
        private static XLua.DelegateBridge __Hotfix0_SpeakWord;
        private static XLua.DelegateBridge __Hotfix0_SpeakBossAppearWords;
        private static XLua.DelegateBridge __Hotfix0_SpeakBossDeadWords;
        private static XLua.DelegateBridge __Hotfix0_SpeakDeadWords;
        private static XLua.DelegateBridge __Hotfix0_SpeakBadHurtWords;
        private static XLua.DelegateBridge __Hotfix0_RemoveWord;
        private static XLua.DelegateBridge __Hotfix0_GetVo;
        private static XLua.DelegateBridge __Hotfix0_Dispose;
        private static XLua.DelegateBridge __Hotfix0_ShowReliveEffect;
        private static XLua.DelegateBridge __Hotfix0_GetSkillSynType;

        public PetDisplay()
        {
            this.needAutoHideHealth = true;
            this.showTime = 4;
            this.rand = new System.Random();
            XLua.DelegateBridge ctorHotfix0 = PetDisplay._c__Hotfix0_ctor;
            if (ctorHotfix0 != null)
                ctorHotfix0.__Gen_Delegate_Imp16((object) this);
        }

        public static PetDisplay CreatePet(TrumpVo vo)
        {
            XLua.DelegateBridge hotfix0CreatePet = PetDisplay.__Hotfix0_CreatePet;
            if (hotfix0CreatePet != null)
                return hotfix0CreatePet.__Gen_Delegate_Imp2062((object) vo);
            // A null vo produces no display at all, and the vo is not modified.
            if (vo == null)
                return (PetDisplay) null;
            vo.Type = 403;
            PetDisplay petDisplay = new PetDisplay();
            // An advance entry takes priority over the base trump entry for both the model id and
            // the material. For example, model 12 gives the cloth path
            // "Model/Monster/12/Model/12.assetbundle".
            if (vo.SysAdvance != null)
            {
                vo.ModelID = vo.SysAdvance.trump.ToString();
                vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysAdvance.trump_res + ".assetbundle";
            }
            else
            {
                vo.ModelID = vo.SysTrump.model.ToString();
                vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
                // Without an advance, the material name is taken from trump_res at the pet's
                // grade, so the grade has to be a valid index into that array.
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysTrump.trump_res[(int) vo.pTrump.grade] + ".assetbundle";
            }

            petDisplay.SetVo((BaseRoleVo) vo, true);
            return petDisplay;
        }

        public void ClearPetTarget()
        {
            XLua.DelegateBridge hotfix0ClearPetTarget = PetDisplay.__Hotfix0_ClearPetTarget;
            if (hotfix0ClearPetTarget != null)
            {
                hotfix0ClearPetTarget.__Gen_Delegate_Imp16((object) this);
                return;
            }
            // Drops every target, including the AI controller's current target, so the pet stops
            // chasing anything.
            this.masterAttackDisplay = this.attackPetDisplay = this.attackMasterDisplay = (ActionDisplay) null;
            (this.Controller.AiController as com.u3d.bases.controller.PetAiController)._currentTarget = (ActionDisplay) null;
        }

        public void ReturnToMaster()
        {
            XLua.DelegateBridge hotfix0ReturnToMaster = PetDisplay.__Hotfix0_ReturnToMaster;
            if (hotfix0ReturnToMaster != null)
            {
                hotfix0ReturnToMaster.__Gen_Delegate_Imp16((object) this);
            }
            else
            {
                // Does nothing while the pet is dead (CurHp 0) or before a controller exists.
                if (this.GetMeVoByType<TrumpVo>().CurHp == 0UL || (UnityEngine.Object) this.Controller == (UnityEngine.Object) null)
                    return;
                // Snaps straight to the "idel" action, then asks the AI to head back to the
                // master.
                this.Controller.ACTControler.SetImmediately("idel");
                (this.Controller.AiController as com.u3d.bases.controller.PetAiController).ReturnToMaster(false, 0.0f, 0.0f);
                this.attackPetDisplay = (ActionDisplay) null;
            }
        }

        protected override string SortingLayer
        {
            get
            {
                XLua.DelegateBridge hotfix0GetSortingLayer = PetDisplay.__Hotfix0_get_SortingLayer;
                return hotfix0GetSortingLayer == null ? "Player" : hotfix0GetSortingLayer.__Gen_Delegate_Imp31((object) this);
            }
        }

        public com.u3d.bases.controller.TrumpTalentSkillController talentSkillController
        {
            get
            {
                XLua.DelegateBridge hotfix0GetTalentSkillController = PetDisplay.__Hotfix0_get_talentSkillController;
                return hotfix0GetTalentSkillController != null ? hotfix0GetTalentSkillController.__Gen_Delegate_Imp2076((object) this) : this._talentSkillController;
            }
        }

        protected override void AddScript(UnityEngine.GameObject go)
        {
            XLua.DelegateBridge hotfix0AddScript = PetDisplay.__Hotfix0_AddScript;
            if (hotfix0AddScript != null)
            {
                hotfix0AddScript.__Gen_Delegate_Imp29((object) this, (object) go);
            }
            else
            {
                // Vos built by CreatePet carry Type 403 and take this branch, which adds only a
                // base controller and disables the collider.
                if (this.Vo.Type == 403)
                {
                    // An existing controller means the setup has already run, so returning here
                    // avoids adding a second set of components.
                    if ((UnityEngine.Object) go.GetComponent<com.u3d.bases.display.controler.BaseControler>() != (UnityEngine.Object) null)
                        return;
                    this.Controller = go.AddComponent<com.u3d.bases.display.controler.BaseControler>();
                    this.Controller.Me = (ActionDisplay) this;
                    this.BoxCollider = this.GoCloth.GetComponent<UnityEngine.BoxCollider>();
                    this.BoxCollider.enabled = false;
                }
                else
                {
                    // Each branch checks for its own controller type before adding anything, so
                    // calling it again makes no change.
                    if ((UnityEngine.Object) go.GetComponent<com.u3d.bases.display.controler.ActionControler>() != (UnityEngine.Object) null)
                        return;
                    this.Controller = go.AddComponent<com.u3d.bases.display.controler.ActionControler>();
                    this.Controller.Me = (ActionDisplay) this;
                    // SkillController needs MeController set before Init, and
                    // ActionEventController later reuses this same skill controller.
                    this.Controller.SkillController = go.AddComponent<com.u3d.bases.controller.SkillController>();
                    this.Controller.SkillController.MeController = (this.Controller as com.u3d.bases.display.controler.ActionControler);
                    this.Controller.SkillController.Init();
                    com.u3d.bases.controller.PetAttackController petAttackController = go.AddComponent<com.u3d.bases.controller.PetAttackController>();
                    petAttackController.MeController = (this.Controller as com.u3d.bases.display.controler.ActionControler);
                    this.Controller.AttackController = (com.u3d.bases.controller.AttackControllerBase) petAttackController;
                    com.u3d.bases.controller.BeAttackedControllerBase attackedControllerBase = go.AddComponent<com.u3d.bases.controller.BeAttackedControllerBase>();
                    attackedControllerBase.meController = (this.Controller as com.u3d.bases.display.controler.ActionControler);
                    this.Controller.BeAttackedController = attackedControllerBase;
                    // Reuses the ActionEventController already on the cloth object if there is
                    // one, and adds one otherwise.
                    this.Controller.ActionEventController = this.GoCloth.GetComponent<ActionEventController>() ?? this.GoCloth.AddComponent<ActionEventController>();
                    this.Controller.ActionEventController.SkillController = this.Controller.SkillController;
                    com.u3d.bases.controller.MoveControllerBase moveControllerBase = go.AddComponent<com.u3d.bases.controller.MoveControllerBase>();
                    moveControllerBase.MeController = (this.Controller as com.u3d.bases.display.controler.ActionControler);
                    this.Controller.MoveController = moveControllerBase;
                    com.u3d.bases.controller.PetAiController petAiController = go.AddComponent<com.u3d.bases.controller.PetAiController>();
                    petAiController.MeController = (this.Controller as com.u3d.bases.display.controler.ActionControler);
                    this.Controller.AiController = (com.u3d.bases.controller.AiControllerBase) petAiController;
                    // AddMissingComponent returns an existing TrumpTalentSkillController when the
                    // object already has one.
                    this._talentSkillController = NGUITools.AddMissingComponent<com.u3d.bases.controller.TrumpTalentSkillController>(go);
                    this._talentSkillController.MeController = (this.Controller as com.u3d.bases.display.controler.ActionControler);
                    this.Controller.trumpSkillController = this._talentSkillController;
                    this.BoxCollider = this.GoCloth.GetComponent<UnityEngine.BoxCollider>();
                    this.BoxCollider.enabled = false;
                    this.SetStandClothGoPosition();
                    TrumpVo vo = this.Vo as TrumpVo;
                    vo.Controller = this.Controller as com.u3d.bases.display.controler.ActionControler;
                    // From here on, every change to the vo's data is sent to MyDataUpdate, which
                    // keeps the health bar up to date.
                    vo.DataUpdatedHandler += new BaseRoleVo.MeMonsterDataUpateHandler(this.MyDataUpdate);
                    this.GetMeVoByType<TrumpVo>().Controller = this.Controller as com.u3d.bases.display.controler.ActionControler;
                    this.isLoading = true;
                }
            }
        }

        public override void InitHealthView(UnityEngine.GameObject healthView)
        {
            XLua.DelegateBridge hotfix0InitHealthView = PetDisplay.__Hotfix0_InitHealthView;
            if (hotfix0InitHealthView != null)
            {
                hotfix0InitHealthView.__Gen_Delegate_Imp29((object) this, (object) healthView);
                return;
            }
            base.InitHealthView(healthView);
            // Style 0 is used when, under the current fight mode, the pet's master counts as an
            // enemy of the local player. Otherwise style 1 is used.
            if (Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, (BaseRoleVo) this.GetMeVoByType<TrumpVo>().MasterVo))
                this.SetGoHealthStyle(0);
            else
                this.SetGoHealthStyle(1);
        }

        public void SetHealthNeedHide(bool boo)
        {
            XLua.DelegateBridge hotfix0SetHealthNeedHide = PetDisplay.__Hotfix0_SetHealthNeedHide;
            if (hotfix0SetHealthNeedHide != null)
            {
                hotfix0SetHealthNeedHide.__Gen_Delegate_Imp42((object) this, (object) boo);
            }
            else
            {
                // Setting this to true only sets the flag, and the bar is hidden by the timer
                // scheduled in MyDataUpdate. Setting it to false shows the bar right away.
                this.needAutoHideHealth = boo;
                if (this.needAutoHideHealth)
                    return;
                this.Controller.GoHealth.SetActive(true);
            }
        }

        private void MyDataUpdate(int code)
        {
            XLua.DelegateBridge hotfix0MyDataUpdate = PetDisplay.__Hotfix0_MyDataUpdate;
            if (hotfix0MyDataUpdate != null)
            {
                hotfix0MyDataUpdate.__Gen_Delegate_Imp35((object) this, (object) code);
            }
            else
            {
                // Only HP updates are handled, and every other code is ignored.
                if (code != BaseRoleVo.DATA_HP_UPDATE)
                    return;
                // The bar is shown only if the role is not hidden and NoBeFind is false.
                bool show = !this.GetMeVoByType<BaseRoleVo>().isHide() && !this.NoBeFind;
                if ((UnityEngine.Object) this._healthSlider != (UnityEngine.Object) null)
                {
                    if (this.Type == 402)
                    {
                        TrumpVo vo = this.Vo as TrumpVo;
                        // The fill is current HP over max HP. For example, 250 of 1000 gives 0.25.
                        this._healthSlider.value = (float) vo.CurHp / (float) vo.Hp;
                        // At zero HP the bar's parent is hidden and the method returns before any
                        // show or auto-hide logic runs.
                        if (vo.CurHp == 0UL)
                        {
                            this._healthSlider.transform.parent.gameObject.SetActive(false);
                            return;
                        }
                    }
                    this._healthSlider.transform.parent.gameObject.SetActive(show);
                    this._healthSlider.gameObject.SetActive(show);
                    if (!this.needAutoHideHealth)
                        return;
                    // Schedules HpViewHide after 2 seconds, passing this display's handler to the
                    // timer.
                    vp_Timer.In(2f, new vp_Timer.Callback(this.HpViewHide), this.handler);
                }
            }
        }

        public void SpeakCityWords()
        {
            XLua.DelegateBridge hotfix0SpeakCityWords = PetDisplay.__Hotfix0_SpeakCityWords;
            if (hotfix0SpeakCityWords == null)
                return;
            hotfix0SpeakCityWords.__Gen_Delegate_Imp16((object) this);
        }

        public void SpeakWord()
        {
            XLua.DelegateBridge hotfix0SpeakWord = PetDisplay.__Hotfix0_SpeakWord;
            if (hotfix0SpeakWord != null)
            {
                hotfix0SpeakWord.__Gen_Delegate_Imp16((object) this);
            }
            else
            {
                // No chatter is shown without a speech bubble object, during a story, or on the
                // first guide map.
                if ((UnityEngine.Object) this._speakGameObject == (UnityEngine.Object) null || com.game.module.map.MapMode.InStory || Singleton<com.game.module.Guide.GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                    return;
                // The first call only starts the shared cooldown and shows nothing. For example,
                // at time 10 with an interval of 30, nextSpeak becomes 40.
                if ((double) Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.nextSpeak == 0.0)
                {
                    Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.nextSpeak = UnityEngine.Time.time + Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetPetSayInternal();
                }
                else
                {
                    // Before the cooldown ends the call does nothing. Once it ends, the next time
                    // is set before a line is picked, so the cooldown restarts even when no line
                    // is returned.
                    if ((double) Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.nextSpeak > (double) UnityEngine.Time.time)
                        return;
                    Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.nextSpeak = UnityEngine.Time.time + Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetPetSayInternal();
                    string petSay = Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetPetSay();
                    // An empty or null line leaves the bubble hidden.
                    if (petSay == null || petSay.Length <= 0)
                        return;
                    this._speakGameObject.SetActive(true);
                    // Calling LateUpdate on the follow script positions the bubble over the pet
                    // before the text appears, instead of waiting for the next frame.
                    this._speakGameObject.GetComponent<UIFollowTarget>().LateUpdate();
                    this.SpeakLabel.text = petSay;
                    // RemoveWord hides the bubble again 4 seconds later, and no timer handle is
                    // passed for this call.
                    vp_Timer.In(4f, new vp_Timer.Callback(this.RemoveWord), (vp_Timer.Handle) null);
                }
            }
        }

        public void SpeakBossAppearWords()
        {
            XLua.DelegateBridge hotfix0SpeakBossAppearWords = PetDisplay.__Hotfix0_SpeakBossAppearWords;
            if (hotfix0SpeakBossAppearWords == null)
                return;
            hotfix0SpeakBossAppearWords.__Gen_Delegate_Imp16((object) this);
        }

        public void SpeakBossDeadWords()
        {
            XLua.DelegateBridge hotfix0SpeakBossDeadWords = PetDisplay.__Hotfix0_SpeakBossDeadWords;
            if (hotfix0SpeakBossDeadWords == null)
                return;
            hotfix0SpeakBossDeadWords.__Gen_Delegate_Imp16((object) this);
        }

        public void SpeakDeadWords()
        {
            XLua.DelegateBridge hotfix0SpeakDeadWords = PetDisplay.__Hotfix0_SpeakDeadWords;
            if (hotfix0SpeakDeadWords == null)
                return;
            hotfix0SpeakDeadWords.__Gen_Delegate_Imp16((object) this);
        }

        public void SpeakBadHurtWords()
        {
            XLua.DelegateBridge hotfix0SpeakBadHurtWords = PetDisplay.__Hotfix0_SpeakBadHurtWords;
            if (hotfix0SpeakBadHurtWords == null)
                return;
            hotfix0SpeakBadHurtWords.__Gen_Delegate_Imp16((object) this);
        }

        private void RemoveWord()
        {
            XLua.DelegateBridge hotfix0RemoveWord = PetDisplay.__Hotfix0_RemoveWord;
            if (hotfix0RemoveWord != null)
            {
                hotfix0RemoveWord.__Gen_Delegate_Imp16((object) this);
            }
            else
            {
                this.speaking = false;
                // The bubble may already be gone by the time this delayed call runs, so it is
                // checked for null before being hidden.
                if (!((UnityEngine.Object) this._speakGameObject != (UnityEngine.Object) null))
                    return;
                this._speakGameObject.SetActive(false);
            }
        }

        public BaseRoleVo GetVo()
        {
            XLua.DelegateBridge hotfix0GetVo = PetDisplay.__Hotfix0_GetVo;
            return hotfix0GetVo != null ? hotfix0GetVo.__Gen_Delegate_Imp2072((object) this) : this.Vo as BaseRoleVo;
        }

        public override void Dispose()
        {
            XLua.DelegateBridge hotfix0Dispose = PetDisplay.__Hotfix0_Dispose;
            if (hotfix0Dispose != null)
            {
                hotfix0Dispose.__Gen_Delegate_Imp16((object) this);
            }
            else
            {
                // Effects tied to this pet's skill controller are cleared before the base
                // disposal. This step is skipped when no controller was ever added.
                if ((UnityEngine.Object) this.Controller != (UnityEngine.Object) null)
                    com.game.module.effect.EffectMgr.Instance.Clear(this.Controller.SkillController);
                base.Dispose();
            }
        }

        public void ShowReliveEffect()
        {
            XLua.DelegateBridge hotfix0ShowReliveEffect = PetDisplay.__Hotfix0_ShowReliveEffect;
            if (hotfix0ShowReliveEffect != null)
            {
                hotfix0ShowReliveEffect.__Gen_Delegate_Imp16((object) this);
            }
            else
            {
                // Needs the base game object to attach the effect to, so it returns when that
                // object is missing.
                if (this.GoBase == (UnityEngine.GameObject) null)
                    return;
                // Creates effect "999" following the base object at zero offset.
                com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect("999", this.GoBase, UnityEngine.Vector3.zero, true, (System.Action<UnityEngine.GameObject>) null, (System.Action<UnityEngine.GameObject>) null, true, false, false);
            }
        }

        public override SkillSynType GetSkillSynType()
        {
            XLua.DelegateBridge hotfix0GetSkillSynType = PetDisplay.__Hotfix0_GetSkillSynType;
            // Tells the skill system to treat this display as a pet.
            return hotfix0GetSkillSynType != null ? hotfix0GetSkillSynType.__Gen_Delegate_Imp2044((object) this) : SkillSynType.Pet;
        }
    }
}
