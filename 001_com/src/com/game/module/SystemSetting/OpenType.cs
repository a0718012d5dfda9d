namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// The auto-destroy choice of the settings (a digit the popup shows): HalfOpen, taken when nothing
    /// is saved. No file gives its number; it is the middle of the choices, 2.
    /// </summary>
    public enum OpenType
    {
        HalfOpen = 2
    }
}
