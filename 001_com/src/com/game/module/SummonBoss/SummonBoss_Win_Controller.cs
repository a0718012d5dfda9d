/*
 * Guess results NOBet 0, Win 1, Fail 2; reward kinds Win 1, Fail 2.
 */
namespace Com.Game.Module.SummonBoss
{
	public enum GuessResultType
	{
		NOBet,
		Win,
		Fail
	}

	public enum RewardType
	{
		Win = 1,
		Fail
	}
}
