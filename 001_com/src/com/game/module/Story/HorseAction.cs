/*
 * Mounts or dismounts the player's character as a story step, depending on the state attribute.
 * Values other than "up" and "down" do nothing.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 骑马动作
	/// </summary>
	public class HorseAction : BaseAction
	{
		private string state;
		
		public override void ParseNode(XMLNode node)
		{
			state = node.GetValue("@state");
		}

		public override void Run()
		{
			if (state == "down")
			{
				// 如果骑着则下马
				if (MeVo.instance.MountId > 0)
				{
					Singleton<MountControl>.Instance.MountRide(MeVo.instance.MountId, 0);
					AppMap.Instance.me.ChangeMount(0, 0, 0, 0, false);
				}				
			}
			else if (state == "up")
			{
				// Mounting uses the current mount info's lvl field as the mount id, both for the
				// ride request and for the character's model.
				uint id = Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.lvl;
				Singleton<MountControl>.Instance.MountRide(id, 1);
				AppMap.Instance.me.ChangeMount(id, 1, 0, 0, false);
			}
		}
	}
}
