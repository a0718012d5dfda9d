using com.game.module.test;

namespace com.game.module.main
{
    /// <summary>
    /// The bottom-left corner of the HUD: RoleLocked holds the role's own controls there while a
    /// copy's point view is open (the view clears it when it closes).
    /// </summary>
    public class MainBottomLeftView : BaseView<MainBottomLeftView>
    {
        public bool RoleLocked;
    }
}
