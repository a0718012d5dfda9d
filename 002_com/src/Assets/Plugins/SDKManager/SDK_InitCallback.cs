namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// Called when the SDK has finished initialising.
    /// </summary>
    public delegate void SDK_InitCallback();
}
