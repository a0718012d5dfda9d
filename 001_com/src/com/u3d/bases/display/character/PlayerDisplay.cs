/*
 * Drives the on-map display of a player character in a Unity scene: it wires controller components
 * onto the model, manages the companions that follow the player (pets, guard, elf, dancer,
 * spellbook, convoy) and updates the overhead labels, title, medal, VIP and health bar. Companion
 * methods share one pattern: dispose the old display, return early on excluded maps, place the new
 * companion one unit left and one unit forward of the master, and attach a model-load callback
 * that scales it and applies visibility settings. `AddScript` subscribes `MyDataUpdate` to the
 * player's data updates, which drive health bar refreshes and companion rebuilds; `Dispose`
 * unsubscribes and tears every companion down before calling the base. A fight-spirit path swaps
 * in a different model and can spawn a follower player copied from this one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Game.Module.Elf;
using Com.Game.Module.Trump;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.effect;
using com.game.module.GuardSprite;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.utils;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.Public.UICommon;
using Com.Game.Module.SystemSetting;
using com.game.module.login;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Com.Game.Module.Manager;
using com.game.Public.Hud;
using Assets.Scripts.com.game.module.Love;
using com.game.module.main;
using com.game.module.fight.arpg;
using Com.Game;
using com.game.module.FightAwake;
using Com.Game.Module.Dancer;
using com.game.module.siege;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Player-specific display built on ActionDisplay, holding companion displays and overhead UI
    /// references alongside the character model.
    /// </summary>
    public class PlayerDisplay : ActionDisplay
    {
        public PlayerDisplay()
        {
        }

        /// <summary>
        /// Returns null when Vo is not a PlayerVo, because the `as` cast fails quietly.
        /// </summary>
        public PlayerVo playerVo
        {
            #region Methods

            get { return Vo as PlayerVo; }

            #endregion
        }

        protected override string SortingLayer
        {
            get { return "Player"; }
        }

        #region 光效

        private GameObject effectRefine;
        public GameObject GoWeaponStrenEffect, GoFashionStrenEffect;
        private string effectRefineName;

        private GameObject effectMountStar;

        /// <summary>
        /// Refine and MountStar are byte-sized levels with a 0..255 range; the effect methods below
        /// turn them on at 12 and above.
        /// </summary>
        public byte Refine = 0;
        public byte MountStar = 0;

        #endregion

        #region 运送镖车

        public ConvoyDisplay m_ConvoyElf;

        #endregion

        #region 神兽

        /// <summary>
        /// 宠物列表
        /// </summary>
        public List<PetDisplay> PetList = new List<PetDisplay>();

        /// <summary>
        /// The first pet in PetList, or null when the list is empty; same result as the
        /// parameterless GetPetDisplay.
        /// </summary>
        public PetDisplay StroyPetDisplay
        {
            get
            {
                #region Methods

                if (PetList.Count > 0)
                {
                    return PetList[0];
                }
                return null;

                #endregion
            }
        }

        /// <summary>
        /// 坐骑星级
        /// </summary>
        private byte star;

        /// <summary>
        /// 是否显示坐骑飞翔光效
        /// </summary>
        private bool showEffectMountStar = true;

        /// <summary>
        ///  在加载完模型后 的其它处理
        /// </summary>
        protected override void addOthersAfterLoadModel()
        {
            #region Methods

            // Runs the base post-load work first, then sets up effects only if the Vo really is a
            // PlayerVo.
            base.addOthersAfterLoadModel();
            var playerVo = GetMeVoByType<PlayerVo>();
            if (playerVo == null)
            {
                return;
            }

            //创建光效
            SetEffectMountStar(playerVo.MountStar);
            SetEffectRefine(playerVo.Refine);

            #endregion
        }

        public PetDisplay ChangeBodyPet = null;

        #endregion

        #region 剑士护卫

        public GuardDisplay guardDisplay;

        #endregion

        #region 剑士精灵

        public ElfNDisplay m_ElfNDisplay;

        #endregion

        #region 剑士舞女显示处理

        public DancerDisplay dancerDisplay;

        #endregion

        #region 法师法杖显示处理

        public SpellbookDisplay spellbookDisplay;

        #endregion

        #region Methods

        /// <summary>
        /// Disposes the convoy display if one exists and always clears the reference, so calling it
        /// twice is harmless.
        /// </summary>
        public void DisposeConvoyMode()
        {
            #region Methods

            if (m_ConvoyElf != null)
            {
                m_ConvoyElf.Dispose();
            }
            m_ConvoyElf = null;
            #endregion
        }

        /// <summary>
        /// Spawns the convoy for a task only when the local player's current map appears in the
        /// task's map list. Any existing convoy is disposed first, so a call that returns early
        /// still leaves no convoy.
        /// </summary>
        public void CreateConvoyMode(ConvoyTaskVo vo, Transform target = null)
        {
            #region Methods
            DisposeConvoyMode();
            // No convoy is made while the scene is changing, or when the task or its convoy config
            // is missing.
            if (vo == null || vo.SysTaskConveyVo == null || Singleton<MapMode>.Instance.IsChangingScene) { return; }
            bool flag = true;
            // flag stays true unless a listed map matches, so an empty map list means no convoy.
            // For example, map list {3, 5} with mapId 5 clears flag and the convoy is created.
            foreach (uint mapID in vo.SysTaskConveyVo.map)
            {
                if (mapID == MeVo.instance.mapId)
                {
                    flag = false;
                    break;
                }
            }
            if (flag) { return; }
            if (target == null)
                target = GoBase.transform;
            // Places the convoy one unit left and one unit forward of the target; X takes world x
            // and Y takes world z. A target at (10, 0, 5) gives X = 9, Y = 6.
            vo.X = target.position.x - 1f;
            vo.Y = target.position.z + 1f;
            m_ConvoyElf = ConvoyDisplay.CreateConvoy(vo);
            #endregion
        }

        #region 宠物

        /// <summary>
        ///  是否含有某个宠物
        /// </summary>
        /// <param name="pet"></param>
        /// <returns></returns>
        public bool ContainsPet(ActionDisplay pet)
        {
            #region Methods

            // Null and any display that is not a PetDisplay both return false before the list is
            // searched.
            if (pet == null)
            {
                return false;
            }
            if (!(pet is PetDisplay))
            {
                return false;
            }
            return PetList.IndexOf((PetDisplay)pet) != -1;

            #endregion
        }

        /// <summary>
        /// Maps the refine level to an effect name and stores it. An empty result (refine below 12)
        /// keeps whichever name was stored before.
        /// </summary>
        public void SetEffectRefine(ushort refine)
        {
            #region 光效{

            string _effectRefineName = getEffectRefineName(refine);
            if (effectRefineName != _effectRefineName)
            {
                if (!String.IsNullOrEmpty(_effectRefineName))
                {
                    effectRefineName = _effectRefineName;
                }
            }
            #endregion
        }

        private void effectRefineLoadComplete(GameObject go, PlayerDisplay playerDisplay)
        {
            #region Methods

            if (go != null && playerDisplay != null && playerDisplay.GoBase != null)
            {
                if (go.name != effectRefineName)
                {
                    return;
                }
                if (effectRefine != null)
                {
                    GameObject.DestroyImmediate(effectRefine);
                }
                effectRefine = GameObject.Instantiate(go) as GameObject;
                ModelEffectManager.ReloadShader(effectRefine);
				effectRefine.transform.parent = playerDisplay.GoBase.transform;
				effectRefine.transform.localPosition = UnityEngine.Vector3.zero;
            }
            #endregion
        }

        /// <summary>
        /// Picks a name from four bands of 12 levels, checked from the top down: 12–23, 24–35,
        /// 36–47 and 48 or more; below 12 the result is empty. For example, refine 30 fails the 48
        /// and 36 checks and matches the 24 band.
        /// </summary>
        private string getEffectRefineName(ushort refine)
        {
            #region Methods

            String effectRefineName = String.Empty;
            if (refine >= 12 * 4)
            {
                effectRefineName = "20066";
            }
            else if (refine >= 12 * 3)
            {
                effectRefineName = "20065";
            }
            else if (refine >= 12 * 2)
            {
                effectRefineName = "20064";
            }
            else if (refine >= 12)
            {
                effectRefineName = "20063";
            }
            return effectRefineName;

            #endregion
        }

        /// <summary>
        /// The setter reapplies visibility at once using the Vo's current MountStar, so no effect
        /// reload is needed.
        /// </summary>
        public bool ShowEffectMountStar
        {
            #region Methods

            get { return showEffectMountStar; }
            set
            {
                showEffectMountStar = value;
                if (effectMountStar != null)
                {
                    effectMountStar.SetActive(GetVo().MountStar >= 12 && showEffectMountStar);
                }
            }

            #endregion
        }

        /// <summary>
        /// Stores the star, then toggles an already loaded effect so that it shows only at star 12
        /// or more with the visibility flag on. Star 11 hides it even when the flag is true.
        /// </summary>
        public void SetEffectMountStar(byte star)
        {
            #region 坐骑飞翔光效

            this.star = star;
            if (effectMountStar != null)
            {
                effectMountStar.SetActive((star >= 12 && ShowEffectMountStar));
            }
            #endregion
        }

        private void effectMountStarLoadComplete(GameObject go, PlayerDisplay playerDisplay)
        {
            #region Methods

            if (go != null)
            {
                if (effectMountStar == null)
                {
                    if (playerDisplay != null && playerDisplay.GoBase != null)
                    {
                        effectMountStar = GameObject.Instantiate(go) as GameObject;
                        CommonEffectControler.DoGameObject(effectMountStar, UrlUtils.GetMainEffectUrl("20067"));
                        effectMountStar.transform.parent = playerDisplay.GoBase.transform;
                        effectMountStar.transform.localPosition = UnityEngine.Vector3.zero;
                        effectMountStar.SetActive((star >= 12 && ShowEffectMountStar));
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Turns each pet's AI component on or off by casting the AI controller to a Unity
        /// Behaviour; null pets and pets without a controller are skipped.
        /// </summary>
        public void SetPetAIEnabled(bool value)
        {
            #region Methods

            foreach (PetDisplay pet in PetList)
            {
                if (pet != null && pet.Controller != null)
                {
                    ((Behaviour)pet.Controller.AiController).enabled = value;
                }
            }

            #endregion
        }

        /// <summary>
        /// 根据瞅瞅的ID获取瞅瞅
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PetDisplay GetPetDisplay(uint id)
        {
            #region Methods

            // Linear search on the pet's Vo Id cast to uint; returns the first match, or null when
            // none matches.
            foreach (PetDisplay pet in PetList)
            {
                if ((uint)pet.GetVo().Id == id)
                {
                    return pet;
                }
            }
            return null;

            #endregion
        }

        /// <summary>
        ///  得到瞅瞅
        /// </summary>
        /// <returns></returns>
        public PetDisplay GetPetDisplay()
        {
            #region Methods

            if (PetList != null && PetList.Count > 0)
            {
                return PetList[0];
            }
            return null;
               
            #endregion
        }

        /// <summary>
        /// 检测宠物是否全部死亡
        /// </summary>
        /// <returns></returns>
        public bool CheckPetsDeath()
        {
            #region Methods

            // An empty pet list counts as all dead. Otherwise a single pet with CurHp above 0
            // makes the result false; the loop still visits every pet.
            if (PetList.Count == 0)
            {
                return true;
            }
            bool isDeath = true;
            foreach (PetDisplay pet in PetList)
            {
                if (pet.GetMeVoByType<TrumpVo>().CurHp > 0)
                {
                    isDeath = false;
                }
            }
            return isDeath;

            #endregion
        }

        /// <summary>
        /// 重置所有宠物
        /// </summary>
        public void ResetAllPet(Transform target = null)
        {
            #region Methods

            // Needs a controller; without one the current pets are not disposed or rebuilt.
            if (Controller == null) { return; }
            // Every existing pet display is cleared first, so each pet in lingBaoList is rebuilt
            // from scratch.
            DisposePets();
            List<TrumpVo> trumpList = GetMeVoByType<PlayerVo>().lingBaoList;
            for (int i = 0; i < trumpList.Count; i++)
            {
                TrumpVo item = trumpList[i];
                item.Buffer = null;
                // The HP fix-ups below apply only to pets whose master is the local player. A dead
                // pet is healed and the server is told its new HP; on a full-battle map the pet is
                // healed whether it was dead or not.
                if (MeVo.instance == item.MasterVo)
                {
                    // 死亡，脱战回复 战斗力
                    if (item.CurHp <= 0)
                    {
                        item.CurHp = item.Hp;
                        Singleton<TrumpControl>.Instance.SendHpChange(item.Id, (uint)item.Hp);
                    }
                    // 如果是全体战
                    if (Singleton<MapControl>.Instance.CurMapVo.is_full == 1)
                    {
                        item.CurHp = item.Hp;
                    }
                }
                ResetPet(item, target);
            }
            // With no pets nothing calls PetLoadCallBack, so listeners get the summon notification
            // directly here.
            if (trumpList.Count == 0)
            {
                NotifyPetSummon();
            }

            #endregion
        }

        /// <summary>
        ///  重置宠物
        /// </summary>
        public void ResetPet(TrumpVo vo, Transform target = null)
        {
            #region Methods

            // 新增无论如何 都直接复活
            vo.CurHp = vo.Hp;
            // Removes any display already made for this pet id, so resetting one pet never leaves
            // a duplicate in PetList.
            DisposePet(vo.pTrump.trumpId);
            // Pets are not spawned on the marriage map or on maps of type 7; the old display has
            // already been removed by then.
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.MapVo.type == 7)
            {
                return;
            }
            if (vo != null)
            {
                if (target == null)
                    target = GoBase.transform;
                if (MapParser.Instance.IsZiFuFight)//子夫
                {
                    // On ZiFu fight maps the pet spawns at a random offset up to about 2.49 units
                    // (4 × 0.62225395) in each axis around the target. On other maps it goes one
                    // unit left and one unit forward.
                    vo.X = target.position.x + UnityEngine.Random.Range(4.0f, -4.0f) * 0.62225395f;
                    vo.Y = target.position.z + UnityEngine.Random.Range(4.0f, -4.0f) * 0.62225395f;
                }
                else
                {
                    vo.X = target.position.x - 1;
                    vo.Y = target.position.z + 1;
                }
                // PetLoadCallBack runs once the model loads and does the scaling, HUD setup and
                // summon notification.
                vo.ModelLoadCallBack = PetLoadCallBack;
                vo.MasterDisplay = this;
                /// 如果是幻象，就给一个5星
                if (Singleton<LingBaoGroupControl>.Instance.gradeLvl == 1)
                {
                    // The group grade level overrides the pet's star: 1 gives 5, 2 gives 11 and 3
                    // gives 12; any other grade keeps the pet's own star.
                    vo.pTrump.star = 5;
                }
                else if (Singleton<LingBaoGroupControl>.Instance.gradeLvl == 2)
                {
                    vo.pTrump.star = 11;
                }
                else if (Singleton<LingBaoGroupControl>.Instance.gradeLvl == 3)
                {
                    vo.pTrump.star = 12;
                }
                PetList.Add(DisplayCreater.CreatePet(vo));
            }
            else
            {
                // 如果不能达到确保每次完全更新
                NotifyPetSummon();
            }

            #endregion
        }

        /// <summary>
        /// 回收宠物
        /// </summary>
        public void DisposePets()
        {
            #region Methods

            // Disposes from the last index down to the first, then clears the list in one call.
            if (PetList != null && PetList.Count>0)
            {
                int i = PetList.Count;
                while (--i > -1)
                {
                    PetList[i].Dispose();
                }
                PetList.Clear();
            }

            #endregion
        }

        /// <summary>
        /// 根据ID回收
        /// </summary>
        /// <param name="id"></param>
        public void DisposePet(uint id)
        {
            #region Methods

            // Scans from the end and removes only the first match found, using RemoveAt so the
            // remaining indices stay valid for the break that follows.
            if (PetList != null && PetList.Count>0)
            {
                int i = PetList.Count;
                while (--i > -1)
                {
                    PetDisplay pet = PetList[i];
                    if ((uint)pet.GetVo().Id == id)
                    {
                        pet.Dispose();
                        PetList.RemoveAt(i);
                        break;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// 通知宠物召唤
        /// </summary>
        public void NotifyPetSummon()
        {
            #region Methods
            // Only the local player's data raises the pet summon event; for other players this
            // does nothing.
            if (Vo == MeVo.instance)
            {
                MeVo.instance.DataUpdate(MeVo.DataMyPetSummon);
            }
            #endregion
        }

        /// <summary>
        /// Sets up a freshly loaded pet model: scale, rotation, visibility, the HUD message and
        /// health items, the death head effect, and finally the summon notification.
        /// </summary>
        private void PetLoadCallBack(BaseDisplay temp)
        {
            #region Methods

            TrumpVo trumpVo = (TrumpVo)temp.GetVo();
            float ratio = 1;
            if (trumpVo.SysTrump !=null )
            {
                // model_ratio holds percentages indexed by resGrade, so an entry of 80 scales the
                // pet to 0.8. Advance pets and unknown pets keep scale 1.
                ratio = (float)trumpVo.SysTrump.model_ratio[trumpVo.resGrade] / 100;
            }
            else if (trumpVo.SysAdvance !=null )
            {
                ratio = 1;
            }
            else {
                Debug.Log("宠物ID错误");
            }

            temp.GoBase.transform.localScale = new Vector3(ratio, ratio, ratio);
            // The pet starts out facing the same way as its master.
            temp.GoBase.transform.rotation = GoBase.transform.rotation;
            PetDisplay petDisplay = temp as PetDisplay;
            BoxCollider Collider = petDisplay.BoxCollider;
            // When the "hide players" setting is on, pets of other non-machine players are hidden.
            // On city maps the whole pet and its name are hidden; elsewhere only the cloth model
            // is hidden, so the pet still exists for gameplay.
            if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine)
            {
                if (MapControl.isCityMap)
                {
                    temp.GoBase.SetActive(false);
                    if (temp.Controller.GoName != null)
                    {
                        temp.Controller.SetGoNameVisible(false);
                    }
                }
                else
                {
                    temp.GoCloth.SetActive(false);
                }
            }
            // The HUD pivot sits 0.3 above the top of the box collider scaled by the cloth's y
            // scale. A collider center y of 1 and size y of 2 gives 2; at scale 1.5 that is 3, so
            // the pivot is at 3.3.
            GameObject pivot = NGUITools.AddChild(petDisplay.Controller.gameObject);
            float clothY = Collider.center.y + Collider.size.y / 2;
            float topY = clothY * petDisplay.GoCloth.transform.localScale.y;
            pivot.transform.localPosition = new Vector3(0, topY + 0.3f, 0);
            pivot.name = "pivot";
            ActionControler target = petDisplay.Controller as ActionControler;
            if (target != null)
            {
                GameObject goMsg = HudView.Instance.AddItem("msg", pivot.transform, HudView.Type.Pet, 18);
                target.GoBossMsg = goMsg;
                petDisplay.InitSpeakView(goMsg);
                // A health bar is added on maps other than type 1 for pets not owned by the local
                // player, except in the guild rift; on ZiFu fight maps it is always added and kept
                // visible.
                if (
                        (
                            MapParser.Instance.MapVo.type != 1
                            &&
                            trumpVo.MasterVo.Id != MeVo.instance.Id
                            &&
                            !MapParser.Instance.IsGuildRift
                        )
                        ||
                        MapParser.Instance.IsZiFuFight
                   )
                {
                    GameObject goHealth = HudView.Instance.AddItem("health", pivot.transform, HudView.Type.Pet, 18);
                    petDisplay.InitHealthView(goHealth);
                    target.GoHealth = goHealth;
                    petDisplay.SetHealthNeedHide(!MapParser.Instance.IsZiFuFight);
                }
            }
            //头像死亡特效
            GameObject DeathFollow = NGUITools.AddChild(temp.Controller.gameObject);
            DeathFollow.name = "PetDeathFollow";
            DeathFollow.transform.localPosition = new Vector3(0, topY, 0);
            GameObject effect = HudView.Instance.AddPetDeathHead(DeathFollow.transform);
            // The death marker bobs between heights 8 and 0 in ping-pong mode every 0.6 seconds.
            // It starts hidden and is shown by the death handling.
            TweenPosition tp = effect.transform.GetChild(0).GetComponent<TweenPosition>();
            tp.from = new Vector3(0, 8, 0);
            tp.style = UITweener.Style.PingPong;
            tp.to = new Vector3(0, 0, 0);
            tp.duration = 0.6f;
            target.GoDeath = effect;
            effect.SetActive(false);
            // A pet that loads with no HP goes straight through the map's pet death handling.
            if (trumpVo.CurHp <= 0)
            {
                Singleton<MapControl>.Instance.DoPetDeath(petDisplay);
            }
            // The relive effect plays only for the local player's own display and only for living
            // pets.
            if (this is MeDisplay && trumpVo.CurHp > 0)
            {
                petDisplay.ShowReliveEffect();
            }
            NotifyPetSummon();

            #endregion
        }

        public void ReloadTrumpGoName()
        {
            #region Methods

            #endregion
        }

        #endregion

        #region 剑士护卫

        /// <summary>
        /// Guards are not shown on marriage, ZiFu or type 7 maps. On maps other than type 1 only
        /// the local player gets one.
        /// </summary>
        public void ResetGuardDisplay()
        {
            DisposeGuard();
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsZiFuFight || MapParser.Instance.MapVo.type == 7)
            {
                return;
            }
            if (MapParser.Instance.MapVo.type != 1 && this != AppMap.Instance.me)
            {
                return;
            }
            GuardVo guardVo = GetMeVoByType<PlayerVo>().guardVO;
            if (guardVo != null)
            {
                Vector3 pos = GoBase.transform.position;
                guardVo.X = pos.x - 1;
                guardVo.Y = pos.z + 1;
                guardVo.MasterDisplay = this;
                // Load callback: halves the guard's scale, follows the global guard visibility
                // setting, and hides the cloth of other players' guards when the hide-players
                // setting is on, unless the player is a machine.
                guardVo.ModelLoadCallBack = delegate(BaseDisplay e)
                {
                    e.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    e.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
                    if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                    }
                
                };
                guardDisplay = DisplayCreater.CreateGuard(guardVo);
            }
        }

        #endregion

        #region 剑士舞女显示

        /// <summary>
        /// Builds the dancer with the same map exclusions as the guard, but without the
        /// local-player-only rule, and it returns early if this player's base object is gone.
        /// </summary>
        public void ResetDancerDisplay()
        {
			#region 创建舞女
            DisposeDancer();
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsZiFuFight || MapParser.Instance.MapVo.type == 7)
            {
                return;
            }
            DancerVo dancerVo = GetMeVoByType<PlayerVo>().dancerVo;
            if (dancerVo != null)
            {
                if (!GoBase)
                    return;
                Vector3 pos = GoBase.transform.position;
                dancerVo.X = pos.x - 1;
                dancerVo.Y = pos.z + 1;
                dancerVo.MasterDisplay = this;
                dancerVo.ModelLoadCallBack = delegate(BaseDisplay e)
                {
                    if (!e.GoBase)
                        return;
                    e.GoBase.transform.localScale = new Vector3(1f, 1f, 1f);
                    e.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
                    if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                        DancerDisplay dancerDisplay = e as DancerDisplay;
                        if (dancerDisplay != null)
                        {
                            dancerDisplay.GoName.SetActive(false);
                        }
                    }
                };
                dancerDisplay = DisplayCreater.CreateDancer(dancerVo);
                #region 显示头顶部名字
                // The overhead name is created only outside the gold, experience and material
                // copies. Its last argument marks whether the dancer belongs to another player.
                if (!MapParser.Instance.IsGoldCopy && !MapParser.Instance.IsExpCopy && !MapParser.Instance.isMaterialCopy)
                {
                    GameObject obj = HudView.Instance.AddItem(dancerVo.SysAdvance.name, dancerDisplay.GoBase.transform, HudView.Type.Dancer,
                    18);
                    dancerDisplay.SetGoName(obj, dancerVo.MasterVo.Name, dancerVo.Name, AppMap.Instance.me != this);
                    dancerDisplay.GoName = obj;
                }
                #endregion
			}
			#endregion
        }

        public void DisposeDancer()
        {
            if (dancerDisplay != null)
            {
                dancerDisplay.Dispose();
                dancerDisplay = null;
            }
        }

        #endregion

        #region 剑士精灵

        /// <summary>
        /// Same map rules and load callback as the guard. The elf is created through CreateElfN
        /// with the elf mode's trailing flag.
        /// </summary>
        public void ResetElfNDisplay()
        {
            DisposeElf();
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsZiFuFight || MapParser.Instance.MapVo.type == 7)
            {
                return;
            }
            if (MapParser.Instance.MapVo.type != 1 && this != AppMap.Instance.me)
            {
                return;
            }
            ElfNVo elfNVo = GetMeVoByType<PlayerVo>().m_ElfVo;
            if (elfNVo != null)
            {
                Vector3 pos = GoBase.transform.position;
                elfNVo.X = pos.x - 1;
                elfNVo.Y = pos.z + 1;
                elfNVo.m_MasterDisplay = this;
                elfNVo.ModelLoadCallBack = delegate(BaseDisplay e)
                {
                    e.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    e.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
                    if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                    }
                };
                m_ElfNDisplay = DisplayCreater.CreateElfN(elfNVo, true, Singleton<ElfMode>.Instance.IsTrailing, 704);
            }
        }

        public void DisposeElf()
        {
            if (m_ElfNDisplay != null)
            {
                m_ElfNDisplay.Dispose();
                m_ElfNDisplay = null;
            }
        }

        #endregion

        #region 法师法杖显示处理

        /// <summary>
        /// Same map rules and load callback as the guard, applied to the spellbook companion.
        /// </summary>
        public void ResetSpellbookDisplay()
        {
            DisposeSpellbook();
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsZiFuFight || MapParser.Instance.MapVo.type == 7)
            {
                return;
            }
            if (MapParser.Instance.MapVo.type != 1 && this != AppMap.Instance.me)
            {
                return;
            }
            SpellbookVo spellbookVo = GetMeVoByType<PlayerVo>().spellbookVo;
            if (spellbookVo != null)
            {
                Vector3 pos = GoBase.transform.position;
                spellbookVo.X = pos.x - 1;
                spellbookVo.Y = pos.z + 1;
                spellbookVo.m_MasterDisplay = this;
                spellbookVo.ModelLoadCallBack = delegate(BaseDisplay e)
                {
                    e.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    e.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
                    if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                    }
                };
                spellbookDisplay = DisplayCreater.CreateSpellbook(spellbookVo, true);
            }
        }

        public void DisposeSpellbook()
        {
            if (spellbookDisplay != null)
            {
                spellbookDisplay.Dispose();
                spellbookDisplay = null;
            }
        }

        #endregion

        public void DisposeGuard()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
                guardDisplay = null;
            }
        }

        /// <summary>
        /// When other players' heads are being shown, or their head button is active, this loads
        /// the given player's info into the top-left view and hides the button.
        /// </summary>
        public void OpenHpValue(PlayerDisplay enemyVo)
        {
            #region Methods

            PlayerVo playerVo = enemyVo.Vo as PlayerVo;
            if (Singleton<MapMode>.Instance.isShowHead != 0 || Singleton<MainTopLeftView>.Instance.btn_othershead.gameObject.activeSelf)
            {
                Singleton<MainTopLeftView>.Instance.GetPlayerInfo(playerVo);
                Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(false);
                DamageCheck.Instance.ShowOtherHead = false;
            }
            #endregion
        }

        /// <summary>
        /// Subscribed to the PlayerVo's data updates in AddScript. It refreshes the health bar on
        /// HP changes and rebuilds or toggles companions for the other codes.
        /// </summary>
        protected void MyDataUpdate(int code)
        {
            #region Methods

            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                // Bars that CheckHealthHide suppresses are left unchanged.
                if (CheckHealthHide())
                    return;
                bool hpIsVisible = !(this.GetMeVoByType<BaseRoleVo>().isHide() || this.NoBeFind);
                if (_healthSlider != null)
                {
                    PlayerVo vo = Vo as PlayerVo;
                    // The slider shows the HP fraction; CurHp 250 of Hp 1000 gives 0.25. At
                    // exactly 0 HP the bar's parent and the other-head button are hidden instead.
                    _healthSlider.value = vo.CurHp / (float)vo.Hp;
                    if (vo.CurHp == 0)
                    {
                        DamageCheck.Instance.ShowOtherHead = false;
                        Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(false);
                        _healthSlider.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        _healthSlider.transform.parent.gameObject.SetActive(hpIsVisible);
                        _healthSlider.gameObject.SetActive(hpIsVisible);
                    }
                }
            }
            else if (code == 50001)// 更新护卫
            {
                ResetGuardDisplay();
            }
            else if (code == 50003)// 更新精灵
            {
                ResetElfNDisplay();
            }
            else if (code == 500004)// 更新舞女
            {
                ResetDancerDisplay();
            }
            else if (code == 500005)// 更新法杖
            {
                ResetSpellbookDisplay();
            }
            else if (code == 50002)
            {
                // This code only reapplies the guard visibility setting; nothing is rebuilt.
                if (guardDisplay != null && guardDisplay.GoBase != null)
                {
                    guardDisplay.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
                }
            }
            #endregion
        }

        /// <summary>
        /// 显示主角血条
        /// </summary>
        public void HpViewShow()
        {
            #region 显示主角血条

            if (_healthSlider != null)
            {
                // Shows the bar's container only on maps other than type 1 that need sync.
                if (MapParser.Instance.MapVo.type != 1 && MapParser.Instance.NeedSyn)
                {
                    if (_healthSlider != null)
                    {
                        _healthSlider.transform.parent.gameObject.SetActive(true);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Attaches and links the player controller set once per GameObject; an existing
        /// PlayerControler stops it, so MyDataUpdate is never subscribed twice.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            #region Methods

            if (go.GetComponent<PlayerControler>() != null)
            {
                return;
            }

            // Controller must be set first because every sub-controller below is linked through
            // it.
            Controller = go.AddComponent<PlayerControler>();
            Controller.Me = this;
            //挂载技能控制器
            this.Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = Controller as PlayerControler;
            this.Controller.SkillController.Init();

            PlayerMoveController playerMoveController = go.AddComponent<PlayerMoveController>();
            Controller.MoveController = playerMoveController;
            PlayerAttackController playerAttackController = go.AddComponent<PlayerAttackController>();
            playerAttackController.MeController = Controller as ActionControler;
            Controller.AttackController = playerAttackController;
            // The ActionEventController is reused from the cloth model when present and added
            // otherwise; it shares the skill controller created above.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>() ?? GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
            Controller.ACTControler = null;

            PlayerBeAttackedController playerBeAttackedController = go.AddComponent<PlayerBeAttackedController>();
            playerBeAttackedController.meController = Controller as ActionControler;
            Controller.BeAttackedController = playerBeAttackedController;
            PlayerDeathController playerDeathController = go.AddComponent<PlayerDeathController>();
            playerDeathController.MeController = Controller as ActionControler;
            Controller.DeathController = playerDeathController;
            JianShiAiController aiController = go.AddComponent<JianShiAiController>();
            aiController.MeController = Controller as ActionControler;
            Controller.AiController = aiController;
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            SetStandClothGoPosition();
            GetMeVoByType<PlayerVo>().Controller = Controller as ActionControler;

            PlayerVo p = Vo as PlayerVo;
            // Matched by the removal in Dispose; without that removal a disposed display would
            // still receive updates.
            p.DataUpdatedHandler += MyDataUpdate;

            #endregion
        }

        /// <summary>
        ///  初始化角色的名称按钮 物件
        /// </summary>
        public override void InitHealthView(GameObject healthView)
        {
            #region Methods

            // The bar is hidden when the role is hidden, cannot be found, or CheckHealthHide says
            // so. Style 0 is used when fight-mode rules make this player an enemy of the local
            // player, otherwise style 1.
            base.InitHealthView(healthView);
            bool hpIsVisible = !(this.GetMeVoByType<BaseRoleVo>().isHide() || this.NoBeFind);
            if (this.CheckHealthHide())
            {
                hpIsVisible = false;
            }
            healthView.gameObject.SetActive(hpIsVisible);
            _healthSlider.gameObject.SetActive(hpIsVisible);

			if (Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, Vo as PlayerVo))
			{
				SetGoHealthStyle(0);
			}
			else
			{
				SetGoHealthStyle(1);
			}
			#endregion
		}

        public void InitHealthView()
        {
            #region Methods

            if (Controller != null && Controller.GoHealth != null)
            {
                InitHealthView(Controller.GoHealth);
            }

            #endregion
        }

        private bool CheckHealthHide()
        {
			#region Methods
			// The local player's own bar is suppressed except in cross-team duels; other players'
			// bars are suppressed on map type 8.
			if (AppMap.Instance.me == this)
			{
				if (MapParser.Instance.IsCrossTeamDuel)
				{
					return false;
				}
				return true;
			}
			else if (MapParser.Instance.MapVo.type == 8)
			{
				return true;
			}
			return false;
            #endregion
        }

        public BaseRoleVo GetVo()
        {
            #region Methods

            return Vo as BaseRoleVo;

            #endregion
        }

        /// <summary>
        /// Clears the killer, resets the action state, grants temporary invincibility, shows the
        /// foot shadow and redraws the health bar through the HP-update code path.
        /// </summary>
        public void Relive()
        {
            #region Methods

            if (Controller)
            {
                if (Controller.killer != null)
                    Controller.killer = null;
                if (Controller.ACTControler != null)
                    Controller.ACTControler.SetState(StateManager.STATE_ACT_NONE);
                ShowInvincibleEffect();
                ShowFootShadow(true);

                MyDataUpdate(BaseRoleVo.DATA_HP_UPDATE);
            }

            #endregion
        }

		public virtual void Death()
        {
			#region Methods
			if (Controller == null)
			{
				return;
			}
            Controller.DoDeath();
            #endregion
        }

        public void ShowInvincibleEffect()
        {
			#region Methods

			// The player stays unbeatable until the follow effect's completion callback clears the
			// flag.
			GetVo().IsUnbeatable = true;
			EffectMgr.Instance.CreateMainFollowEffect("1000", GoCloth, Vector3.zero, false, delegate
			{
				GetVo().IsUnbeatable = false;
			});
			#endregion
		}

        public override void Dispose()
        {
            #region Methods

            // The collected model goes back to the asset cache instead of being destroyed, and the
            // id is reset so the next SetCollect reloads it.
            if (colloectMode != null)
            {
                AssetManager.Instance.AddGCache(colloectUrl, colloectMode);
                colloectMode = null;
            }
            curCollectId = 0;

            if (goMeditation != null)
            {
                goMeditation.Clear(true);
                goMeditation = null;
            }

            ChangeBodyPet = null;
            // Unsubscribes before teardown so later data updates cannot reach a disposed display;
            // base.Dispose runs last, after every companion and overhead object is released.
            if (this.Vo != null && this.Vo is PlayerVo)
            {
                (this.Vo as PlayerVo).DataUpdatedHandler -= MyDataUpdate;
            }
            DisposePets();
            DisposeGuard();
            DisposeElf();
            DisposeSpellbook();
            DisposeDancer();
            if (GoTitle)
                UnityEngine.Object.Destroy(GoTitle);
            GoTitle = null;
            DisposeConvoyMode();
            base.Dispose();

            #endregion
        }

        #region 称号

        private GameObject goTitle;
        public GameObject GoTitle
        {
            get { return goTitle; }
            set { goTitle = value; }
        }

        #region 冶神坛自定义称号

        /// <summary>
        /// Writes the new name into both labels under the name object. A colour-change value of 2
        /// registers the main label for automatic colour cycling, and the medal is repositioned
        /// after the text changes.
        /// </summary>
        public void ResetName(string newName)
        {
            #region Methods

            UILabel label = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/Panel/label"); ;
            label.text = newName;
            NGUITools.FindInChild<UILabel>(Controller.GoName,"obj/namepos").text = newName;
            if(playerVo.nameColorChange == 2)
            {
                Singleton<LabelColorAutoChangeUtils>.Instance.Add(label, playerVo.Id, playerVo.nameColorChange,playerVo.Name);
            }
            ChangeMedalPosition();
            #endregion
        }

        #endregion

        // 设置 头顶称号 是隐藏还是显示
        public bool SetTitleVisible(bool val)
        {
            #region Methods
            // A requested show is overridden in order: off on non-scene maps, back on for the
            // marriage map, then off while meditating or when the base object is inactive. The
            // return value is the final state, and false when there is no title object.
            if (GoTitle != null)
            {
                if (val == true)
                {
                    if (MapParser.Instance.MapVo.type != MapType.SCENE)
                    {
                        val = false;
                    }
                    if (MapParser.Instance.IsMarryMap)
                    {
                        val = true;
                    }

                    if ((Vo as BaseRoleVo).IsMeditation())
                    {
                        // 打坐 隐藏
                        val = false;
                    }

                    if (!GoBase.activeInHierarchy)
                    {
                        val = false;
                    }
                }
                GoTitle.SetActive(val);
            }
            else
            {
                val = false;
            }
            return val;

            #endregion
        }

        #endregion

        #region 打坐

        private EffectControler goMeditation;

        /// <summary>
        /// Returns early, keeping any meditation effect, while this role is meditating with its
        /// cloth visible and it is either the local player or random running is off. In every other
        /// case a meditation effect is cleared and the title is requested visible.
        /// </summary>
        public void SetMeditationEffect()
        {
            BaseRoleVo vo = Vo as BaseRoleVo;
            if (vo.IsMeditation())
            {
                if (GoCloth != null && GoCloth.activeInHierarchy)
                {
                    if (Vo == MeVo.instance || !Singleton<LoginControl>.Instance.NeedRandomRun)
                    {
                        return;
                    }
                }
            }

            // 进入隐藏
            if (goMeditation != null)
            {
                SetTitleVisible(true);
                goMeditation.Clear(true);
                goMeditation = null;
            }
        }

        /// <summary>
        /// 播放打坐光效
        /// </summary>
        /// <param name="obj"></param>
        private void MeditationEffect(GameObject obj)
        {
            #region Methods

            if (goMeditation != null)
            {
                goMeditation.Clear(true);
                goMeditation = null;
            }
            goMeditation = obj.GetComponent<EffectControler>();

            if (!(Vo as BaseRoleVo).IsMeditation() || Controller == null)
            {
                // 加载完调用失败 进入隐藏
                SetTitleVisible(false);
                goMeditation.Clear(true);
                goMeditation = null;
            }
            else
            {
                SetTitleVisible(true);
            }

            #endregion
        }

        #endregion

        #region 成就称号

        /// <summary>
        /// 设置称号
        /// </summary>
        /// <param name="titleId"></param>
        public void SetTitleId(List<uint> titleList)
        {
            #region Methods

            if (GoTitle == null)
            {
                return;
            }
            // Disables every widget under the title first, so slots that are not refilled stay
            // blank.
            UIWidget[] uiWidetChilds = GoTitle.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget widet in uiWidetChilds)
            {
                widet.enabled = false;
            }
            Vector3 orginPos = Vector3.zero;
            // Fills up to three child slots named "0" to "2", stacking each one on top of the
            // last. Titles 40 and 30 high land at y = 20 and y = 55, because each step adds half
            // the previous height and half the current height.
            for (int i = 0; i < 3; i++)  //最多显示3个称号
            {
                if (titleList != null && titleList.Count > i)
                {
                    UISprite title = SetTitleInfo(GoTitle, titleList[i], i);
                    if (title == null)
                    {
                        continue;
                    }
                    orginPos.y += title.height * 0.5f;
                    title.transform.parent.localPosition = orginPos;
                    orginPos = title.transform.parent.localPosition;
                    orginPos.y += title.height * 0.5f;
                }
                else
                {
                    // A slot without a title id has its child object turned off.
                    NGUITools.FindChild(GoTitle, i.ToString()).SetActive(false);
                }
            }

            #endregion
        }

        #endregion

        #region 勋章，勋章上面的头衔，采集物

        private UISprite GoMedal;
        private UILabel GoAtips;
        private GameObject colloectMode;
        private string colloectUrl;
        private uint curCollectId;

        /// <summary>
        /// 设置勋章
        /// </summary>
        /// <param name="medalID"></param>
        public void SetMedal(uint medalID)
        {
            #region Methods
            SysMedal sysTitle = BaseDataMgr.instance.GetDataById<SysMedal>(medalID);
            // The medal sprite is looked up once under the name object and cached. A missing medal
            // record hides it, and every call repositions it next to the VIP icon.
            if (GoMedal == null && Controller.GoName)
                GoMedal = NGUITools.FindInChild<UISprite>(Controller.GoName, "obj/xunZhang");

            if (GoMedal)
            {
                if (sysTitle != null)
                {
                    NGUITools.SetActive(GoMedal, true);
                    GoMedal.spriteName = sysTitle.mini_icon;
                    GoMedal.MakePixelPerfect();
                }
                else
                {
                    NGUITools.SetActive(GoMedal, false);
                }
                ChangeMedalPosition();
            }

           
            // 头衔 更新设置
            if (GoAtips == null && Controller.GoName)
            {
                GoAtips = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/atips");
                NGUITools.SetActive(GoAtips, false);
            }
            #endregion
        }

        /// <summary>
        /// 设置采集物
        /// </summary>
        /// <param name="collect"></param>
        public void SetCollect(uint collect)
        {
            #region Methods

            // Setting the same id again does nothing; a new id first returns the previous model to
            // the cache and then loads the new one.
            if (curCollectId == collect)
            {
                return;
            }
            curCollectId = collect;
            if (colloectMode != null)
            {
                AssetManager.Instance.AddGCache(colloectUrl, colloectMode);
                colloectMode = null;
            }
            SysTrapVo vo = BaseDataMgr.instance.GetDataById<SysTrapVo>(collect);
            if (vo != null)
            {
                // The model and material bundle paths are both built from the trap's res folder;
                // the material file name comes from print.
                colloectUrl = "Model/Monster/" + vo.res + "/Model/" + vo.res + ".assetbundle";
                string url_m = "Model/Monster/" + vo.res + "/FBX/Materials/" + vo.print + ".assetbundle";
                BatchLoader.LoadUnit(colloectUrl, url_m, LoadColloectCallBack);
            }

            #endregion
        }

        private void LoadColloectCallBack(GameObject obj)
        {
            #region Methods

            // A model that arrives after this display is no longer in use goes straight back to
            // the cache.
            if (!IsUsing)
            {
                AssetManager.Instance.AddGCache(colloectUrl, obj);
                return;
            }
            colloectMode = obj;
            // The model is attached under the "name" node at half scale, 0.15 above it.
            GameObject name = NGUITools.FindChild(GoBase, "name");
            colloectMode.transform.parent = name.transform;
            colloectMode.transform.localPosition = new Vector3(0, 0.15f, 0);
            colloectMode.transform.localEulerAngles = Vector3.zero;
            colloectMode.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            #endregion
        }

        #endregion

        #region VIP

        private UISprite GoVip;

        /// <summary>
        /// 设置人物VIP
        /// </summary>
        public void SetVip(byte vip)
        {
            #region Methods

            // In the TW_CHECK function mode the VIP icon is always hidden, whatever the level.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (!GoVip)
                {
                    GoVip = NGUITools.FindInChild<UISprite>(Controller.GoName, "obj/vip");
                }
                NGUITools.SetActive(GoVip, false);
                return;
            }
            if (!GoVip && Controller.GoName)
            {
                GoVip = NGUITools.FindInChild<UISprite>(Controller.GoName, "obj/vip");
            }
            if (GoVip)
            {
                // VIP 0 hides the icon; any higher level shows the matching sprite, and the medal
                // is then shifted next to it.
                NGUITools.SetActive(GoVip, vip > 0);
                GoVip.spriteName = UIUtils.GetVipSpriteName(vip);

                ChangeMedalPosition();
            }

            #endregion
        }

        /// <summary>
        /// 改变勋章位置
        /// </summary>
        public void ChangeMedalPosition()
        {
            #region Methods

            // With the VIP icon visible the medal anchor is offset -26 to make room for it;
            // otherwise -6.
            if (!GoMedal)
            {
                return;
            }
            if (GoVip && GoVip.gameObject.activeSelf)
            {
                GoVip.GetComponent<UIAnchor>().enabled = true;
                GoMedal.GetComponent<UIAnchor>().unitOffset = new Vector2(-26, 0);
                GoMedal.GetComponent<UIAnchor>().enabled = true; 
            }
            else
            {
                GoMedal.GetComponent<UIAnchor>().unitOffset = new Vector2(-6, 0);
                GoMedal.GetComponent<UIAnchor>().enabled = true; 

            }

            #endregion
        }

        #endregion

        #region 门派，军团，帮会

        private UILabel GoGuildName;
        private UILabel GoLoveName;
        private UILabel GoScore;

        /// <summary>
        /// In siege, own-guild players are coloured by stronghold: blue for the west holder, green
        /// for the east and yellow for neither; everyone else is red. Outside siege the local
        /// player is blue, enemies under the fight mode are red, and everyone else is blue.
        /// </summary>
        internal Color ResetHeadTextColor(UILabel lab)
        {
            #region Methods

            PlayerVo playerVO = GetMeVoByType<PlayerVo>();
            if (MapParser.Instance.IsSiege)
            {
                //攻城战
                Debug.Log(playerVO.guildId + " / " + MeVo.instance.guildId + "  " + Singleton<SiegeMode>.Instance.siegeList[(byte)STRONGHOLD_TYPE.TYPE_WEST].guildId + "/" + Singleton<SiegeMode>.Instance.siegeList[(byte)STRONGHOLD_TYPE.TYPE_EAST].guildId);
                if (playerVO.guildId == Singleton<SiegeMode>.Instance.siegeList[(byte)STRONGHOLD_TYPE.TYPE_WEST].guildId && playerVO.guildId == MeVo.instance.guildId)  //自己蓝
                {
                    return ColorConst.SIEGE_BLUE;
                }
                else if (playerVO.guildId == Singleton<SiegeMode>.Instance.siegeList[(byte)STRONGHOLD_TYPE.TYPE_EAST].guildId && playerVO.guildId == MeVo.instance.guildId)  //自己绿色
                {
                    return ColorConst.SIEGE_GREEN;
                }
                else if (playerVO.guildId != Singleton<SiegeMode>.Instance.siegeList[(byte)STRONGHOLD_TYPE.TYPE_WEST].guildId && playerVO.guildId != Singleton<SiegeMode>.Instance.siegeList[(byte)STRONGHOLD_TYPE.TYPE_EAST].guildId && playerVO.guildId == MeVo.instance.guildId)  //自己黄
                {
                    return ColorConst.SIEGE_YELLOW;
                }
                else 
                {
                    return ColorConst.SIEGE_RED;
                }
            }

            if (playerVO == MeVo.instance)
            {
                return ColorConst.Guild_BLUE;
            }
            bool isRedHead = Singleton<SkillMode>.Instance.CheckEmenyByFightMode(playerVO, MeVo.instance);
            if (isRedHead)
            {
                return ColorConst.red;
            }
            return ColorConst.Guild_BLUE;

            #endregion
        }

        /// <summary>
        /// 设置帮会名称
        /// </summary>
        /// <param name="medalID"></param>
        public void SetGuildName(string guildName, byte guildPosition)
        {
            #region Methods

            if (Controller == null)
            {
                return;
            }

            if (!GoGuildName && Controller.GoName)
            {
                GoGuildName = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/guildName");
            }
            if (GoGuildName)
            {
                // The guild label is shown only for a position above 0, as "name [position]"; its
                // colour follows the head text rules and the labels are restacked.
                NGUITools.SetActive(GoGuildName, guildPosition > 0);
                if (guildPosition > 0)
                {
                    GoGuildName.text = guildName + " [" + Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)guildPosition) + "]";
                }
                GoGuildName.color = ResetHeadTextColor(GoGuildName);
                ChangeObjNamePosition();
            }

            #endregion
        }

        /// <summary>
        /// 设置恋人名称
        /// </summary>
        /// <param name="name">名字</param>
        public void SetLoveName(string name)
        {
            #region
            // A non-empty name is wrapped in a localized format together with the love title for
            // the player's love state; an empty name is left as it is.
            if (!string.IsNullOrEmpty(name))
            {

                var playerVO = GetMeVoByType<PlayerVo>();
                name = string.Format(LanguageManager.GetWord("PlayerDisplay_200"), name, Singleton<LoveMode>.Instance.GetLoveCallName(playerVO.loveState));
            }
            if (!GoLoveName && Controller.GoName)  //恋人名称字段
            {
                GoLoveName = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/loveName");
            }
            if (GoLoveName)
            {
                // The love label is hidden on brawl, king war finals, guild pre-battle, guild
                // promotion and siege maps.
                if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsKingWarFinals || MapParser.Instance.IsGuildPreBattleMap || MapParser.Instance.IsGuildPromotionMap || MapParser.Instance.IsSiege)
                {
                    NGUITools.SetActive(GoLoveName, false);

                }
                else
                {
                    NGUITools.SetActive(GoLoveName, true);
                    GoLoveName.text = name;
                    GoLoveName.color = ColorConst.Love_PINK;
                    ChangeObjNamePosition();
                }

            }
            #endregion
        }

        /// <summary>
        /// 设置门派
        /// </summary>
        public void SetAtips(byte achieveLvl)
        {
            #region 门派暂时取消，头像用字段取代
            #endregion
        }

        /// <summary>
        /// 设置挂机标识
        /// </summary>
        public void SetHook(bool v)
        {
            #region Methods

            // Does nothing when there is no controller or name object.
            if (!Controller || !Controller.GoName)
            {
                return;
            }
            NGUITools.FindChild(Controller.GoName, "obj/hook").SetActive(v);

            #endregion
        }

        /// <summary>
        /// 设置积分排行
        /// </summary>
        public void SetScore(uint score)
        {
            #region Methods

            // The score label is set up once: font size 16, following the "name" node, with a
            // handler that disables the follow component it is given.
            if (!GoScore && Controller.GoName)
            {
                GoScore = NGUITools.FindInChild<UILabel>(Controller.GoName, "score");
                GoScore.fontSize = 16;
                GameObject name = NGUITools.FindChild(GoBase, "name");
                UIFollowTarget uiFollowTarget = NGUITools.AddMissingComponent<UIFollowTarget>(GoScore.gameObject);
                uiFollowTarget.handler = o => { o.enabled = false; };
                uiFollowTarget.target = name.transform;
            }
            if (GoScore)
            {
                // The score is shown only on guild promotion maps, prefixed with a localized word,
                // and its follow component is re-enabled each time.
                if (MapParser.Instance.IsGuildPromotionMap)
                {
                    NGUITools.SetActive(GoScore, true);
                    GoScore.text =LanguageManager.GetWord("PlayerDisplay_300") + score;
                    UIFollowTarget uiFollowTarget = GoScore.gameObject.GetComponent<UIFollowTarget>();
                    if (uiFollowTarget)
                    {
                        uiFollowTarget.enabled = true;
                    }
                }
                else
                {
                    NGUITools.SetActive(GoScore, false);
                }
            }


            #endregion
        }

        #endregion

        /// <summary>
        /// Stacks the visible, non-empty labels 20 units apart from y = -20 in the order headline,
        /// guild, love. With the guild label hidden, the headline goes to -20 and the love label to
        /// -40.
        /// </summary>
        private void ChangeObjNamePosition()
        {
            #region Methods

            UILabel[] nameObjs = {
		        GoAtips,
		        GoGuildName,
		        GoLoveName
	        };
            float pos_y = -20;
            foreach (UILabel nameObj in nameObjs)
            {
                if (nameObj && nameObj.gameObject && nameObj.gameObject.activeSelf && !string.IsNullOrEmpty(nameObj.text))
                {
                    nameObj.transform.localPosition = new Vector3(0, pos_y, 0);
                    pos_y -= 20;
                }
            }

            #endregion
        }

		/// <summary>
		/// Looks the id up first as a title and then as a fame record. A title with a nonzero
		/// res_id shows a plain sprite in slot index with its star grid hidden; a title with res_id
		/// 0 hides the whole object; if neither record exists nothing changes and null is returned.
		/// </summary>
		public static UISprite SetTitleInfo(GameObject go, uint titleId, int index = 0)
		{
			#region Methods
			SysTitleVo sysTitleVo = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
			if (sysTitleVo != null && sysTitleVo.res_id != 0)
			{
                go.SetActive(true);
                NGUITools.FindChild(go, index + "/grid").SetActive(false);
                NGUITools.FindChild(go, index + "").SetActive(true);
				UISprite title = NGUITools.FindInChild<UISprite>(go, index + "/image");
				title.enabled = true;
				title.spriteName = sysTitleVo.res_id.ToString();
				title.MakePixelPerfect();
				return title;
			}
			else if(sysTitleVo == null)
			{
                SysfameVo sysfameVo = BaseDataMgr.instance.GetDataById<SysfameVo>(titleId);
                if(sysfameVo != null)
                {
                    go.SetActive(true);
                    NGUITools.FindChild(go, index + "").SetActive(true);
                    UISprite title = NGUITools.FindInChild<UISprite>(go, index + "/image");
                    // Fame sprites come from the TitleIcon atlas and are disabled during siege,
                    // while their star grid still shows.
                    if (MapParser.Instance.IsSiege)
                    {
                        title.enabled = false;
                    }
                    else
                    {
                        title.enabled = true;
                    }
                     
                    title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                    title.spriteName = sysfameVo.res_id.ToString();
                    title.MakePixelPerfect();

                    UIGrid grid = NGUITools.FindInChild<UIGrid>(go, index + "/grid");
                    grid.gameObject.SetActive(true);
                    grid.transform.localPosition = new Vector3(0, sysfameVo.star_height, 0);
                    // Shows the first star items out of three; star 2 turns on item0 and item1 and
                    // hides item2.
                    for (int i = 0; i < 3; i++)
                    {
                        grid.FindChild("item" + i).SetActive(i < sysfameVo.star);
                        grid.FindInChild<UISprite>("item" + i).enabled = (i < sysfameVo.star);
                    }
                    grid.Reposition();
                    return title;
                }
			}
			else
            {
                go.SetActive(false);
                return null;
            }
            return null;
			#endregion
		}

        /// <summary>
        /// 吸血
        /// </summary>
        /// <param name="cutHp"></param>
        /// <returns></returns>
        public ulong BloodSucking(ulong cutHp)
        {
            #region Methods

            // Only weapon special 34 with arguments can drain. s[0] is the chance out of 10000,
            // s[1] the drain rate in ten-thousandths and s[2] the cap. For example, a 5000 hit at
            // s[1] = 2000 gives 1000, which a cap of 800 cuts to 800.
            if (Vo.WeaponSpcID == 34 && Vo.WeaponSpcArg != null)
            {
                int[] s = Vo.WeaponSpcArg;
                if (UnityEngine.Random.Range(0, 10000) < s[0])
                {
                    ulong canSuckHp = (ulong)((float)cutHp * 0.0001f * s[1]);
                    if (canSuckHp > 0)
                    {
                        if (canSuckHp > (ulong)s[2])
                        {
                            canSuckHp = (ulong)s[2];
                        }
                        PlayerVo playerVo = this.GetMeVoByType<PlayerVo>();
                        // Drain is refused, and 0 returned, when the player's HP cannot be
                        // changed. Otherwise HP is raised but never above the maximum, and the
                        // gain is shown overhead.
                        if (playerVo.isNouseHp())
                        {
                            return 0;
                        }
                        playerVo.CurHp += canSuckHp;
                        if (playerVo.CurHp > playerVo.Hp)
                        {
                            playerVo.CurHp = playerVo.Hp;
                        }
                        HeadInfoItemManager.Instance.ShowHeadInfoByTarget(this, HeadInfoItemType.HP, "+" + canSuckHp);
                        return canSuckHp;
                    }
                }
            }
            return 0;

            #endregion
        }

        /// <summary>
        /// 获取技能同步类型
        /// </summary>
        /// <returns></returns>
        public override SkillSynType GetSkillSynType()
        {
            return SkillSynType.Player;
        }

        /// <summary>
        /// Applies or removes a body change and reloads the model from the current position. HP is
        /// multiplied by the new attack ratio when the change starts, and divided by the previous
        /// ratio when it ends.
        /// </summary>
        public virtual void ChangeBody(PlayerVo vo, bool changeBody, int triggerType = -1, uint attackRadio = 1)
        {
            vo.ChangedBody = changeBody;
            vo.ChangedTriggerType = triggerType;
            // The old ratio must be read before it is overwritten, because reverting divides by
            // it; ratio 3 turns 100 HP into 300, and reverting turns it back into 100.
            var old = vo.ChangeAttackRadio;
            vo.ChangeAttackRadio = attackRadio;
            (Controller as ActionControler).StopWalk(true);
            vo.X = Controller.transform.position.x;
            vo.Y = Controller.transform.position.z;
            // Clearing the success flag before SetVo makes the reload treat the model as not yet
            // created.
            isCreatedModeSucced = false;
            SetVo(vo, true);

            if (changeBody && attackRadio > 1)
                vo.CurHp *= attackRadio;
            else if (!changeBody && old > 1)
                vo.CurHp /= old;
        }

        /// <summary>
        /// Rebuilds the model from the current Vo, first stopping movement and saving the
        /// controller's position when a controller exists.
        /// </summary>
        public void ReLoad()
        {
            if (Controller!=null)
            {
                (Controller as ActionControler).StopWalk(true);
                Vo.X = Controller.transform.position.x;
                Vo.Y = Controller.transform.position.z;
            }
            isCreatedModeSucced = false;
            SetVo(Vo, true);
        }

        /// <summary>
        /// 创建头值的位置
        /// </summary>
        /// <returns></returns>
        public virtual GameObject InitNameObj()
        {
            #region Methods

            BoxCollider Collider = BoxCollider;
            if (!GoCloth)
                return null;
            if (Collider == null)
            {
                return null;
            }
            // Height of the top of the model: collider height times the cloth's y scale plus the
            // cloth's y offset. Size 2, scale 1.5 and offset 0 give 3, so "name" sits at 3 and
            // "pivot" at 3.3.
            float clothY = Collider.size.y;
            float topY = clothY * GoCloth.transform.localScale.y + GoCloth.transform.localPosition.y;
            // Reuses existing "name" and "pivot" children and creates them only when missing, so
            // repeated calls just move them.
            GameObject name = NGUITools.FindChild(GoBase, "name");
            if (name == null)
            {
                name = NGUITools.AddChild(GoBase);
                name.name = "name";
            }
            name.transform.localPosition = new Vector3(0, topY, 0);


            GameObject pivot = NGUITools.FindChild(GoBase, "pivot");
            if (pivot == null)
            {
                pivot = NGUITools.AddChild(GoBase);
                pivot.name = "pivot";
            }
            pivot.transform.localPosition = new Vector3(0, topY + 0.3f, 0);
            return name;

            #endregion
        }

        /// <summary>
        /// Maps the y rotation to a direction code in 45-degree sectors, with the first sector only
        /// 22.5 wide. 0–22.5 and 337.5–360 both give 5; 100 degrees falls in 67.5–112.5 and gives
        /// 7. Without a base object the result is 0.
        /// </summary>
        public int GetRealDir()
        {
            #region Methods

            int dir = 0;
            if (GoBase == null)
            {
                return dir;
            }
            float forward = GoBase.transform.localEulerAngles.y;
            int[] arrayDir = { 5, 2, 7, 3, 8, 4, 6, 1, 5 };
            float currentAngle = 0;
            float currAngle = 22.5f;
            for (int i = 0; i < arrayDir.Length; i++)
            {
                if (i != 0)
                {
                    currAngle = 45;
                }
                if (forward >= currentAngle)
                {
                    // currentAngle advances only after a sector starts at or below forward, so
                    // once a match is found every later iteration fails the first check.
                    if (forward < (currentAngle += currAngle))
                    {
                        dir = arrayDir[i];
                    }
                }
            }
            return dir;

            #endregion
        }

        /// <summary>
        /// True when the loaded model's spirit state differs from whether a fight spirit is now
        /// set; for example, isSpirit false with a spirit set gives true. A non-player Vo gives
        /// false.
        /// </summary>
        public bool NeedChangeSpirit
        {
            get
            {
                #region Methods
                if (Vo as PlayerVo != null)
                    return !(isSpirit == ((Vo as PlayerVo).FightSpirit != null));
                else
                    return false;
                #endregion
            }
        }

        protected override void CreateMode(string url)
        {
            #region Methods

            // The normal model is used unless a fight spirit is set and no body change is active.
            // Route 1 loads the spirit model from the monster folders and other routes from the
            // role folders.
            isSpirit = false;
            _modelUrl = url;
            _modelMUrl = Vo.Mapping;
            if (Vo as PlayerVo != null && (Vo as PlayerVo).FightSpirit != null && !(Vo as PlayerVo).ChangedBody)
            {
                isSpirit = true;
                SysFightAwakeVo data = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)(Vo as PlayerVo).FightSpirit.lvl);
                if (data.route == 1)
                {
                    _modelUrl = "Model/Monster/" + data.model + "/Model/" + data.model + ".assetbundle";
                    _modelMUrl = "Model/Monster/" + data.model + "/FBX/Materials/" + data.res + ".assetbundle";
                    
                }
                else
                {
                    _modelUrl = "Model/Role/" + data.model + "/Model/" + data.model + ".assetbundle";
                    _modelMUrl = "Model/Role/" + data.model + "/FBX/Materials/" + data.res + ".assetbundle";
                }
            }
            BatchLoader.LoadUnit(_modelUrl, _modelMUrl, LoadModelCallBack);

            #endregion
        }

        /// <summary>
        /// For a spirit on a route other than 1, the player's own weapon URLs replace the ones
        /// passed in. Route 1 and non-spirit players use the given URLs.
        /// </summary>
        public override void CreateWeapon(string url, string effectUrl)
        {
            isSpiritWeapon = false;
            if (Vo as PlayerVo!=null && (Vo as PlayerVo).FightSpirit!=null && !(Vo as PlayerVo).ChangedBody)
            {
                var data = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)(Vo as PlayerVo).FightSpirit.lvl);
                if (data.route==1)
                {
                    isSpiritWeapon = false;
                }
                else
                {
                    base.CreateWeapon((Vo as PlayerVo).weaponUrl, (Vo as PlayerVo).weaponEffectUrl);
                    return;
                }
            }
            base.CreateWeapon(url, effectUrl);
        }

        /// <summary>
        /// Runs after a model finishes creating, which is when a follower spirit may be spawned.
        /// </summary>
        protected override void CreatedModeSucced()
        {
            CreateFightSpirit();
        }

        public void CreateFightSpirit()
        {
            if (Controller == null)
            {
                return;
            }

            var mePlayerVo = GetMeVoByType<PlayerVo>();
            if (mePlayerVo == null)
                return;
            // A follower is spawned only when the player has a spirit pending.
            var vo = mePlayerVo.NeedCreateFightSpirit;
            if (vo == null)
                return;

            // A false canCreatFight skips exactly one spawn and then re-arms itself, so the next
            // successful model creation spawns the follower.
            if (!Singleton<FightAwakeMode>.Instance.canCreatFight)
            {
                Singleton<FightAwakeMode>.Instance.canCreatFight = true;
                return;
            }

            // At most one spirit follower per master: an existing follower that has a spirit
            // blocks a new one.
            var followFormPlayerVoList = PlayerMgr.instance.getFollowFromByMaster(mePlayerVo.Id);
            var isAlreadyCreate = followFormPlayerVoList.Find(e => e.FightSpirit != null);
            if (isAlreadyCreate != null)
                return;

            var followPlayer = new PlayerVo();

            followPlayer.fightCamp = mePlayerVo.fightCamp;
            followPlayer.campGroup = mePlayerVo.campGroup;
            followPlayer.guildId = mePlayerVo.guildId;
            followPlayer.servId = mePlayerVo.servId;
            followPlayer.Type = 405;
            followPlayer.job = mePlayerVo.job;
            // 只能是负数 和死斗 混战ID主角重复
            followPlayer.Id = SkillController.MinFollowId;
            followPlayer.Name = mePlayerVo.Name;
            followPlayer.Level = mePlayerVo.Level;
            followPlayer.Mapping = mePlayerVo.Mapping;
            followPlayer.WeaponId = mePlayerVo.WeaponId;
            followPlayer.WeaponStar = mePlayerVo.WeaponStar;
            followPlayer.fashionId = mePlayerVo.fashionId;
            followPlayer.FashionStar = mePlayerVo.FashionStar;
            followPlayer.WingId = mePlayerVo.WingId;
            // Combat attributes are copied at full scale and then HP and MP are reset, so the
            // follower starts fresh.
            followPlayer.setAttrWithDiv(mePlayerVo, 1f);
            followPlayer.resetHpMp();
            followPlayer.mapId = MapParser.Instance.MapId;

            // 创建的位置
            float randpos = UnityEngine.Random.Range(1f, 2f);
            float x_pos = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
            x_pos = randpos * x_pos;
            float y_pos = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
            y_pos = randpos * y_pos;
            //跟随随机点
            followPlayer.X = Controller.transform.position.x - x_pos ;
            followPlayer.Y = Controller.transform.position.z - y_pos;
            followPlayer.followMasterId = mePlayerVo.Id;
            followPlayer.damage_per = 1;
			followPlayer.FightSpirit = mePlayerVo.NeedCreateFightSpirit;
            PlayerMgr.instance.addFollow(followPlayer);

            // The spawn effect plays at the follower's position on the master's height.
            EffectMgr.Instance.CreateMainEffect("40000", new Vector3(followPlayer.X, Controller.transform.position.y, followPlayer.Y), true,null,true);
        }

        #endregion
    }
}
