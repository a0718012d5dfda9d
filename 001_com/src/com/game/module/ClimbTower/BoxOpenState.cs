/*
 * Box open states: Closed is 1, so Opened is 2.
 */
namespace Com.Game.Module.ClimbTower
{
	public enum BoxOpenState
	{
		Closed = 1,
		Opened
	}
}
