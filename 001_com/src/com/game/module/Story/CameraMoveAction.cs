using System;
using UnityEngine;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// The main camera is carried by an offset over a time in seconds; the view changes at once
	/// when the time is 0.
	/// </summary>
	public class CameraMoveAction : BaseAction
	{
		private Vector3 offset;
		private float time;

		public override bool CanInterrupt
		{
			get { return finished; }
		}

		public override void ParseNode(XMLNode node)
		{
			offset = new Vector3(Convert.ToSingle(node.GetValue("@x")), Convert.ToSingle(node.GetValue("@y")), Convert.ToSingle(node.GetValue("@z")));
			time = Convert.ToSingle(node.GetValue("@time"));
		}

		public override void Run()
		{
			Camera camera = Camera.main;
			if (camera != null)
			{
				TweenPosition.Begin(camera.gameObject, time, camera.transform.localPosition + offset);
			}
			vp_Timer.In(time, Finish);
		}
	}
}
