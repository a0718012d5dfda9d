/*
 * Void delegate taking one UIAtlas, used as a UI resource load callback.
 */
namespace Com.Game.Module.Manager
{
	public delegate void LoadCallBack(UIAtlas atlas);
}
