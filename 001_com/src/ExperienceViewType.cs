/// <summary>
/// Experience view kinds with implicit values, RCHD 0 through Stone 7.
/// </summary>
public enum ExperienceViewType
{
	RCHD,
	XSHD,
	JJKQ,
	Week,
	WILDBOSS,
	FINDBACK,
	Award,
	Stone
}
