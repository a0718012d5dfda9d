/*
 * Runs only for the local player's own elf: at most once a second it sends its scaled position to
 * MapMode when that changed, and if it is more than 2 units from the player it path-finds toward
 * him through AutoRoad and sets Move.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.module.map;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game;
using com.game.autoroad;

namespace com.u3d.bases.controller
{
	class ElfAiController : AiControllerBase
	{
		private float timeInterval;
		private float _curSyncTime;
		public ActionControler ActionController;
		public ElfVo ElfVo;
		public bool Move;
		private const float ELF_POSITION_SYNC_INTERVAL = 1f;
		float sendx;
		float sendy;

		void Start()
		{
			if (ActionController != null)
			{
				ActionController.MoveSpeed = 5388;
			}
		}

		// Update is called once per frame
		void Update()
		{
			if (ElfVo.Id != MeVo.instance.Id)
				return;

			timeInterval += Time.deltaTime;
			if (timeInterval < 0.01f)
			{
				return;
			}

			if (Time.time >= _curSyncTime)
			{
				_curSyncTime = Time.time + ELF_POSITION_SYNC_INTERVAL;
				// Casting to ushort drops the fraction, so small moves within one unit of the
				// scaled grid send nothing.
				ushort x = (ushort) (transform.position.x * 1.6070609f);
				ushort y = (ushort) (transform.position.z * 1.6070609f);
				if (sendx != x || sendy != y)
				{
					MapMode.Instance.SendElfPoint(x, y);
					sendx = x;
					sendy = y;
				}
				if (AppMap.Instance.me != null)
				{
					var disSqrMagnitue = (transform.position - AppMap.Instance.me.GoBase.transform.position);
					// Squared distance 4 means 2 world units.
					if (disSqrMagnitue.sqrMagnitude > 4f)
					{
						Move = true;
						AutoRoad.intance.moveTo(ActionController,AppMap.Instance.me.GoBase.transform.position);
					}
					else
						Move = false;
				}
				else
					Move = false;
			}
		}
	}
}
