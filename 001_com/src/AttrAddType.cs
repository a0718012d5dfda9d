/// <summary>
/// Attribute add modes with explicit values: Fixed 0, Percent 1, RatioLv 2.
/// </summary>
public enum AttrAddType
{
	Fixed = 0,
	Percent = 1,
	RatioLv = 2,
}
