namespace com.game.module.marry
{
    /// <summary>The MarryMode update codes the wedding hall view listens for, by meaning.</summary>
    public enum MarryModeEnum
    {
        ON_XIQIURE_CONTENT_UPDATE = 2,      // MarryMode.UPDATE_MARRY_STATE
        ON_XIQIURE_LEFT_TIEM_UPDATE = 7,    // MarryMode.UPDATE_FIREWORKSINFO
        ON_XIQIURE_FIREWORK_UPDATE = 32,    // MarryMode.UPDATE_FIREWORKS
        ON_XIQIURE_HOT_UPDATE = 50,         // MarryMode.UPDATE_MARRY_HOT
    }
}
