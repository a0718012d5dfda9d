/*
 * Makes a convoy unit follow the local player. Every 0.5 s it path-finds toward the player's
 * position and sets action state 1. If there is no player, or the unit already stands at the
 * player's exact position, it only clears Move.
 */
using com.game;
using com.game.autoroad;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;
using XLua;

namespace com.u3d.bases.controller
{
	[Hotfix]
	internal class ConvoyAiController : AiControllerBase
	{
		public ActionControler ActionController;

		public bool Move;

		private float timeInterval;

		private float _curSyncTime;

		private const float ELF_POSITION_SYNC_INTERVAL = 0.5f;

		private void Start()
		{
			ActionController.ACTControler.InitAnimation("100001");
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
			// timeInterval is never reset, so this guard only delays the first 0.01 s after start.
			timeInterval += Time.deltaTime;
			if (timeInterval < 0.01f)
			{
				return;
			}
			if (Time.time >= _curSyncTime)
			{
				_curSyncTime = Time.time + 0.5f;
				// The positions are compared exactly, so any small offset starts a new path.
				if (AppMap.Instance.me != null && base.transform.position != AppMap.Instance.me.GoBase.transform.position)
				{
					Move = true;
					AutoRoad.intance.moveTo(ActionController, AppMap.Instance.me.GoBase.transform.position);
					ActionController.ACTControler.SetState(1);
				}
				else
				{
					Move = false;
				}
			}
		}
	}
}
