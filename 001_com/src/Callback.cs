/// <summary>
/// Global-namespace delegate for a call with no arguments and no result.
/// </summary>
public delegate void Callback();
