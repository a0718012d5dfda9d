/*
 * Parameterless void delegate signalling a finished load, in the manager namespace.
 */
namespace Com.Game.Module.Manager
{
	public delegate void LoadFinished();
}
