/*
 * Copy fail reasons: TIME_OVER is 1, so DEATH is 2.
 */
namespace Com.Game.Module.Copy
{
	public enum CopyFailReason
	{
		TIME_OVER = 1,
		DEATH
	}
}
