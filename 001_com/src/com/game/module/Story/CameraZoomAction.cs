/*
 * Zooms the map camera to a target value over a duration, then calls Finish through a timer. A
 * blocking zoom can be interrupted at once; otherwise interruption waits until it has finished.
 */
using UnityEngine;
using System;
using com.game.module.test;
using com.game.module.map;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 摄像机推进、拉远动作
	/// </summary>
	public class CameraZoomAction : BaseAction
	{
		private float value;
		private float duration;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：镜头变化的表演是强制打断，只保留最后的结果
		/// </summary>
		public override bool CanInterrupt
		{
			get
			{
				return block || finished;
			}
		}

		public override void ParseNode(XMLNode node)
		{
			value = Convert.ToSingle(node.GetValue("@value"));
			duration = Convert.ToSingle(node.GetValue("@duration"));
			block = Convert.ToBoolean(node.GetValue("@block"));
			
			// Only positive values are inverted before use, so 2 becomes 0.5 and 0.5 becomes 2;
			// zero and negative values pass through unchanged.
			if (value > 0)
			{
				value = 1f / value;
			}
		}

		public override void Run()
		{
			MyCamera myCamera = Singleton<MapControl>.Instance.MyCamera;
			myCamera.ZoomCamera(value, duration);
			
			vp_Timer.In(duration, Finish);
		}
	}
}
