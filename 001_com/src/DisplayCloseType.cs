/// <summary>
/// Display close kinds: Pet 1 through Title 5, then FightSprit 7 and Halidom 8; no member takes 6.
/// </summary>
public enum DisplayCloseType
{
	Pet = 1,
	Mount,
	Fashion,
	Sprite,
	Title,
	FightSprit = 7,
	Halidom
}
