namespace Assets.Scripts.com.game.module.Identify
{
    /// <summary>The identify view's modes under the names IdentifyControl uses.</summary>
    internal static class IDENTIFY_VIEW_TYPE
    {
        public const IdentifyView.IdentifyViewType IDENTIFY = IdentifyView.IdentifyViewType.first;
    }
}
