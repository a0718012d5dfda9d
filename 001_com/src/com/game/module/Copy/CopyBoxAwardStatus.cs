/*
 * Copy box award statuses with explicit values: NotEnough 0, Enough 1, Get 2.
 */
namespace Com.Game.Module.Copy
{
	public enum CopyBoxAwardStatus
	{
		NotEnough = 0,
		Enough = 1,
		Get = 2
	}
}
