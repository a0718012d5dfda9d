/*
 * Moves a follower model around its master each Update, at most once per 0.01 seconds. Outside the
 * auto-chess fight, if it is 8 or more units away on the ground plane, it jumps to a walkable grid
 * node near the master and hides its effect bone for half a second. Otherwise it plays "uishow"
 * from time to time; within 2.5 units it hovers toward random points around the master while the
 * player stands still, and farther out it glides toward the master.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.module.map;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display;
using System;
using com.game.module.battle;

namespace com.u3d.bases.controller
{
	public class ElfNAiController : MonoBehaviour
	{
		public ElfNVo m_ElfNVo;
		public BaseControler baseControler;
		public ActionMgr m_actionMgr;

		private float radian = 0;
		public float dis = 1.5f;
		private readonly float PI2 = Mathf.PI * 2;
		private float timeInterval;

		UnityEngine.Vector3 targetPos = new UnityEngine.Vector3();
		UnityEngine.Vector3 lastMasterPos = new UnityEngine.Vector3();

		public float moveLerp = 0.8f;

		float Spheretimesum;

		public const float FLY_MAX_DISTANCE = 8.0f;

		//红字时间
		float uishowtime = 10f;
		//精灵正常情况下的随机状态
		float Spheretime = 8.0f;
		//随机球半径
		float Sphereradius = 1.0f;
		//随机球半径
		float Sphered = 2.0f;
		//移动速率
		float sp = 0.04f;
		//到达特殊状态最大距离
		float dispe = 2.5f;
		//特殊状态下精灵死板判断距离
		float disrandom = 2.0f;
		UnityEngine.Animation anim;
		//机械传送特效
		UnityEngine.Transform effect;
		UnityEngine.Vector3 vecrandom = UnityEngine.Vector3.zero;
		/// <summary>
		/// Cancelled on every jump so a pending reshow from an earlier jump cannot run after the
		/// new one.
		/// </summary>
		private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

		private void Update()
		{
			if (anim == null)
			{
				if (baseControler == null || baseControler.Me == null || baseControler.Me.GoBase == null)
					return;
				// The Animation is looked up once and cached; until it exists, Update does
				// nothing.
				anim = baseControler.Me.GoBase.transform.GetComponentInChildren<UnityEngine.Animation>();
			}
			//动作为空 就不赋值 
			if (anim == null)
			{
				return;
			}

			timeInterval += Time.deltaTime;
			if (timeInterval < 0.01f)
			{
				return;
			}
			//重置刷新频率
			timeInterval = 0.0f;

			if (baseControler == null || baseControler.Me == null || baseControler.Me.GoBase == null)
				return;

			if (m_ElfNVo != null && m_ElfNVo.m_MasterDisplay != null
					&& m_ElfNVo.m_MasterDisplay.GoBase != null && m_ElfNVo.m_MasterDisplay.GoCloth != null)
			{
				//所有者位置
				UnityEngine.Vector3 masterpos = m_ElfNVo.m_MasterDisplay.GoBase.transform.position;
				//机械位置
				UnityEngine.Vector3 selfpos = baseControler.Me.GoBase.transform.position;
				//如果机械距离更远,进行传送
				//自走棋特殊处理
				if (!MapParser.Instance.IsZiFuFight)
				{
					// Distance uses this component's transform, while the jump moves Me.GoBase.
					float ax = transform.position.x - masterpos.x;
					float az = transform.position.z - masterpos.z;
					var xielv = Mathf.Sqrt(ax * ax + az * az);
					if (xielv >= FLY_MAX_DISTANCE)
					{
						autoStepHandler.Cancel();
						if (effect == null)
						{
							effect = m_actionMgr.transform.Find(m_ElfNVo.ElfNInfo.bone_path);
						}
						if (effect != null)
						{
							effect.gameObject.SetActive(false);
						}
						// Master position is scaled to grid coordinates, a nearby node is looked
						// up, and the node is scaled back to world space by the inverse factor,
						// keeping the follower's own height; with no node it lands on the master.
						Vector2 startNode = new Vector2(masterpos.x * 1.6070609f, masterpos.z * 1.6070609f);
						Node node = com.game.autoroad.AutoRoad.intance.GetAstar().checkNode(startNode, 4);
						if (node != null)
						{
							UnityEngine.Vector3 pos = new UnityEngine.Vector3(node.x * 0.62225395f, selfpos.y, node.y * 0.62225395f);
							baseControler.Me.GoBase.transform.position = pos;
						}
						else
						{
							baseControler.Me.GoBase.transform.position = masterpos;
						}
						//初始化
						vecrandom = baseControler.Me.GoBase.transform.position;
						if (effect != null)
						{
							//处理闪现效果显示
							GameObject obj = this.gameObject;
							// The captured GameObject is tested so the reshow is skipped if the
							// follower was destroyed during the half second.
							vp_Timer.In(0.5f, delegate ()
							{
								if (effect != null && obj)
								{
									effect.gameObject.SetActive(true);
								}
							}, autoStepHandler);
						}
						return;
					}
				}
				//红字buff
				if (Time.time > uishowtime)
				{
					System.Random rr = new System.Random();
					int tt = rr.Next(10, 30);
					uishowtime = Time.time + tt;
					anim.Stop();
					anim.Play("uishow");
					return;
				}
				else
				{
					// Idle resumes only after "uishow" has finished.
					if (!anim.IsPlaying("uishow"))
					{
						anim.Play("idel");
					}
				}

				//当前随机方法
				UnityEngine.Vector3 mask = masterpos;

				float dislong = UnityEngine.Vector3.Distance(mask, selfpos);

				//判断机械的位置是否距离小于配置距离
				if (dislong <= dispe)
				{
					// While the player walks, the hover timer keeps being pushed 8 seconds ahead
					// and the follower holds still.
					if (com.game.AppMap.Instance.me.Controller == null || (com.game.AppMap.Instance.me.Controller as com.u3d.bases.display.controler.MeControler).IsWalking == true)
					{
						Spheretimesum = Time.time + Spheretime;
						return;
					}

					if (vecrandom == UnityEngine.Vector3.zero || Time.time > Spheretimesum)
					{
						Spheretimesum = Time.time + Spheretime;
						// A unit-sphere direction scaled by 1 to 2 gives an offset 1 to 2 units
						// long, with its height flipped to be non-negative.
						vecrandom = UnityEngine.Random.onUnitSphere * Sphereradius;
						vecrandom = vecrandom * UnityEngine.Random.Range(Sphereradius, Sphered);
						vecrandom.y = vecrandom.y > 0 ? vecrandom.y : -1 * vecrandom.y;

						UnityEngine.Vector3 vecvv = vecrandom;
						if (vecvv != UnityEngine.Vector3.zero)
						{
							UnityEngine.Vector2 vs2 = new UnityEngine.Vector2(vecrandom.x, vecrandom.z);
							UnityEngine.Vector2 vvs2 = new UnityEngine.Vector2(vecvv.x, vecvv.z);
							// vvs2 holds the first sample, so the loop always runs at least once
							// and resamples until the new offset lies at least 2 units from it on
							// the ground plane.
							while (UnityEngine.Vector2.Distance(vs2, vvs2) < disrandom)
							{
								vecrandom = UnityEngine.Random.onUnitSphere * Sphereradius;
								vecrandom = vecrandom * UnityEngine.Random.Range(Sphereradius, Sphered);
								vecrandom.y = vecrandom.y > 0 ? vecrandom.y : -1 * vecrandom.y;

								vs2.x = vecrandom.x;
								vs2.y = vecrandom.z;
							}

						}

						// The offset is taken around the master, so hover points follow the
						// master's position.
						vecrandom = vecrandom + mask;


						UnityEngine.Vector3 mmmp = vecrandom;
						mmmp.y = selfpos.y;

						// Faces the target at its own height, before the target's height is
						// replaced by a random 1 to 2 units.
						this.baseControler.Me.Controller.transform.LookAt(mmmp);

						this.vecrandom.y = UnityEngine.Random.Range(1.0f, 2.0f);

					}

					if (UnityEngine.Vector3.Distance(vecrandom, selfpos) <= 0.1f)
					{
						return;
					}

					// Moves a fixed 0.04 units per passing Update, stopping within 0.1 units of
					// the target.
					baseControler.Me.GoBase.transform.position = UnityEngine.Vector3.MoveTowards(selfpos, vecrandom, sp);
				}
				else
				{
					//机械向所有者走动
					mask.y = selfpos.y;
					// Faces the master at its own height and closes a moveLerp × deltaTime
					// fraction of the gap, about 0.8 × 0.016 ≈ 1.3% per frame at 60 fps.
					this.baseControler.Me.Controller.transform.LookAt(mask);
					baseControler.Me.GoBase.transform.position = UnityEngine.Vector3.Lerp(
							   selfpos, mask, moveLerp * UnityEngine.Time.deltaTime);

					// Keeps the hover target at the current position, so after coming back into
					// range it stays put until the hover timer picks a new point.
					vecrandom = selfpos;
				}
			}
		}

	}


}
