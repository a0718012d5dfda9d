/*
 * Byte rune sub-kinds: five elements each for attack, defence and effect, lying between MinFlag 0
 * and MaxFlag 16.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	public enum RuneSubType : byte
	{
		MinFlag,
		gold_atack,
		wood_atack,
		water_atack,
		fire_atack,
		earth_atack,
		gold_def,
		wood_def,
		water_def,
		fire_def,
		earth_def,
		gold_effect,
		wood_effect,
		water_effect,
		fire_effect,
		earth_effect,
		MaxFlag
	}
}
