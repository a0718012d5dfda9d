/*
 * Declares a parameterless, void close-callback delegate in the GoldBox namespace.
 */
namespace Com.Game.Module.GoldBox
{
	public delegate void CloseCallBack();
}
