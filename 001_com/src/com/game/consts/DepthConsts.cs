/*
 * UI depth constants: atlas depths Common 0 and Font 500; panel depths LoadingView 400 and
 * RoleView 200.
 */
namespace Com.Game.Consts
{
	public enum AtlasDepth
	{
		Common = 0,
		Font = 500
	}

	public enum PanelDepth
	{
		LoadingView = 400,
		RoleView = 200
	}
}
