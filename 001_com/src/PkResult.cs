/// <summary>
/// PK results with implicit values: IFail 0, Iwin 1.
/// </summary>
public enum PkResult
{
	IFail,
	Iwin
}
