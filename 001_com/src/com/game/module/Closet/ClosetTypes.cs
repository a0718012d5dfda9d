/*
 * Closet data kinds, all 0 to bubbles 5, and closet sub-views, huanhua 0 to guanzhu 3.
 */
namespace Com.Game.Module.Closet
{
	public enum ClosetDataType
	{
		all = 0,
		god,
		fashion,
		wing,
		photoframe,
		bubbles
	}

	public enum ClosetSubViewType
	{
		huanhua = 0,
		qianghua,
		fumo,
		guanzhu
	}
}
