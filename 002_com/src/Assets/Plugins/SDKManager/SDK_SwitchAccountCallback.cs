namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// Called when the player has switched account in the SDK.
    /// </summary>
    public delegate void SDK_SwitchAccountCallback();
}
