/*
 * Serializable holder of an int chapterId with chapterName and storyName strings.
 */
using UnityEngine;

namespace com.game.data
{
	[System.Serializable]
	public class SysStoryChapterVo
	{
		public uint unikey;
		public int chapterId;
		public string chapterName;
		public string storyName;
	}
}
