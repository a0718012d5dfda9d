using System;
using UnityEngine;
using com.game.module.effect;
using com.game.utils;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// A screen-wide effect over the story for its time in seconds.
	/// </summary>
	public class FullEffectAction : BaseAction
	{
		private string effectId;
		private float time;

		public override bool CanInterrupt
		{
			get { return finished; }
		}

		public override void ParseNode(XMLNode node)
		{
			effectId = node.GetValue("@key");
			time = Convert.ToSingle(node.GetValue("@time"));
		}

		public override void Run()
		{
			EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl(effectId), Vector3.zero);
			vp_Timer.In(time, Finish);
		}
	}
}
