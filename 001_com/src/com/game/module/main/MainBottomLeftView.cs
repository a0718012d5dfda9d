using com.game.module.test;

namespace com.game.module.main
{
    /// <summary>
    /// The HUD's bottom-left corner. RoleLocked: whether its role button is held; the copy list
    /// frees it when it closes.
    /// </summary>
    public class MainBottomLeftView : BaseView<MainBottomLeftView>
    {
        public bool RoleLocked;
    }
}
