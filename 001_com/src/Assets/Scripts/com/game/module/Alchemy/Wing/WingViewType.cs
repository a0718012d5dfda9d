/*
 * Three wing view kinds with implicit values: Advanced 0, Awaken 1, Change 2.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
	public enum WingViewType
	{
		Advanced,
		Awaken,
		Change
	}
}
