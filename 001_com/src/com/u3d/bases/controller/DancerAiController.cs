/*
 * Drives a dancer companion that follows its master. Every 0.5 s Update checks the 3D distance to
 * the master. At 5 or more the dancer runs toward the master. If the local player is below full
 * HP, it idles and tries a skill. Otherwise it idles for a while, then plays its "show" animation
 * with the foot shadow hidden. Separately, a flat distance of 8 or more teleports it beside the
 * master through ReturnToMaster. Start must run first to set _master and _skillController, and the
 * isIdle and isShow flags stop animations from restarting on every tick.
 */
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;
using XLua;

namespace com.u3d.bases.controller
{
	[Hotfix]
	public class DancerAiController : AiControllerBase
	{
		public DancerVo dancerVo;

		public BaseControler baseControler;

		private SkillController _skillController;

		/// <summary>
		/// -1 lets any learned skill slot be chosen; nothing here changes it.
		/// </summary>
		private int _chooseIndex = -1;

		public ActionMgr actionMgr;

		public ActionControler ActionController;

		public bool Move;

		private float timeInterval;

		private float _curSyncTime;

		private const float ELF_POSITION_SYNC_INTERVAL = 0.5f;

		private PlayerVo _dancerVo;

		private DancerVo _meVo;

		private PlayerVo _masterVo;

		private bool _isMyDancer;

		public const float FLY_MAX_DISTANCE = 8f;

		private Transform _master;

		private float _waitTime;

		private int _currentMapType;

		/// <summary>
		/// cdTime is when the last skill was picked, and cd is that skill's cooldown in
		/// milliseconds; all slots share this one cooldown.
		/// </summary>
		private float cdTime;

		private float cd;

		/// <summary>
		/// Counts 0.5 s ticks spent idle near the master; moving or trying skills resets it.
		/// </summary>
		private float danceTime;

		private float timer;

		private bool isShow;

		private bool isIdle;

		private com.u3d.bases.display.DancerDisplay dancerDisplay => ActionController.Me as com.u3d.bases.display.DancerDisplay;

		private void Start()
		{
			ActionController.ACTControler.InitAnimation("100001");
			if (dancerVo.MasterDisplay != null && dancerVo.MasterDisplay.GoBase != null)
			{
				_master = dancerVo.MasterDisplay.GoBase.transform;
			}
			_isMyDancer = dancerVo.MasterVo is MeVo;
			_skillController = MeController.SkillController;
		}

		public void SetMoveSpeed(uint speed)
		{
			if (ActionController != null)
			{
				ActionController.MoveSpeed = (int)speed;
			}
		}

		private void Update()
		{
			// Nothing runs until Start has found the master's transform.
			if (_master == null)
			{
				return;
			}
			timeInterval += Time.deltaTime;
			if (timeInterval < 0.01f)
			{
				return;
			}
			if (Time.time >= _curSyncTime)
			{
				_curSyncTime = Time.time + 0.5f;
				if (dancerVo.MasterDisplay != null && dancerVo.MasterDisplay.GoBase != null)
				{
					float num3 = Vector3.Distance(base.transform.position, dancerVo.MasterDisplay.GoBase.transform.position);
					if (num3 >= 5f)
					{
						danceTime = 0f;
						dancerDisplay.ClearDancerTarget();
						Move = true;
						ActionController.MoveTo(dancerVo.MasterDisplay.GoBase.transform.position.x, dancerVo.MasterDisplay.GoBase.transform.position.z);
						ActionController.ACTControler.SetImmediately("run");
						HiddenFootShadow(IsHidden: false);
						isShow = false;
						isIdle = false;
					}
					else if (MeVo.instance.CurHp < MeVo.instance.Hp)
					{
						if (!isIdle)
						{
							ActionController.ACTControler.SetImmediately("idel");
							isIdle = true;
						}
						DoUseSkillToTarget();
					}
					else
					{
						dancerDisplay.attackMasterDisplay = null;
						dancerDisplay.masterAttackDisplay = null;
						Move = false;
						// danceTime rises by one per tick, so the dancer idles for 11 ticks (about
						// 5.5 s) before the show starts.
						if (danceTime <= 10f)
						{
							if (!isIdle)
							{
								ActionController.ACTControler.SetImmediately("idel");
								HiddenFootShadow(IsHidden: false);
								isIdle = true;
							}
							isShow = false;
							danceTime += 1f;
						}
						else
						{
							if (!isShow)
							{
								ActionController.ACTControler.SetImmediately("show");
								HiddenFootShadow(IsHidden: true);
								isShow = true;
								timer = 0f;
							}
							else
							{
								// timer advances by the sync interval. The shadow returns 2 s
								// before the clip ends, and isShow clears at the clip's end, so
								// the next tick starts the show again.
								timer += 0.5f;
								if (timer >= actionMgr.gameObject.GetComponent<Animation>().GetClip("show").length - 2f)
								{
									HiddenFootShadow(IsHidden: false);
								}
								if (timer >= actionMgr.gameObject.GetComponent<Animation>().GetClip("show").length)
								{
									isShow = false;
								}
							}
							isIdle = false;
						}
					}
				}
				Vector3 position3 = base.transform.position;
				float x = position3.x;
				Vector3 position4 = _master.position;
				float num4 = x - position4.x;
				Vector3 position5 = base.transform.position;
				float z = position5.z;
				Vector3 position6 = _master.position;
				float num5 = z - position6.z;
				// Horizontal distance on X and Z only, checked after every branch above.
				float num6 = Mathf.Sqrt(num4 * num4 + num5 * num5);
				if (num6 >= 8f)
				{
					ReturnToMaster();
				}
			}
		}

