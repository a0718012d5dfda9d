/// <summary>
/// Simple equip parent kinds with explicit values, Alchemy 0 through Strength 5.
/// </summary>
public enum SimpleEquipParentType
{
	Alchemy = 0,
	Polish = 1,
	Refine = 2,
	Soul = 3,
	Gem = 4,
	Strength = 5
}
