/// <summary>
/// Byte-backed: SingleDog is 0, Love is 1, Married is 2.
/// </summary>
public enum LoveState : byte
{
	SingleDog,
	Love,
	Married,
	// Other names of the state without a lover.
	Single = SingleDog,
	NoLover = SingleDog
}
