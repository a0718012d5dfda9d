/// <summary>
/// Show tween kinds with implicit values: NONE 0, SCALE 1, ALPHA 2, DIY 3.
/// </summary>
public enum ShowTweenType
{
	NONE,
	SCALE,
	ALPHA,
	DIY
}
