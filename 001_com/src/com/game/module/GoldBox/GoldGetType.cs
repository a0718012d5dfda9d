/*
 * Gold get kinds: Normal 1, SmallCrit 2, LargeCrit 5, with 3 and 4 left unnamed.
 */
namespace Com.Game.Module.GoldBox
{
	public enum GoldGetType
	{
		Normal = 1,
		SmallCrit,
		LargeCrit = 5
	}
}
