/*
 * Drives one on-screen game entity each frame and owns its head-up display objects, controller
 * components, buff effects and death sequence. Update runs Execute only while the bound display is
 * in use; Execute calls the overridable Move, Render and Logic hooks, then resizes and fades the
 * foot shadow. Buff effects are requested from EffectMgr and stored in buffEffDic only when the
 * load callback LoadBuffEffect runs. Dispose destroys the HUD objects and controllers, while
 * AddMonCacheDispose only hides the HUD objects and clears the buff effects. DoDeath handles
 * reporting, buffs and pets by entity type, then usually starts the StartDeath coroutine, which
 * can chain DeathFloating and DeathFloatEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Com.Game.Module.Buff;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using PCustomDataType;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.u3d.bases.display.controler
{
	public class BaseControler : MonoBehaviour
	{
		#region Controller

		/// <summary>
		/// Dispose destroys these controller components, except ActionEventController, which it
		/// only sets to null.
		/// </summary>
		public AiControllerBase AiController;
		public ActionEventController ActionEventController;	//动作控件容器
		public AttackControllerBase AttackController;
		public BeAttackedControllerBase BeAttackedController;
		public com.u3d.bases.controller.DeathController DeathController;
		public GameObject GoBossMsg;
		public GameObject GoGTH;
		public GameObject GoLifeTime;
		public GameObject GoHealth;
		public GameObject GoHeadInfo;
		public GameObject GoNumber;
		public GameObject GoDeath;
		[NonSerialized]
		public Transform MeTransform;
		public MoveControllerBase MoveController;
		public com.u3d.bases.controller.SkillController SkillController;
		public PassiveSkillController passiveSkillController;
		public TrumpTalentSkillController trumpSkillController;
		private GameObject _goHp;
		private GameObject _goName;
		private GameObject _goTitle;
		public GameObject VertigoEffect;
		public GameObject SilentEffect;
		private float _vertigoTime = -1;	//眩晕持续时间
		private float _silentTime = -1;		//沉默持续时间
		private ActionMgr _actionMgr;

		public bool bStiff = false; //是否进入僵直状态
		public float StiffEndTime = 0;//僵直结束时间
		public float StiffProtectEndTime = 0;//僵直保护结束时间
		public ActionDisplay killer;//击杀者
		//Buff效果prefab
		private Dictionary<uint, GameObject> buffEffDic = new Dictionary<uint, GameObject>();
		//闪烁隐身透明度
		protected float curAlpha = 1f;
		/// <summary>
		/// ClearAlpha resets this to 1, which is fully opaque.
		/// </summary>
		public float CurAlpha
		{
			get { return curAlpha; }
		}

		public void ClearAlpha()
		{
			curAlpha = 1.0f;
		}

		public ActionMgr ACTControler
		{
			get
			{
				// The first access searches children, including inactive ones, and caches the
				// first ActionMgr found. If none exists, the field stays null and the search
				// repeats on every access.
				if (_actionMgr == null)
				{
					ActionMgr[] comps = GetComponentsInChildren<ActionMgr>(true);
					if (comps != null && comps.Length > 0)
					{
						_actionMgr = comps[0];
					}
				}
				return _actionMgr;
			}
			set
			{
				_actionMgr = value;
			}
		}
		#endregion

		private BaseDisplay _me;

		public BaseDisplay Me
		{
			get { return _me; }
			set { _me = value; }
		}

		/// <summary>
		/// OnDisable and OnEnable copy this component's enabled state onto the bound display.
		/// </summary>
		void OnDisable()
		{
			if (Me != null)
			{
				Me.Enable = false;
			}
		}

		void OnEnable()
		{
			if (Me != null)
			{
				Me.Enable = true;
			}
		}

		/// <summary>
		/// False until Me is assigned, so Update does nothing for an unbound controller.
		/// </summary>
		protected bool IsUsing
		{
			get
			{
				return Me != null && Me.IsUsing;
			}
		}

		/// <summary>
		/// 角色名称box
		/// </summary>
		public GameObject GoName
		{
			get { return _goName; }
			set { _goName = value; }
		}

		public GameObject GoTitle
		{
			set { _goTitle = value; }
		}

		private GameObject _goNpcNum;

		public GameObject GoNpcNum
		{
			get { return _goNpcNum; }
			set { _goNpcNum = value; }
		}

		public void SetGoNameVisible(bool val)
		{
			if (GoName != null)
			{
				// On maps where MapParser reports IsLuanDou or IsKingWarFinals, names of everyone
				// except the local player are hidden, whatever val asks for.
				if( (MapParser.Instance.IsLuanDou || MapParser.Instance.IsKingWarFinals) && Me.GetVo() != MeVo.instance)
				{
					GoName.SetActive( false );
					return;
				}


				// A name is never shown while the body object is inactive in the hierarchy.
				if (!Me.GoBase.activeInHierarchy)
					val = false;
				GoName.SetActive(val);
			}
		}

		/// <summary>
		/// 角色血条box
		/// </summary>
		public GameObject GoHp
		{
			get { return _goHp; }
			set { _goHp = value; }
		}

		public T GetMeByType<T>() where T : BaseDisplay
		{
			// Returns null when Me is not of type T.
			return Me as T;
		}

		public virtual void MoveTo(float x, float y, MoveEndCallback callback = null, bool isLookAt = false)
		{

		}

		//-----------------------------update------------------------
		// 每一帧执行
		void Update()
		{
			if (IsUsing)
			{
				Execute();
			}
		}


		
		/// <summary>
		/// 每一帧执行
		/// </summary>
		protected virtual void Execute()
        {
            // Runs in this fixed order each frame: Move, then Render, then Logic, then the shadow
            // update.
            Move();
            Render();
            Logic();

			//刷新本体影子
			if (Me.GoCloth != null && Me._footShadowGameObject != null)
			{
				// Shadow size and alpha both shrink with the body's height. For example, cloth y =
				// 2.5 gives a divisor of 1 + 2.5*0.4 = 2, so the shadow has half its base scale
				// and alpha 0.5. At y = 0 the shadow is full size and opaque.
				Vector3 cloth_pos = Me.GoCloth.transform.localPosition;
				Me._footShadowGameObject.transform.localScale = new Vector3(
					Me._footShadowScaleX   / (1+cloth_pos.y*0.4f), Me._footShadowScaleY / (1+cloth_pos.y*0.4f), 1f);
				var color = Me._footShadowSpriteRender.color;
				color.a = 1f / (1 + cloth_pos.y * 0.4f);
				Me._footShadowSpriteRender.color = color;
			}
        }


        /// <summary>
		/// 每帧执行，用于顺滑角色移动
		/// </summary>
		protected virtual void Move()
		{
		}

		/// <summary>
		/// 刷新每帧的位置 
		/// </summary>
		protected virtual void Render()
		{
			if (Me.GoCloth == null)
			{
				return;
			}
		}

		/// <summary>
		/// 逻辑执行
		/// </summary>
		protected virtual void Logic()
		{

		}

		/// <summary>
		/// Reads the level-1 buff config. An effect value of 0 means the buff has no visual, so the
		/// config is returned without touching buffEffDic.
		/// </summary>
		public SysBuffVo SetBuffEffect(uint buffID, bool state, bool clear = true)
		{
			SysBuffVo buffvo = null;
			buffvo = BaseDataMgr.instance.GetSysBuffVo(buffID, 1);
			if (buffvo.effect == 0)
			{
				return buffvo;
			}

			if (state)		// 特效开启
			{
				// An effect that is already loaded is reused: only its visibility is refreshed,
				// hidden while the role is hidden or cannot be found.
				if (buffEffDic.ContainsKey(buffID))
				{
					BaseRoleVo bvo = Me.GetMeVoByType<BaseRoleVo>();
					bool isHide = bvo != null && (bvo.isHide()||Me.NoBeFind);
					buffEffDic[buffID].SetActive(!isHide);
				}
				else
				{
					GameObject body = Me.GoCloth;
					ActionDisplay actionDisplay = GetMeByType<ActionDisplay>();

					float yOffset;
					// Chooses where the effect sits on the collider, scaled by the cloth's Y
					// scale: 3 is the bottom + 0.1, 2 is the centre, anything else is the top +
					// 0.1. For example, with center.y 1, size.y 2 and scale 1.5: case 3 gives 0.1,
					// case 2 gives 1.5, and the default gives 3.1.
					switch (buffvo.eff_position)
					{
						case 3:
							yOffset =
								(actionDisplay.BoxCollider.center.y - actionDisplay.BoxCollider.size.y / 2)*
								actionDisplay.GoCloth.transform.localScale.y + 0.1f;
							break;
						case 2:
							yOffset=actionDisplay.BoxCollider.center.y*actionDisplay.GoCloth.transform.localScale.y;
							break;
						default:
							yOffset =
								(actionDisplay.BoxCollider.center.y + actionDisplay.BoxCollider.size.y / 2) *
								actionDisplay.GoCloth.transform.localScale.y + 0.1f;
							break;
					}

					Vector3 offset = new Vector3(0, yOffset, 0);

					// Loading is asynchronous. The lambda captures buffID, and the dictionary has
					// no entry until LoadBuffEffect runs, so a second call before the load
					// finishes requests another effect.
					EffectMgr.Instance.CreateMainFollowEffect(buffvo.effect.ToString(), body, offset, false, null,
						(GameObject obj) => LoadBuffEffect(obj, buffID), true, false, !buffvo.can_turn);
				}
			}
			else	// 特效关闭
			{
				if (buffEffDic.ContainsKey(buffID))
				{
					// With clear, the effect is destroyed and its entry removed. Without clear,
					// the effect is only deactivated, and the entry stays so a later state=true
					// call can reactivate it.
					if (clear)
					{
						if (buffEffDic[buffID] != null)
						{
							buffEffDic[buffID].GetComponent<EffectControler>().Clear(true);
						}
						buffEffDic.Remove(buffID);
					}
					else
					{
						buffEffDic[buffID].SetActive(false);
					}
				}
			}
			return buffvo;

		}

		public void LoadBuffEffect(GameObject obj, uint buffID)
		{
			// Clears any effect already stored for this buff, so at most one effect per buff ID
			// stays in the dictionary.
			if (buffEffDic.ContainsKey(buffID))
			{
				if (buffEffDic[buffID] != null)
				{
					var eff = buffEffDic[buffID].GetComponent<EffectControler>();
					if (eff != null)
					{
						eff.Clear(true);
					}
				}
				buffEffDic.Remove(buffID);
			}

			BaseRoleVo bvo = Me.GetMeVoByType<BaseRoleVo>();
			// The loaded object is thrown away if this controller was disposed, or if the buff
			// left the role while the effect was loading.
			if (isDisposed || bvo.GetBuffForBuffId(buffID) == null)
			{
				EffectControler ctrl = obj.GetComponent<EffectControler>();
				if (ctrl != null)
				{
					ctrl.Clear(true);
				}
				return;
			}

			buffEffDic.Add(buffID, obj);

			bool isHide = bvo != null && (bvo.isHide() || Me.NoBeFind);
			if (isHide)
			{
				obj.SetActive(false);
			}
		}

		/// <summary>
		/// Re-requests an effect for each buff the role currently has. Loaded effects only get
		/// their visibility refreshed, and missing ones are spawned.
		/// </summary>
		public void ShowBuffEffect()
		{
			BaseRoleVo vo = Me.GetMeVoByType<BaseRoleVo>();
			if (vo == null)
			{
				return;
			}
			List<BuffData> buffs = vo.Buffer;
			for (int i = 0; i < buffs.Count; i++)
			{
				SetBuffEffect(buffs[i].id, true);
			}
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		void OnDestroy()
		{
			// Disposes the display only when this controller's own Dispose has not already run.
			if (!isDisposed && Me != null)
			{
				Me.Dispose();
			}
		}

		/// <summary>
		/// Set by Dispose and checked by LoadBuffEffect, so effects that finish loading after
		/// disposal are cleared rather than stored.
		/// </summary>
		private bool isDisposed = false;

		public virtual void Dispose()
		{
			isDisposed = true;
			if (_goName != null)
			{
				Destroy(_goName);
			}
			if (_goTitle != null)
			{
				Destroy(_goTitle);
			}
			if (GoNumber != null)
			{
				Destroy(GoNumber);
			}
			if (GoBossMsg != null)
			{
				Destroy(GoBossMsg);
			}
			if (GoGTH != null)
			{
				Destroy(GoGTH);
			}
			if (GoHealth != null)
			{
				Destroy(GoHealth);
			}
			if (_goHp != null)
			{
				Destroy(_goHp);
			}
			if (GoDeath != null)
			{
				Destroy(GoDeath);
			}
			if (GoLifeTime != null)
			{
				Destroy(GoLifeTime);
			}
			if (GoHeadInfo != null)
			{
				Destroy(GoHeadInfo);
			}

			DisposeBuffEffect();
			if (AiController != null)
			{
				Destroy(this.AiController);
			}
			if (AttackController != null)
			{
				Destroy(this.AttackController);
			}
			if (BeAttackedController != null)
			{
				Destroy(this.BeAttackedController);
			}
			if (MoveController != null)
			{
				Destroy(this.MoveController);
			}
			if (SkillController != null)
			{
				Destroy(this.SkillController);
			}
			if (trumpSkillController != null)
			{
				Destroy(this.trumpSkillController);
			}
			if (_actionMgr != null)
			{
				// Uses the cached field rather than ACTControler, so this does not trigger a child
				// search.
				Destroy(this._actionMgr);
			}
			if (ActionEventController != null)
			{
                ActionEventController = null;
			}
			if (DeathController != null)
			{
				Destroy(this.DeathController);
			}
			killer = null;
		}

		/// <summary>
		/// Unlike Dispose, this hides the HUD objects instead of destroying them and keeps all
		/// controller components, clearing only the buff effects and the killer reference.
		/// </summary>
		public void AddMonCacheDispose()
		{
			if (_goName != null)
			{
				_goName.SetActive(false);
			}
			if (_goTitle != null)
			{
				_goTitle.SetActive(false);
			}
			if (GoNumber != null)
			{
				GoNumber.SetActive(false);
			}
			if (GoBossMsg != null)
			{
				GoBossMsg.SetActive(false);
			}
			if (GoGTH != null)
			{
				GoGTH.SetActive(false);
			}
			if (GoHealth != null)
			{
				GoHealth.SetActive(false);
			}
			if (_goHp != null)
			{
				_goHp.SetActive(false);
			}
			if (GoDeath != null)
			{
				GoDeath.SetActive(false);
			}
			if (GoLifeTime != null)
			{
				GoLifeTime.SetActive(false);
			}
			if (GoHeadInfo != null)
			{
				GoHeadInfo.SetActive(false);
			}

			DisposeBuffEffect();
			killer = null;
		}

		/// <summary>
		/// Clears each live effect through its EffectControler, then empties the dictionary even
		/// for entries whose objects were already gone.
		/// </summary>
		public void DisposeBuffEffect()
		{
			foreach (GameObject obj in buffEffDic.Values)
			{
				if (obj != null)
				{
					EffectControler ctrl = obj.GetComponent<EffectControler>();
					if (ctrl != null)
					{
						ctrl.Clear(true);
					}
				}
			}

			buffEffDic.Clear();
		}

		public void DisposeHudView()
		{
			// The local player keeps its name and HP objects. That is the player-type entity whose
			// Id matches MeVo.instance.
			if(Me.GetVo().Type==EntityType.EntityType_Player && MeVo.instance.Id==Me.GetVo().Id)
			{
				return;
			}

			if (_goName != null)
			{
				Destroy(_goName);
			}
			if (_goHp != null)
			{
				Destroy(_goHp);
			}
		}
		/// <summary>       
		/// 死亡   
		/// </summary>  
		public void DoDeath()
		{
			if (Me.GetVo().Type == EntityType.EntityType_Monster)
			{
				if (Me.GetVo().ModelID == "300002")
				{
					try
					{
						SoundMgr.Instance.PlayUIAudio("3021", 0);
					}
					catch
					{
					}
				}

                // The death position on the horizontal x/z plane, scaled by a fixed factor and
                // truncated to uint, is sent with MonsterDeath.
                uint x = (uint)(this.transform.position.x * 1.6070609f);
                uint y = (uint)(this.transform.position.z * 1.6070609f);
                
                List<PKeyValue64> deadElementsList = new List<PKeyValue64>();
                if (AppMap.Instance.me != null)
                {
                    // Collects each local player's pet Id and current HP, walking the list
                    // backwards, for the MonsterDeath report.
                    for (int i = AppMap.Instance.me.PetList.Count - 1; i > -1; i--)
                    {
                        var pet = AppMap.Instance.me.PetList[i];
                        if (pet != null)
                        {
                            PKeyValue64 deadElements = new PKeyValue64();
                            deadElements.key =(uint)pet.GetVo().Id;
                            deadElements.val = (pet.GetVo() as TrumpVo).CurHp;
                            deadElementsList.Add(deadElements);
                        }
                    }
                }

				var monsterVo = Me.GetMeVoByType<MonsterVo>();
				//关闭身上绑定的BUFF
				Singleton<BuffMode>.Instance.RemoveAllBuff(Me as ActionDisplay, Singleton<BuffMode>.Instance.BUFF_ALL);
			
				// The boom config must have exactly 7 comma-separated integers. Fields 0 and 2–6
				// are parsed as integers, and int.Parse throws on a non-numeric value. Field 0 is
				// the chance out of 10000, field 1 is the effect passed to CreateMainEffect, and
				// fields 2, 3, 5 and 6 are divided by 1000.
				var boomArray = StringUtils.GetValueListFromString(monsterVo.MonsterVO.boom, ',');
				if (boomArray != null && boomArray.Length == 7)
				{
					int chance = int.Parse(boomArray[0]);
					int random = UnityEngine.Random.Range(0, 10000);
					// Range(0, 10000) yields 0–9999, so for example chance 5000 triggers on 5001
					// of the 10000 values.
					if (random <= chance)
					{
						Vector3 sourcePositon = transform.position;
						float duration = int.Parse(boomArray[2]) / 1000f;
						float radius = int.Parse(boomArray[3]) / 1000f;
						int blood = int.Parse(boomArray[4]);
						float knockback = int.Parse(boomArray[5]) / 1000f;
						float knockbackTime = int.Parse(boomArray[6])/1000f;
						EffectMgr.Instance.CreateMainEffect(boomArray[1], sourcePositon, true, null,true, 0, 0, (GameObject obj)=>
						{
							if (obj != null)
							{
								EffectControler eff = obj.GetComponent<EffectControler>();
								if (eff != null)
								{
									eff.Effect.SkillController = AppMap.Instance.me.Controller.SkillController;
								}
							}
							
						});

						// After the delay, only the local player is tested, against the death
						// position captured earlier, so the monster moving or being removed does
						// not change the hit area.
						vp_Timer.In(duration, delegate
						{
							if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
							{
								Vector3 hitPostion = AppMap.Instance.me.Controller.transform.position;
								Vector3 direction = hitPostion - sourcePositon;
								if (direction.magnitude <= radius)
								{
									//减血
									if (MeVo.instance.CurHp >= (ulong)blood)
									{
										MeVo.instance.CurHp -= (ulong)blood;
									}
									else
									{
										MeVo.instance.CurHp = 0;
									}
									//广播角色血量的改变
									if (MapParser.Instance.NeedSyn)
									    Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, (uint)blood);

									//死亡
									if (MeVo.instance.CurHp == 0)
									{
										ActionVo action = new ActionVo();
										action.ActionType = "death";
										AppMap.Instance.me.Controller.AttackController.AddAttackList(action, true);
									}
									else
									{
										AppMap.Instance.me.Controller.AiController.AddHudView(false, false, false, false, blood,	(long)MeVo.instance.CurHp, Color.yellow, false);
										Effect effect = new Effect() { URL = "Effect/Skill/401141.assetbundle", Offset = new Vector3(0, 0.55f, 0), Target = AppMap.Instance.me.GoBase, Zoom = 1f, EulerAngles = Vector3.zero,  NeedCache = true};
										EffectMgr.Instance.CreateSkillEffect(effect);
									    AppMap.Instance.me.StartShowModelBeAttackedEffect();
									}
									//击飞
									if (knockback > 0)
									{
										var beAttack = AppMap.Instance.me.Controller.BeAttackedController as PlayerBeAttackedController;
										if (beAttack != null)
										{
											// Pushes the player away from the death point by
											// knockback units over knockbackTime seconds. If the
											// player stands exactly on that point, the direction
											// is zero and no push happens.
											Vector3 knockbackPosition = hitPostion+ direction.normalized*knockback;
											beAttack.MoveTo(knockbackTime, knockbackPosition);
										}
									}
								}
							}
						});
					}
				}

				// An expiring monster that still has HP is reported with the value 2 and set to 0
				// HP, then continues into StartDeath.
				if (monsterVo.MonsterVO.expire > 0 && monsterVo.CurHp > 0)
				{
					Singleton<MapMode>.Instance.MonsterDeath((uint )Me.GetVo().Id,2, x, y, ((MonsterAiController)AiController).GetDropItems(),deadElementsList);
					monsterVo.CurHp = 0;
				}
				else
				{
					if (monsterVo.MonsterVO.type == 6 /*BOSS*/ && monsterVo.CurHp > 0)
					{
						// Makes the animation keep playing even when it is off screen.
						ACTControler.SetCullingType(AnimationCullingType.AlwaysAnimate);
						Singleton<MapMode>.Instance.MonsterDeath((uint)Me.GetVo().Id, 2, x, y, ((MonsterAiController)AiController).GetDropItems(), deadElementsList);
						GetMeByType<MonsterDisplay>().HpViewDispose();
						monsterVo.CurHp = 0;
						DoFadeOut();
						// A boss that still has HP skips StartDeath entirely: it hides its HP view
						// and fades out instead.
						return;
					}
					else
					{
                        //怪物死亡时把怪物头顶UI去掉
						GetMeByType<MonsterDisplay>().HideMonsterNickName();

                        Singleton<MapMode>.Instance.MonsterDeath((uint)Me.GetVo().Id,1, x, y, ((MonsterAiController)AiController).GetDropItems(), deadElementsList);
                    }
				}
			}
			else if( Me.GetVo().Type == EntityType.EntityType_Player )
			{
				PlayerDisplay player = Me as PlayerDisplay;
				// A player in a changed body does not die here. Both branches either hand the
				// death to the pet's skill controller or revert the body, and both return before
				// StartDeath.
				if (Me.GetVo().ChangedBody && player.ChangeBodyPet != null)
				{
					PetDisplay pet= player.ChangeBodyPet;
					pet.Controller.trumpSkillController.DoMyChangeBody();
					return;
				}
				else if(Me.GetVo().ChangedBody && Me.GetVo().ChangedTargetType != (int)EntityType.EntityType_None)
				{
					DisplayCreater.SetMeVoNoChange(Me.GetMeVoByType<PlayerVo>(), null);
					AppMap.Instance.me.ChangeBody(Me.GetMeVoByType<PlayerVo>(), false,-1,1);
					return;
				}
				else if (MapParser.Instance.MapVo.type == MapType.MAP_FIGHT_STATUS && (MapParser.Instance.MapVo.subtype == MapType.MAP_WUSHUANG || MapParser.Instance.MapVo.subtype == MapType.MAP_WUSHI))
				{
				     //武双与武试地图不做任何操作
				}
				else
				{
					foreach (PetDisplay pd in ((PlayerDisplay)Me).PetList)
					{
						Singleton<MapControl>.Instance.DoPetDeath(pd);
					}
				}
				//关闭身上绑定的BUFF
				Singleton<BuffMode>.Instance.RemoveAllBuff(Me as PlayerDisplay, Singleton<BuffMode>.Instance.BUFF_ALL);
				//清除死亡复活特效
				EffectMgr.Instance.Clear(SkillController);
				
			    PlayerVo playerVo = Me.GetMeVoByType<PlayerVo>();
			    // Clears every state flag bit on death.
			    playerVo.StateFlag = 0;
			}
			// Reached by every monster except the boss fade-out path, and by players that were not
			// in a changed body.
			StartCoroutine(StartDeath());
		}
		
		/// <summary>
		/// 死亡淡出效果
		/// </summary>
		public void DoFadeOut()
		{
			// Fades the body to alpha 0 over 1.2 s, then removes the monster 1.3 s later, just
			// after the fade has finished.
			iTween.FadeTo(Me.GoBase, 0, 1.2f);
			vp_Timer.In(1.3f, delegate { Singleton<MonsterMgr>.Instance.RemoveMonster(Me.GetVo().Id.ToString(CultureInfo.InvariantCulture)); });
		}

 		/// <summary>
 		/// Plays the die clip while moving the body backwards along its forward axis at param*0.5
 		/// per second and simulating a hop: upward speed starts at 3 and gravity is 20. With that
 		/// speed the body rises for about 0.15 s to roughly 0.2 units before falling.
 		/// </summary>
 		IEnumerator DeathFloatEnd(float param)
		{
			if (Me == null || Me.GoCloth == null)
			{
				yield break;
			}

			Vector3 position = Me.GoCloth.transform.localPosition;
			if (ACTControler != null && Me.GoCloth != null && Me.GoBase != null)
			{
				position.y = 0;
				Me.GoCloth.transform.localPosition = position;

				ACTControler.SetImmediately("die");
				float time = ACTControler.CurrAnimationLength();

				float starTime = Time.time;
				float speed = 3;
				const float g = 20f;  // 重力加速度
				while (Time.time - starTime < time && Me.GoBase != null)
				{
					Transform tr = Me.GoBase.transform;
					Vector3 pos = tr.localPosition;
					pos -= tr.forward*param*0.5f*Time.deltaTime;
					pos += tr.up*Time.deltaTime*speed;

					speed -= g*Time.deltaTime;
					if (pos.y < 0)
					{
						// Setting starTime to 0 makes Time.time - starTime equal the time since
						// startup, which ends the loop once that exceeds the clip length.
						starTime = 0;
						pos.y = 0;
					}
					tr.localPosition = pos;
					yield return 0;
				}

				// Grounds the body in case the loop ended on time or clip length while it was
				// still in the air.
				if (Me.GoBase != null)
				{
					Vector3 pos = Me.GoBase.transform.localPosition;
					pos.y = 0;
					Me.GoBase.transform.localPosition = pos;
				}
			}
			//将动作状态设置成死亡
			if (Me.GoCloth != null && ACTControler != null)
			{
				// Only after the hop does the action state become DEATH and the shadow disappear.
				ACTControler.SetState(ActionState.DEATH);
				Me.ShowFootShadow(false);
				yield return 0;
			}
		}

		IEnumerator StartDeath()
		{
			//保存临时状态，便于特殊处理
			int tempState = ACTControler.State;
			//清除死亡复活特效
			EffectMgr.Instance.Clear(SkillController);
			// Forces the idle animation before the death handling below.
			ACTControler.SetImmediately("idel");

			if (Me.GetVo().Type == EntityType.EntityType_Monster)
			{
				ACTControler.SetCullingType(AnimationCullingType.AlwaysAnimate);
				MonsterVo vo = Me.GetMeVoByType<MonsterVo>();
			    if (vo.MonsterVO.death_type == 1)
			    {
			        // Waits for MoveController.DeathFloating to finish. DeathFloatEnd is started
			        // as a separate coroutine from its callback, so it is not waited on here.
			        yield return StartCoroutine(MoveController.DeathFloating(param => StartCoroutine(DeathFloatEnd(param))));
                }
			    else
			    {
                    ACTControler.SetState(ActionState.DEATH);
                    Me.ShowFootShadow(false);
                }
				
			} else//玩家及其他角色
			{
				// Players and all other non-monster entities switch straight to DEATH with no
				// float.
				ACTControler.SetState(ActionState.DEATH);
				Me.ShowFootShadow(false);
			}
		}
	}
}
