/// <summary>
/// Byte-backed: SingleDog is 0, Love is 1, Married is 2.
/// </summary>
public enum LoveState : byte
{
	SingleDog,
	Love,
	Married,
	// No lover, as SingleDog.
	Single = SingleDog,
}
