namespace Assets.Scripts.com.game.module.Identify
{
    /// <summary>Function-open ids (SysFunctionOpen) of the identify tabs, named after their number.</summary>
    public enum OPEN_LEVEL_BTN_ID
    {
        OPEN_LEVEL_BTN_ID_176 = 176,
        OPEN_LEVEL_BTN_ID_187 = 187,
        OPEN_LEVEL_BTN_ID_337 = 337,
        OPEN_LEVEL_BTN_ID_501 = 501,
    }
}
