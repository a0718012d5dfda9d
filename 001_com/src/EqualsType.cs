/// <summary>
/// Comparison kinds with implicit values: Equals 0, NotEqual 1, Greater 2, Less 3.
/// </summary>
public enum EqualsType
{
	Equals,
	NotEqual,
	Greater,
	Less
}
