/*
 * Holds an open level, a description and an open flag; the constructor sets only the first two.
 */
using com.game.vo;
using com.game.data;

namespace Com.Game.Module.Trump
{
	public class LingBaoGroupConfigVO
	{
		public int openLv;
		public string desc;
		public bool isOpen;
		public LingBaoGroupConfigVO(int lv,string desc)
		{
			openLv = lv;
			this.desc = desc;

		}
	}
}
