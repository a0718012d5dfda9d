/*
 * Copy point kinds with implicit values, Mount 0 through SpellBook 5.
 */
namespace Com.Game.Module.Copy
{
	public enum CopyPointType
	{
		Mount,
		Trump,
		Wing,
		Dancer,
		Shenbing,
		SpellBook
	}
}
