/*
 * Binds a story id to an NPC already on the map. Run looks it up by npc id, sets the loaded flags
 * and stores its entity id as monsterId. On error it sets both flags and logs the message; Clear
 * only hides an existing bust object.
 */
using System;
using com.game;
using com.game.module.test;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 查找剧情NPC
	/// </summary>
	public class FindNpcAction : CreateAction
	{
		public override void ParseNode(XMLNode node)
		{
			resourceType	= RESOURCE_NPC;
			createId		= node.GetValue("@id");
			sysRoleId		= UInt32.Parse(node.GetValue("@npcId"));
		}

		public override void Run()
		{
			try
			{
				NpcDisplay npc = AppMap.Instance.GetNpcDisplay(sysRoleId);
				BustLoaded(null);
				
				modelLoaded = true;
				monsterId = (UInt32)npc.GetVo().Id;
			}
			catch (Exception e)
			{
				modelLoaded = true;
				bustLoaded = true;
				Log.error(this, e.Message + e.StackTrace);
			}
		}
		
		public override void Clear()
		{
			if (null != bustGo)
			{
				bustGo.SetActive(false);
			}
		}
	}
}
