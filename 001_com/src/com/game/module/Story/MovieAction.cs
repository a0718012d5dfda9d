/*
 * Plays a story movie effect by key at the effect camera's position. No timer is set here;
 * CanInterrupt reports readiness by asking the effect manager whether the movie with that key has
 * stopped.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using com.u3d.bases.debug;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 视频对话类：通过播放一段视频来推动剧情发展
	/// </summary>
	public class MovieAction : BaseAction
	{
		private string key;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：对话中断是强制打断
		/// </summary>
		public override bool CanInterrupt
		{
			get
			{
				return EffectMgr.Instance.IsStoryMovieEffectStopped(key);
			}
		}

		public override void ParseNode(XMLNode node)
		{
			key = node.GetValue("@key");
		}

		public override void Run()
		{
			Vector3 position = Singleton<EffectCameraMgr>.Instance.CameraPosition;
			
			EffectMgr.Instance.CreateStoryMovieEffect(key, position, null);
		}
	}
}
