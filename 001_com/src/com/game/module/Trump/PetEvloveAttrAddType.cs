/*
 * Pet evolve attribute add targets: Self is 1, so Master is 2.
 */
namespace Com.Game.Module.Trump
{
	public enum PetEvloveAttrAddType
	{
		Self = 1,
		Master
	}
}
