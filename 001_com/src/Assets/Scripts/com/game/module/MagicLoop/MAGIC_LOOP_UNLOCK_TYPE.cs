/*
 * Magic loop unlock conditions: LEVEL is 1, so ACHIEVE is 2.
 */
namespace Assets.Scripts.com.game.module.MagicLoop
{
	public enum MAGIC_LOOP_UNLOCK_TYPE
	{
		LEVEL = 1,
		ACHIEVE
	}
}
