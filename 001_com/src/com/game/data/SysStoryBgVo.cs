/*
 * Serializable holder pairing an int bgId with an int halfBgAtlas and a halfBgSprite string.
 */
using UnityEngine;

namespace com.game.data
{
	[System.Serializable]
	public class SysStoryBgVo
	{
		public uint unikey;
		public int bgId;
		public int halfBgAtlas;
		public string halfBgSprite;
	}
}
