/*
 * Binds a story id to a monster already on the map instead of spawning one. ParseNode sets the
 * monster resource type and ids, and Run searches the map's monster list for the configured
 * monster id.
 */
using System;
using com.game;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 找到场景怪
	/// </summary>
	public class FindMonsterAction : CreateAction
	{
		public override void ParseNode(XMLNode node)
		{
			resourceType	= RESOURCE_MONSTER;
			createId 		= node.GetValue("@id");
			sysRoleId		= UInt32.Parse(node.GetValue("@monsterId"));
		}

		public override void Run()
		{
			try
			{
				foreach (MonsterDisplay display in AppMap.Instance.monsterList)
				{
					if (display.MonsterVo.id == sysRoleId)
					{
						// On the first match, the step marks its model loaded and keeps that
						// monster's entity id, converted by long2int, as monsterId.
						BustLoaded(null);
						
						modelLoaded = true;
						monsterId = MonsterVo.long2int(display.GetVo().Id);
						break;
					}
				}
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
