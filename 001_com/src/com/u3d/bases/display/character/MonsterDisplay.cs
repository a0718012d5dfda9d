/*
 * Builds and runs the scene object for a monster, or for an NPC shown as a monster, on top of
 * ActionDisplay. CreateMonster either reuses a display cached by MonsterMgr and resets its
 * controllers, or fills model and texture URLs from the static monster record and calls SetVo. The
 * YieldAddScript coroutine then attaches the controller components one per frame and finally
 * subscribes MyDataUpdate to the vo's data updates. That handler, with InitHealthView,
 * ShowNickName and HpUpdateHandler, keeps the overhead health bar, name label and head panel in
 * step with HP. SpeakWord accumulates Time.deltaTime, so it expects a per-frame call, and picks
 * idle, fight or death speech from '|'-separated strings in the monster record.
 */
namespace com.u3d.bases.display.character
{
    using Com.Game.Module.Role;
    using com.game.data;
    using com.game.manager;
    using com.game.module.fight.arpg;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.controller;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using System;
    using System.Collections;
    using UnityEngine;

    public class MonsterDisplay : ActionDisplay
    {
        private bool _hasSpeakIdleWord;
        private bool _hasSpeakAttackWord;
        /// <summary>
        /// Set once a fight or death line has been tried; this class never clears them, so each of
        /// those lines is spoken at most once per MonsterDisplay instance.
        /// </summary>
        private bool _hasSpeakDeathWord;
        private bool _isTransparent;
        /// <summary>
        /// Extra effect object owned by this display; HpViewDispose and HideMonsterNickName destroy
        /// it and null the reference.
        /// </summary>
        public UnityEngine.GameObject effect;
        /// <summary>
        /// Set true by InitHealthView and false by HideMonsterNickName.
        /// </summary>
        public bool havInfo;
        /// <summary>
        /// Time.time after which the next idle line may be spoken; 0 means no idle line has been
        /// scheduled yet.
        /// </summary>
        private float speakIdleTime;
        /// <summary>
        /// Separator for the idle and fight speech lists in the monster record.
        /// </summary>
        private char[] spl = new char[] { '|' };

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        /// <summary>
        /// Returns the same object as base.Vo with no cast.
        /// </summary>
        public DisplayVo _displayVo
        {
            get
            {
                return base.Vo;
            }
        }

        /// <summary>
        /// Uses an 'as' cast and then dereferences it, so reading this when Vo is not a MonsterVo
        /// throws a NullReferenceException.
        /// </summary>
        public SysMonsterVo MonsterVo
        {
            get
            {
                return (base.Vo as com.game.vo.MonsterVo).MonsterVO;
            }
        }

        public MonsterVo Monster
        {
            get
            {
                return (base.Vo as MonsterVo);
            }
        }

        /// <summary>
        /// The setter acts only on a real change: it mirrors the value into NoBeFind and moves
        /// GoBase and its children to layer 0 or to the "Transparent" layer. Before GoBase exists
        /// only the flags change.
        /// </summary>
        public bool isTransparent
        {
            get
            {
                return this._isTransparent;
            }
            set
            {
                if (this._isTransparent != value)
                {
                    this._isTransparent = value;
                    this.NoBeFind = value;
                    if (base.GoBase != null)
                    {
                        NGUITools.SetLayer(base.GoBase, !this._isTransparent ? 0 : LayerMask.NameToLayer("Transparent"));
                    }
                }
            }
        }

        /// <summary>
        /// A transparent monster is hidden without consulting the base visibility rules; otherwise
        /// the base check decides.
        /// </summary>
        public override void CheckHide()
        {
            if (this.isTransparent)
            {
                base.setVisible(false, true);
            }
            else
            {
                base.CheckHide();
            }
        }

        /// <summary>
        /// model_radio is a percentage, so 150 gives a uniform scale of 1.5. The vo must be a
        /// MonsterVo with a MonsterVO record, or the cast fails.
        /// </summary>
        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            base.SetVo(vo, reset);
            SysMonsterVo monsterVO = (vo as MonsterVo).MonsterVO;
            float num = ((float) monsterVO.model_radio) * 0.01f;
            base.GoBase.transform.localScale = new Vector3(num, num, num);
        }