		public void HiddenFootShadow(bool IsHidden)
		{
			GameObject gameObject = NGUITools.FindChild(base.gameObject, "FootShadow(Clone)");
			if (gameObject != null)
			{
				gameObject.SetActive(!IsHidden);
			}
		}

		public void ReturnToMaster(bool sync = false, float x = 0f, float y = 0f)
		{
			// With sync, the dancer is placed at the given coordinates with no path lookup.
			if (sync)
			{
				ActionController.Me.Pos(x, y);
			}
			else
			{
				this.dancerDisplay.ClearDancerTarget();
				// The master's position is scaled into pathfinding-grid units, checkNode is called
				// with that point and 4, and the node is scaled back by the reciprocal factor. If
				// no node is found, the dancer stays where it is.
				Vector2 vector = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);
				Assets.Scripts.com.game.utils.Tile.Node node = AutoRoad.intance.GetAstar().checkNode(vector, 4);
				if (node != null)
				{
					ActionController.Me.Pos(node.x * 0.62225395f, node.y * 0.62225395f);
				}
			}
			_waitTime = 0f;
			ActionController.StopWalk(true);
			com.u3d.bases.display.DancerDisplay dancerDisplay = ActionController.Me as com.u3d.bases.display.DancerDisplay;
			if (dancerDisplay != null && _isMyDancer)
			{
				dancerDisplay.ShowReliveEffect();
			}
			EffectMgr.Instance.Clear(ActionController.SkillController);
		}

		private bool DoUseSkillToTarget()
		{
			// Skills are tried only when MeController's action state is 0, 1, 3 or 100.
			if (MeController.ACTControler.State != 0 && MeController.ACTControler.State != 1 && MeController.ACTControler.State != 3 && MeController.ACTControler.State != 100)
			{
				return false;
			}
			danceTime = 0f;
			// Slots are scanned from last to first, so the highest eligible slot wins.
			for (int num4 = _skillController.LearnedSkillList.Count - 1; num4 >= 0; num4--)
			{
				if (_skillController.LearnedSkillList[num4] != 0 && (_chooseIndex == -1 || num4 == _chooseIndex) && !(Time.time - cdTime < cd / 1000f) && CheckSkillOpen(_skillController.LearnedSkillList[num4]))
				{
					SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[num4]);
					// Cooldown is set before the active check, so a non-active skill still starts
					// the shared cooldown and blocks the remaining slots.
					cd = sysSkillBaseVo.cd;
					cdTime = Time.time;
					if (sysSkillBaseVo.active)
					{
						_skillController.RequestUseSkill(num4);
						return true;
					}
				}
			}
			return false;
		}

		private bool CheckSkillOpen(uint skillId)
		{
			// Skills missing from normalSkillList count as open; listed skills use their isOpen
			// flag.
			DancerVo meVoByType = MeController.Me.GetMeVoByType<DancerVo>();
			for (int i = 0; i < meVoByType.normalSkillList.Count; i++)
			{
				if (meVoByType.normalSkillList[i].id == skillId)
				{
					return meVoByType.normalSkillList[i].isOpen;
				}
			}
			return true;
		}
	}
}
