/*
 * Plays one sound by name and calls Finish right away, without waiting for the sound to end.
 */
using UnityEngine;
using System;
using com.game.sound;
using com.game.manager;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 播放声音
	/// </summary>
	public class PlayAudioAction : BaseAction
	{
		private string name;
		private byte type;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：播放音效是强行一次性的行为，是可中断的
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
			name = node.GetValue("@name");
			type = Convert.ToByte(node.GetValue("@subtype"));
		}

		public override void Run()
		{
			// Subtype 1 plays scene audio, 2 skill audio and 3 UI audio; any other value plays
			// nothing but still reaches Finish.
			switch (type)
			{
			case 1:
				SoundMgr.Instance.PlaySceneAudio(name, true);
				break;
			case 2:
				SoundMgr.Instance.PlaySkillAudio(name, 0f, 1f, false);
				break;
			case 3:
				SoundMgr.Instance.PlayUIAudio(name, 0f, false);
				break;
			}
			
			Finish();
		}
	}
}