        /// <summary>
        /// Returns a ready display for the vo, preferring a cached one. A new display has its URLs
        /// set and goes through a full SetVo; a cached one is reset in place and gets the vo's
        /// ModelLoadCallBack invoked at once, which this method does not do for a new display.
        /// </summary>
        public static MonsterDisplay CreateMonster(MonsterVo vo)
        {
            MonsterDisplay display = Singleton<MonsterMgr>.Instance.TryGetMonCache(vo.MonsterVO);
            if (display == null)
            {
                display = new MonsterDisplay();
                // Robot vos keep whatever ModelID, ClothUrl and Mapping they already carry.
                if (!vo.isRobot)
                {
                    vo.ModelID = vo.MonsterVO.res.ToString();
                    vo.ClothUrl = UrlUtils.monsterModeUrl(vo.ModelID, vo.MonsterVO.model_url);
                    vo.Mapping = UrlUtils.monsterMappingUrl(vo.ModelID, vo.MonsterVO.print, vo.MonsterVO.model_url);
                    // A weapon of 0 leaves vo.WeaponId as it was.
                    if (vo.MonsterVO.weapon != 0)
                    {
                        vo.WeaponId = (uint) vo.MonsterVO.weapon;
                    }
                }
                display.SetVo(vo, true);
            }
            else
            {
                // The cached object stays inactive while its vo and controllers are reset, and is
                // activated again once the handler is carried over.
                display.GoBase.SetActive(false);
                // Read before SetVo so that it refers to the previous vo, whose DataUpdatedHandler
                // still holds the MyDataUpdate subscription made by YieldAddScript.
                BaseRoleVo meVoByType = display.GetMeVoByType<BaseRoleVo>();
                // reset is false here, so the already built model is kept.
                display.SetVo(vo, false);
                display.IsUsing = true;
                // Existing controllers are reused: the new vo points at the same ActionControler,
                // walking stops, the "idel" action is applied immediately, and AI and movement
                // state are reset.
                if (display.Controller != null)
                {
                    vo.Controller = (ActionControler) display.Controller;
                    if (display.Controller.ACTControler != null)
                    {
                        (display.Controller as ActionControler).StopWalk(true);
                        display.Controller.ACTControler.SetImmediately("idel");
                    }
                    if (display.Controller.AiController != null)
                    {
                        display.Controller.AiController.Reset();
                    }
                    if (display.Controller.MoveController != null)
                    {
                        display.Controller.MoveController.Reset();
                    }
                }
                // Moves the old handler list onto the new vo, so HP updates on the new vo still
                // reach MyDataUpdate without subscribing again.
                vo.DataUpdatedHandler = meVoByType.DataUpdatedHandler;
                display.GoBase.SetActive(true);
                if (vo.ModelLoadCallBack != null)
                {
                    vo.ModelLoadCallBack(display);
                }
            }
            return display;
        }

