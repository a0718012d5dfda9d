/*
 * Shakes the camera for a configured time. ParseNode reads shockType and duration, Run starts a
 * camera shake lasting that duration and schedules Finish when it ends, and interruption is
 * allowed only once finished is set.
 */
using UnityEngine;
using System;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 镜头抖动状态
	/// </summary>
	public class CameraShockAction : BaseAction
	{
		private int shockType;
		private float duration;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：视角变化是强制打断
		/// </summary>
		public override bool CanInterrupt
		{
			get
			{
				return finished;
			}
		}

		public override void ParseNode(XMLNode node)
		{
			shockType = Convert.ToInt32(node.GetValue("@shockType"));
			duration = Convert.ToSingle(node.GetValue("@duration"));
		}

		public override void Run()
		{
			CameraEffectManager.TweenShakeCamera(0, duration);
			vp_Timer.In(duration, Finish);
		}
	}
}
