/*
 * Parameterless void delegate for resetting positions after a resolution change.
 */
namespace Com.Game.Module.Role
{
	public delegate void ResetPositionDelegate();
}