        /// <summary>
        /// Always makes a new display, without the monster cache, and reads the NPC record using
        /// vo.monsterId as the NPC id.
        /// </summary>
        public static MonsterDisplay CreateNpcToMonster(MonsterVo vo)
        {
            MonsterDisplay display = new MonsterDisplay();
            SysNpcVo npcVoById = BaseDataMgr.instance.GetNpcVoById(vo.monsterId);
            vo.ModelID = npcVoById.model.ToString();
            // For job NPCs the change array holds fashion, wing, weapon, mount id and mount grade
            // in that order. Positive fashion and wing ids are offset by the player's job minus
            // one; for example change[0] = 1000 with job 3 gives fashion 1002. Other NPCs get
            // cloth and mapping URLs instead.
            if (npcVoById.is_job)
            {
                vo.fashionId = (uint) ((npcVoById.change[0] <= 0) ? npcVoById.change[0] : (npcVoById.change[0] + (MeVo.instance.job - 1)));
                vo.WingId = (uint) ((npcVoById.change[1] <= 0) ? npcVoById.change[1] : (npcVoById.change[1] + (MeVo.instance.job - 1)));
                vo.WeaponId = (uint) ((npcVoById.change[2] <= 0) ? npcVoById.change[2] : npcVoById.change[2]);
                vo.MountId = (uint) npcVoById.change[3];
                vo.MountGrade = (byte) npcVoById.change[4];
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npcVoById.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcVoById.print, npcVoById.model_url);
            }
            // This calls the SetVo override above, which scales by MonsterVO.model_radio; the next
            // lines replace that scale with the NPC's model_ratio percentage.
            display.SetVo(vo, true);
            float num = ((float) npcVoById.model_ratio) * 0.01f;
            display.GoBase.transform.localScale = new Vector3(num, num, num);
            return display;
        }

        /// <summary>
        /// Coroutine that attaches one component per frame. After every yield it checks GoBase and
        /// stops if it has gone, so a display disposed mid-way gets no further components.
        /// ActionControler comes first because each later component takes it as MeController.
        /// </summary>
        public IEnumerator YieldAddScript(GameObject go)
        {
            if (go != null)
            {
                base.Controller = go.GetComponent<ActionControler>();
                // An existing ActionControler is reused; Me is set only on a newly added one.
                if (base.Controller == null)
                {
                    base.Controller = go.AddComponent<ActionControler>();
                    base.Controller.Me = this;
                }
                yield return null;
                if (base.GoBase != null)
                {
                    // speed[0] is the move speed. When speed[1] is positive, the avatar animation
                    // speed is their ratio; for example 300 and 200 give 1.5.
                    int[] speed = (base.GetVo() as MonsterVo).MonsterVO.speed;
                    (base.Controller as ActionControler).ChangeSpeed(speed[0]);
                    if (speed[1] > 0)
                    {
                        (base.Controller as ActionControler).SetMoveAvartarSpeed(((float) speed[0]) / ((float) speed[1]));
                    }
                    yield return null;
                    if (base.GoBase != null)
                    {
                        // The skill controller has to exist before the ActionEventController below
                        // receives its reference.
                        SkillController skillController = base.Controller.SkillController = go.AddComponent<SkillController>();
                        skillController.MeController = base.Controller as ActionControler;
                        skillController.Init();
                        yield return null;
                        if (base.GoBase != null)
                        {
                            // ActionEventController sits on the cloth model rather than on go, and
                            // is skipped when there is no cloth yet.
                            if (base.GoCloth != null)
                            {
                                base.Controller.ActionEventController = base.GoCloth.GetComponent<ActionEventController>();
                                if (base.Controller.ActionEventController == null)
                                {
                                    base.Controller.ActionEventController = base.GoCloth.AddComponent<ActionEventController>();
                                }
                                base.Controller.ActionEventController.SkillController = base.Controller.SkillController;
                            }
                            yield return null;
                            if (base.GoBase != null)
                            {
                                MoveControllerBase moveControllerBase = go.AddComponent<MoveControllerBase>();
                                moveControllerBase.MeController = base.Controller as ActionControler;
                                base.Controller.MoveController = moveControllerBase;
                                yield return null;
                                if (base.GoBase != null)
                                {
                                    MonsterAttackController attackController = go.AddComponent<MonsterAttackController>();
                                    attackController.MeController = base.Controller as ActionControler;
                                    base.Controller.AttackController = attackController;
                                    yield return null;
                                    if (base.GoBase != null)
                                    {
                                        MonsterBeAttackedController beAttackController = go.AddComponent<MonsterBeAttackedController>();
                                        beAttackController.meController = base.Controller as ActionControler;
                                        base.Controller.BeAttackedController = beAttackController;
                                        yield return null;
                                        if (base.GoBase != null)
                                        {
                                            // Only MeController is set; the death controller is
                                            // not stored on Controller.
                                            MonsterDeathController deathControler = go.AddComponent<MonsterDeathController>();
                                            deathControler.MeController = base.Controller as ActionControler;
                                            yield return null;
                                            if (base.GoBase != null)
                                            {
                                                MonsterAiController aiController = go.AddComponent<MonsterAiController>();
                                                aiController.MeController = base.Controller as ActionControler;
                                                base.Controller.AiController = aiController;
                                                yield return null;
                                                if (base.GoBase != null)
                                                {
                                                    // Without GoCloth the coroutine ends here, so the
                                                    // collider, the vo's Controller and the MyDataUpdate
                                                    // subscription are not set up.
                                                    if (base.GoCloth != null)
                                                    {
                                                        // HpUpdateHandler later reads this collider to place
                                                        // the health bar above the model.
                                                        base.BoxCollider = base.GoCloth.GetComponent<BoxCollider>();
                                                        base.BoxCollider.enabled = true;
                                                        base.SetStandClothGoPosition();
                                                        yield return null;
                                                        if (base.GoBase != null)
                                                        {
                                                            MonsterVo monsterVo = base.Vo as MonsterVo;
                                                            monsterVo.Controller = base.Controller as ActionControler;
                                                            // Last step: from here on, HP changes on the vo
                                                            // reach MyDataUpdate.
                                                            monsterVo.DataUpdatedHandler += new BaseRoleVo.MeMonsterDataUpateHandler(this.MyDataUpdate);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            else
                            {
                                yield break;
                            }
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                }
                else
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// Adds nothing; the components come from YieldAddScript instead.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
        }

        /// <summary>
        /// Reacts only to HP updates. It refreshes the health bar from CurHp/Hp (250 of 1000 gives
        /// 0.25), may push the monster into the top-left head panel, and on 0 HP hides the bar and
        /// head button and clears DamageCheck.ShowOtherHead.
        /// </summary>
        private void MyDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                // The bar may show only when the vo is not hidden and the monster is not NoBeFind,
                // which isTransparent sets.
                bool flag = !(base.GetMeVoByType<BaseRoleVo>().isHide() || this.NoBeFind);
                if (this._healthSlider != null)
                {
                    MonsterVo vo = base.Vo as MonsterVo;
                    this._healthSlider.value = (float) vo.CurHp / (float) vo.Hp;
                    // The head panel updates when the map id is not 40001 and the map allows
                    // heads, or when the head button is already showing; it also needs
                    // ShowOtherHead set and a quality other than 1 or 2.
                    if (((MeVo.instance.mapId != 40001u) && (Singleton<MapMode>.Instance.isShowHead != 0u)) || (Singleton<MainTopLeftView>.Instance.btn_othershead.gameObject.activeSelf))
                    {
                        if ((DamageCheck.Instance.ShowOtherHead && (vo.MonsterVO.quality != 1)) && (vo.MonsterVO.quality != 2))
                        {
                            Singleton<MainTopLeftView>.Instance.GetMonsterInfo(vo);
                            Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(true);
                        }
                    }
                    if (vo.CurHp == 0L)
                    {
                        Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(false);
                        this._healthSlider.transform.parent.gameObject.SetActive(false);
                        DamageCheck.Instance.ShowOtherHead = false;
                    }
                    else
                    {
                        this._healthSlider.transform.parent.gameObject.SetActive(flag);
                        this._healthSlider.gameObject.SetActive(flag);
                        // Forces one placement update at once; this needs a game camera on the
                        // follow target.
                        if ((this._healthFollowTarget != null) && (this._healthFollowTarget.gameCamera != null))
                        {
                            this._healthFollowTarget.LateUpdate();
                        }
                        if (((base.Controller != null) && (base.Controller.GoGTH != null)) && base.Controller.GoGTH.activeSelf)
                        {
                            base.Controller.GoGTH.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Without a health bar only the head panel and the ShowOtherHead flag are
                    // updated.
                    MonsterVo vo2 = base.Vo as MonsterVo;
                    if (((MeVo.instance.mapId != 40001u) && (Singleton<MapMode>.Instance.isShowHead != 0u)) || (Singleton<MainTopLeftView>.Instance.btn_othershead.gameObject.activeSelf))
                    {
                        if ((DamageCheck.Instance.ShowOtherHead && (vo2.MonsterVO.quality != 1)) && (vo2.MonsterVO.quality != 2))
                        {
                            Singleton<MainTopLeftView>.Instance.GetMonsterInfo(vo2);
                            Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(true);
                        }
                    }
                    if (vo2.CurHp == 0L)
                    {
                        DamageCheck.Instance.ShowOtherHead = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each reference is nulled after Destroy, so a second call does nothing.
        /// </summary>
        public void HpViewDispose()
        {
            if (this._healthFollowTarget != null)
            {
                UnityEngine.Object.Destroy(this._healthFollowTarget.gameObject);
                this._healthFollowTarget = null;
            }
            if (this._healthSlider != null)
            {
                UnityEngine.Object.Destroy(this._healthSlider.gameObject);
                this._healthSlider = null;
            }
            if (this._nickName != null)
            {
                UnityEngine.Object.Destroy(this._nickName.gameObject);
                this._nickName = null;
            }
            if (this.effect != null)
            {
                UnityEngine.Object.Destroy(this.effect);
                this.effect = null;
            }
        }

        /// <summary>
        /// Finds the "health" slider under the view, sets its starting fraction, and hooks
        /// HpUpdateHandler into the view's UIFollowTarget for placement. The view starts inactive;
        /// MyDataUpdate or ShowNickName shows it later.
        /// </summary>
        public override void InitHealthView(GameObject healthView)
        {
            this.havInfo = true;
            this._healthSlider = NGUITools.FindInChild<UISlider>(healthView, "health");
            MonsterVo vo = base.Vo as MonsterVo;
            if (vo != null)
            {
                this._healthSlider.value = (float) vo.CurHp / (float) vo.Hp;
            }
            UIFollowTarget component = healthView.GetComponent<UIFollowTarget>();
            this._healthFollowTarget = component;
            if (component != null)
            {
                component.handler = new UIFollowTarget.UpdateHandler(this.HpUpdateHandler);
            }
            healthView.SetActive(false);
        }

        public void InitMonsterName(GameObject healthView)
        {
            UILabel label = NGUITools.FindInChild<UILabel>(healthView, "label");
            if (label != null)
            {
                MonsterVo vo = base.Vo as MonsterVo;
                label.text = vo.Name;
            }
        }

        /// <summary>
        /// Unlike HpViewDispose, this destroys the controller's whole GoHealth object rather than
        /// only the slider, and clears havInfo.
        /// </summary>
        public void HideMonsterNickName()
        {
            this.havInfo = false;
            if (this._nickName != null)
            {
                UnityEngine.Object.Destroy(this._nickName.gameObject);
                this._nickName = null;
            }
            if (this._healthSlider != null)
            {
                UnityEngine.Object.Destroy(base.Controller.GoHealth);
                this._healthSlider = null;
                base.Controller.GoHealth = null;
            }
            if (this.effect != null)
            {
                UnityEngine.Object.Destroy(this.effect);
                this.effect = null;
            }
        }

        /// <summary>
        /// With null it keeps any earlier name object and runs ShowNickName now and again after 1
        /// second; with a new object it stores it and runs ShowNickName after 0.2 seconds.
        /// ShowNickName does nothing while no name object is stored.
        /// </summary>
        public void InitMonsterNickName(GameObject go)
        {
            if (go == null)
            {
                this.ShowNickName();
                vp_Timer.In(1f, new vp_Timer.Callback(this.ShowNickName), null);
            }
            else
            {
                this._nickName = go;
                vp_Timer.In(0.2f, new vp_Timer.Callback(this.ShowNickName), null);
            }
        }

        /// <summary>
        /// Only monster types 1 and 2 get a label and a visible health bar, which is reset to full.
        /// Level falls back to lvl when 0; for example Level 0, lvl 12 and name X give "LV.12 X".
        /// </summary>
        private void ShowNickName()
        {
            if (!(this._nickName == null))
            {
                MonsterVo vo = base.Vo as MonsterVo;
                if ((vo.MonsterVO.type == 1) || (vo.MonsterVO.type == 2))
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(this._nickName, "label");
                    if (vo.Level == 0)
                    {
                        label.text = string.Concat(new object[] { "LV.", vo.lvl, " ", vo.Name });
                    }
                    else
                    {
                        label.text = string.Concat(new object[] { "LV.", vo.Level, " ", vo.Name });
                    }
                    ActionControler controler = base.Controller as ActionControler;
                    controler.GoHealth.SetActive(true);
                    this._healthSlider.SetActive(true);
                    this._healthSlider.value = 1f;
                }
            }
        }

        /// <summary>
        /// Places the health view above the top of the model's box collider and does nothing while
        /// the cloth's local y is exactly 0. The top is center.y + size.y / 2 scaled by the cloth's
        /// local y scale; center.y 1, size.y 2 and scale 1.5 give 3 units above the cloth. The
        /// point is mapped through the game camera to viewport space, then through the UI camera
        /// back to world space, and local z is finally set equal to local y.
        /// </summary>
        private void HpUpdateHandler(UIFollowTarget target)
        {
            if (base.GoCloth != null)
            {
                Vector3 localPosition = base.GoCloth.transform.localPosition;
                if (localPosition.y != 0f)
                {
                    float a = base.BoxCollider.center.y + (base.BoxCollider.size.y / 2f);
                    float num2 = a * base.GoCloth.transform.localScale.y;
                    Vector3 position = base.GoCloth.gameObject.transform.position;
                    position.y += num2;
                    position = target.gameCamera.WorldToViewportPoint(position);
                    target.transform.position = target.uiCamera.ViewportToWorldPoint(position);
                    position = target.transform.localPosition;
                    position.z = position.y;
                    target.transform.localPosition = position;
                }
            }
        }

        /// <summary>
        /// Needs a speech object and no running story. States 0 and 1 try an idle line; any other
        /// state adds the frame time to speakIdleTime, which pushes the next idle line back by the
        /// time spent there. State 11 triggers the death line.
        /// </summary>
        public void SpeakWord()
        {
            if (!((this._speakGameObject == null) || MapMode.InStory))
            {
                int state = this.Controller.ACTControler.State;
                if ((state == 0) || (state == 1))
                {
                    this.SpeakIdleWords();
                }
                else
                {
                    this.speakIdleTime += Time.deltaTime;
                }
                if (state == 11)
                {
                    this.SpeakDeathWords();
                }
            }
        }

        private void SpeakIdleWords()
        {
            if (this.MonsterVo.idle_speak != "0")
            {
                if (Time.time > this.speakIdleTime)
                {
                    bool flag = this.speakIdleTime == 0f;
                    this.speakIdleTime = Time.time + UnityEngine.Random.Range(5f, 30f);
                    if (!flag && !base.IsBorning)
                    {
                        string[] strArray = this.MonsterVo.idle_speak.Split(this.spl, StringSplitOptions.RemoveEmptyEntries);
                        string str = strArray[0];
                        if (strArray.Length > 1)
                        {
                            str = strArray[UnityEngine.Random.Range(0, strArray.Length)];
                        }
                        if (str != "0")
                        {
                            this._speakGameObject.SetActive(true);
                            this.SpeakLabel.text = str;
                            vp_Timer.In(2f, new vp_Timer.Callback(this.RemoveWord), null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback that hides the speech object two seconds after a line appears.
        /// </summary>
        private void RemoveWord()
        {
            if (this._speakGameObject != null)
            {
                this._speakGameObject.SetActive(false);
            }
            this._hasSpeakIdleWord = false;
        }

        /// <summary>
        /// Picks one '|'-separated entry of fight_speak at random, as the idle speech does; an
        /// entry of "0" shows nothing.
        /// </summary>
        public void SpeakFightWords()
        {
            if (!this._hasSpeakAttackWord)
            {
                this._hasSpeakAttackWord = true;
                string[] strArray = this.MonsterVo.fight_speak.Split(this.spl, StringSplitOptions.RemoveEmptyEntries);
                string str = strArray[0];
                if (strArray.Length > 1)
                {
                    str = strArray[UnityEngine.Random.Range(0, strArray.Length)];
                }
                if (str != "0")
                {
                    this._speakGameObject.SetActive(true);
                    this.SpeakLabel.text = str;
                    vp_Timer.In(2f, new vp_Timer.Callback(this.RemoveWord), null);
                }
            }
        }

        private void SpeakDeathWords()
        {
            if (!this._hasSpeakDeathWord)
            {
                this._hasSpeakDeathWord = true;
                // The death line is used whole, without splitting on the separator.
                string death_speak = this.MonsterVo.death_speak;
                if (death_speak != "0")
                {
                    this._speakGameObject.SetActive(true);
                    this.SpeakLabel.text = death_speak;
                    vp_Timer.In(2f, new vp_Timer.Callback(this.RemoveWord), null);
                }
            }
        }

        /// <summary>
        /// Turns the AI on after delayTime seconds through vp_Timer. UseAi checks that Controller
        /// exists and then calls its AiController.
        /// </summary>
        public void ReadyToUseAi(float delayTime)
        {
            vp_Timer.In(delayTime, new vp_Timer.Callback(this.UseAi), null);
        }

        private void UseAi()
        {
            if (base.Controller != null)
            {
                base.Controller.AiController.SetAi(true);
            }
        }

        public override SkillSynType GetSkillSynType()
        {
            return SkillSynType.Monster;
        }
    }
}
