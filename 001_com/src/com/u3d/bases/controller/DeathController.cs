/*
 * Base for death checks on a role. Start caches the role's BaseRoleVo, and Update calls the
 * overridable CheckDeath every frame; it is empty here.
 */
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;
using XLua;

namespace com.u3d.bases.controller
{
	[Hotfix]
	public class DeathController : MonoBehaviour
	{
		public ActionControler MeController;
		protected const int StateIdle = ActionState.IDLE, StateDeath = ActionState.DEATH;

		protected BaseRoleVo MeBaseRoleVo;

		private void OnEnable()
		{
			// A cached vo means Start already ran, so re-enabling a role that is in use refreshes
			// the vo.
			if (MeBaseRoleVo != null && MeController.Me.IsUsing)
			{
				Start();
			}
		}

		private void Start()
		{
			MeBaseRoleVo = MeController.Me.GetVo() as BaseRoleVo;
		}

		private void Update()
		{
			CheckDeath();
		}

		protected virtual void CheckDeath()
		{
		}
	}
}
