/*
 * Two power tip kinds with implicit values: Power 0, Simple 1.
 */
namespace Assets.Scripts.com.game.module.Tips
{
	public enum PowerTipsType
	{
		Power,
		Simple
	}
}
