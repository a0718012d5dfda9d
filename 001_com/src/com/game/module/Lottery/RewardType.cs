/*
 * Lottery reward kinds with implicit values: RewardPreview 0, GetReward 1.
 */
namespace Com.Game.Module.Lottery
{
	public enum RewardType
	{
		RewardPreview,
		GetReward
	}
}
