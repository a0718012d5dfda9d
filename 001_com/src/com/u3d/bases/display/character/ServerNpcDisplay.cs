/*
 * NPC display whose only shown change from NpcDisplay is that it draws in the "Player" sorting
 * layer.
 */
using UnityEngine;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using XLua;

namespace com.u3d.bases.display.character
{
	[Hotfix]
	public class ServerNpcDisplay : NpcDisplay
	{
        protected override string SortingLayer
		{
			get
			{
				return "Player";
			}
		}
	} 
}
