/*
 * Pet quality base values rising unevenly: green 0, blue 2, purple 5, orange 8, gold 12.
 */
namespace Com.Game.Module.Trump
{
	public enum petQualityColor
	{
		greenBase,
		blueBase = 2,
		purpleBase = 5,
		orangeBase = 8,
		goldBase = 12
	}
}
