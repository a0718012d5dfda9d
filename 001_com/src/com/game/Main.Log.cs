using com.game.Public.core;

namespace com.game
{
    // Kept apart so the build takes it only once DZLog and GameConfig compile.
    public partial class Main
    {
        partial void InitLogAndMoney()
        {
            DZLog.Init();
            GameConfig.initMoneyMode();
        }

        partial void UploadLog()
        {
            DZLog.UploadLog();
        }
    }
}
