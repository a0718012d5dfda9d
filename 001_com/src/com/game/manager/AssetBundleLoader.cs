namespace com.game.manager
{
    public class AssetBundleLoader
    {
    }
}
