/*
 * Shows a narration line. ParseNode reads the text and a duration from the XML node. Run fills the
 * story view's aside label, passes its processed text to the chat view's emotion renderer, shows
 * the window and schedules Finish after the duration. AfterPlayed hides the window, so it depends
 * on Run having cached it first.
 */
using UnityEngine;
using System;
using Com.Game.Module.Chat;
using com.game.module.test;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 旁白：黑屏上打白色的一段字，持续一段时间。
	/// </summary>
	public class AsideAction : BaseAction
	{
		private string text;
		private float duration;
		private GameObject asideWindow;
		private UILabel labAsideText;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：旁白中断是强制打断
		/// </summary>
		public override bool CanInterrupt
		{
			get
			{
				return finished;
			}
		}
		
		/// <summary>
		/// 是否可强制跳过当前剧情
		/// </summary>
		public override bool MannualSwitch
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// 是否可强制跳过当前剧情
		/// </summary>
		public override bool CanMannualSwitch
		{
			get
			{
				return true;
			}
		}

		public override void ParseNode(XMLNode node)
		{
			text = node.GetValue("@text");
			duration = Convert.ToSingle(node.GetValue("@duration"));
			
			// A duration of 0 or below falls back to 2 seconds, for example -1 becomes 2.
			if (duration <= 0)
			{
				duration = 2f;
			}
		}

		public override void Run()
		{
			asideWindow = Singleton<StoryView>.Instance.AsideWindow;
			labAsideText = Singleton<StoryView>.Instance.AsideText;
			labAsideText.supportEncoding = true;
			labAsideText.text = text;
			
			Singleton<ChatView>.Instance.ShowEmotion(labAsideText, labAsideText.processedText, true, 28);
			
			asideWindow.SetActive(true);
			
			vp_Timer.In(duration, Finish);
		}

		public override void AfterPlayed()
		{
			asideWindow.SetActive(false);
		}
	}
}
