/*
 * Declares a view whose only own state is an empty picture string.
 */
namespace com.game.module.ResourceDomain
{
    using com.game.module.test;

    class ResourceTowerDetailsView : BaseView<ResourceTowerDetailsView>
    {
        public string ResPic = string.Empty;
    }
}
