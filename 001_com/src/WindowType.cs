/// <summary>
/// Soul star window kinds numbered 1 to 5, soulStar through soulStarCarve.
/// </summary>
public enum WindowType
{
	soulStar = 1,
	soulStarRefine,
	soulStarStren,
	soulStarFumo,
	soulStarCarve
}
