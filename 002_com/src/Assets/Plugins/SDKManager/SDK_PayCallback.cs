namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// Called with the payment result the SDK reported.
    /// </summary>
    public delegate void SDK_PayCallback(LitJson.JsonData payResult);
}
