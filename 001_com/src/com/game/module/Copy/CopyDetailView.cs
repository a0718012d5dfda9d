using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// A copy's details as a window of their own. The copy list shows them in its own rows, so
    /// nothing opens this one: the star box effect only checks that it is not covering the box.
    /// </summary>
    public class CopyDetailView : BaseView<CopyDetailView>
    {
    }
}
