
/*
 * Parameterless void delegate called when a story guide closes.
 */
namespace Com.Game.Module.Story
{
	public delegate void ClosedCallback();
}
