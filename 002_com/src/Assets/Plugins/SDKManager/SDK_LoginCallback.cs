namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// Called with the login result the SDK reported.
    /// </summary>
    public delegate void SDK_LoginCallback(LitJson.JsonData loginInfo);
}
