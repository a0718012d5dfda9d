/*
 * Base Unity component for how a role reacts to being hit. Subclasses override BeAttacked and
 * Update. ShowBeAttackedEffect plays a hit effect unless quality settings or a low frame rate skip
 * it. CheckHurtStiff makes a random roll to decide whether a hit stuns the role. It reads the
 * skill config, adds to the role's stiffOpp and writes the controller's bStiff, StiffEndTime and
 * StiffProtectEndTime, so those fields are shared with whatever code later reads them.
 */
using Com.Game.Module.SystemSetting;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.start;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;
using XLua;

namespace com.u3d.bases.controller
{
	[Hotfix]
	public class BeAttackedControllerBase : MonoBehaviour
	{
		protected const int StateHitFly = ActionState.HITFLY;
		public ActionControler meController;

		private void Start()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void BeAttacked(ActionVo actionVo)
		{
		}

		public virtual void ShowBeAttackedEffect(ActionVo actionVo)
		{
			// No effect at the lowest quality setting, or at the filter setting while the frame
			// rate is below 25.
			if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_BAD || (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER && Main.FPS < 25f))
			{
				return;
			}
			meController.Me.StartShowModelBeAttackedEffect();
			if (!(meController.Me.GoCloth == null))
			{
				// The effect is placed 3 units from the model toward the camera, so it draws in
				// front of the body, and it is passed 0.55 as its last argument.
				EffectMgr.Instance.ShowBeAttackedEffect(actionVo, meController.Me.GoCloth.transform.position - AppStart.MainCamera.transform.forward * 3f, meController.transform.rotation, 0.55f);
			}
		}

		public bool CheckHurtStiff(uint skillId, bool isFollow)
		{
			SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
			// isFollow forces the chance to 3000, but a missing skill record still returns false
			// on the next check.
			int num = (sysSkillBaseVo != null) ? sysSkillBaseVo.stiff_pro : 0;
			if (isFollow)
			{
				num = 3000;
			}
			if (sysSkillBaseVo == null || num == 0)
			{
				return false;
			}
			BaseRoleVo meVoByType = meController.GetMeVoByType<BaseRoleVo>();
			if (Time.time <= meController.StiffProtectEndTime)
			{
				return false;
			}
			// When the accumulated stiffOpp reaches 10000, no roll is made. stiffOpp resets to
			// 6000 for heroes or to the monster's configured value, and a 0.5 s protection window
			// starts.
			if (meVoByType.stiffOpp >= 10000)
			{
				if (meVoByType.Type == RoleType.HERO)
				{
					meVoByType.stiffOpp = 6000u;
				}
				else if (meVoByType.Type == RoleType.MONSTER)
				{
					meVoByType.stiffOpp = (uint)((MonsterVo)meVoByType).MonsterVO.stiff_opp;
				}
				meController.StiffProtectEndTime = Time.time + 0.5f;
				return false;
			}
			int num2 = MathUtils.Random();
			// The hit stuns when the roll is at most the chance. Each success adds 1000 to
			// stiffOpp: from 6000, four successes reach 10000, and the next call takes the reset
			// branch.
			if (num2 <= num)
			{
				meVoByType.stiffOpp += 1000u;
				uint num3 = 800u;
				if (meVoByType.Type == RoleType.MONSTER)
				{
					num3 = (uint)((MonsterVo)meVoByType).MonsterVO.stiff_time;
				}
				// Animation speed scales inversely with stun length. The default 800 ms gives
				// speed 0.5, and the stun ends 0.8 s later.
				meController.ACTControler.speed = 400f / (float)num3;
				meController.bStiff = true;
				meController.StiffEndTime = Time.time + (float)num3 / 1000f;
				return true;
			}
			return false;
		}
	}
}
