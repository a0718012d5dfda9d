/*
 * Shows a subtitle line. ParseNode reads the text and a duration. Run writes the text to the story
 * view's subtitle label with encoding enabled so its markup applies, runs it through the chat
 * view's emotion renderer, shows the window and schedules Finish. AfterPlayed hides the window.
 */
using UnityEngine;
using System;
using Com.Game.Module.Chat;
using com.game.module.test;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 字幕，支持斜体、加粗、大小、颜色
	/// </summary>
	public class SubtitleAction : BaseAction
	{
		private string text;
		private float duration;
		private GameObject subtitleWindow;
		private UILabel subtitleText;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：字幕中断是强制打断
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
			text = node.GetValue("@text");
			duration = Convert.ToSingle(node.GetValue("@duration"));
			
			// A duration of 0 or below becomes 2 seconds.
			if (duration <= 0)
			{
				duration = 2f;
			}
		}

		public override void Run()
		{
			subtitleWindow = Singleton<StoryView>.Instance.SubtitleWindow;
			subtitleText = Singleton<StoryView>.Instance.SubtitleText;
			subtitleText.supportEncoding = true;
			subtitleText.text = text;
			
			Singleton<ChatView>.Instance.ShowEmotion(subtitleText, subtitleText.processedText, true, 28);
			
			subtitleWindow.SetActive(true);
			
			vp_Timer.In(duration, Finish);
		}
		
		public override void AfterPlayed()
		{
			subtitleWindow.SetActive(false);
		}
	}
}
