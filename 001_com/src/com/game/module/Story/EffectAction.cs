using System;
using UnityEngine;
using com.game.module.effect;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// An effect of the scene shown after a delay at a start point and carried to a target point
	/// over its time (given in frames at 30 a second).
	/// </summary>
	public class EffectAction : BaseAction
	{
		protected string effectId;
		protected float time;
		protected float delay;
		protected float startX;
		protected float startY;
		protected float startZ;
		protected float targetX;
		protected float targetY;
		protected float targetZ;

		public override bool CanInterrupt
		{
			get { return finished; }
		}

		public override void ParseNode(XMLNode node)
		{
			effectId = node.GetValue("@key");
			time = Convert.ToSingle(node.GetValue("@time")) / 30f;
			delay = Convert.ToSingle(node.GetValue("@delay"));
			startX = Convert.ToSingle(node.GetValue("@startX"));
			startY = Convert.ToSingle(node.GetValue("@startY"));
			startZ = Convert.ToSingle(node.GetValue("@startZ"));
			targetX = Convert.ToSingle(node.GetValue("@targetX"));
			targetY = Convert.ToSingle(node.GetValue("@targetY"));
			targetZ = Convert.ToSingle(node.GetValue("@targetZ"));
		}

		public override void Run()
		{
			if (delay > 0f)
			{
				vp_Timer.In(delay, Play);
			}
			else
			{
				Play();
			}
		}

		private void Play()
		{
			Vector3 target = new Vector3(targetX, targetY, targetZ);
			EffectMgr.Instance.CreateMainEffect(effectId, new Vector3(startX, startY, startZ), true, null, true, 0f, 0f, delegate(GameObject go)
			{
				TweenPosition.Begin(go, time, target);
			}, false, true);
			vp_Timer.In(time, Finish);
		}
	}
}
