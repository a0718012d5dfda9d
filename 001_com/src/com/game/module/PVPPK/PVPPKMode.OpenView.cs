namespace com.game.module.PVPPK
{
    using com.game.module.test;

    public partial class PVPPKMode
    {
        /// <summary>The guide's way in (UIGuideConst.UI_PVPPK): the duel room view, as the main view's room button opens it.</summary>
        public void OpenView()
        {
            Singleton<PVPPKRoom>.Instance.OpenView();
        }
    }
}
