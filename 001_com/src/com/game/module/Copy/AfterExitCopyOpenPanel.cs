/*
 * Plain struct pairing an int panel id with untyped panel data.
 */
namespace Com.Game.Module.Copy
{
	public struct AfterExitCopyOpenPanel
	{
		public int PanelId;

		public object PanelData;
	}
}
