/*
 * Byte challenge results with implicit values: Success 0, Fail 1.
 */
namespace Com.Game.Module.Arena
{
	public enum ChallengeResult : byte
	{
		Success,
		Fail
	}
}
