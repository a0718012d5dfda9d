/*
 * Top list view kinds with implicit values: rank 0, weekRank 1.
 */
namespace Com.Game.Module.TopList
{
	public enum TopListViewType
	{
		rank,
		weekRank
	}
}
