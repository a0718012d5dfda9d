/*
 * Serializable class keyed by talkId; chapter_id, bgId, npcId and effectId are uints, while the
 * align and show-time fields are signed ints.
 */
using UnityEngine;
namespace com.game.data
{
	[System.Serializable]
	public class SysStoryTalkListVo
	{
		public uint unikey;
		public int talkId;
		public uint chapter_id;
		public uint bgId;
		public uint npcId;
		public int npcAlign;
		public uint effectId;
		public int effectAlign;
		public int effectShowTime;
		public string words;
	}
}
