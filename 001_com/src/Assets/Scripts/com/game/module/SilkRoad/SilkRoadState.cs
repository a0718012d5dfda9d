namespace Assets.Scripts.com.game.module.SilkRoad
{
    /// <summary>A caravan's status as ShopView names it: Challenge is the run under way (SilkRoadMode.Status.Ing).</summary>
    public enum SilkRoadState : byte
    {
        Challenge = 2
    }
}
