/*
 * Holds an effect's color, position and id for a luck-draw goods effect.
 */
using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
	public struct GoodsEffectParam
	{
		public Color EffectColor;

		public Vector3 EffectPos;

		public string EffectId;
	}
}
