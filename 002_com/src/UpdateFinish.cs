/// <summary>
/// Called by ClientUpdate.ClientStart once the client update is over (AppStart.appStart).
/// </summary>
public delegate void UpdateFinish();
