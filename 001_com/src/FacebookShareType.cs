/// <summary>
/// Share occasions: LEVEL_UP is 1, so TRUMP is 2.
/// </summary>
public enum FacebookShareType
{
	LEVEL_UP = 1,
	TRUMP
}
