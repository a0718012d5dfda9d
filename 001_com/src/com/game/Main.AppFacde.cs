namespace com.game
{
    // Kept apart so the build takes it only once AppFacde and every controller it names compile.
    public partial class Main
    {
        partial void InitControls()
        {
            AppFacde.instance.Init();
        }
    }
}
