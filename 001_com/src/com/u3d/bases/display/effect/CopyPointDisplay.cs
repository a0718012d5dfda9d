/*
 * Marks a copy point on the map, carrying a copyGroupId value.
 */
using com.game.data;
using com.game.utils;
using com.net;
using UnityEngine;

namespace com.u3d.bases.display.effect
{
	public class CopyPointDisplay : BaseDisplay
	{
		public int copyGroupId;
	}
}
