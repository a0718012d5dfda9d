namespace Assets.Scripts.com.game.module.VIP
{
    /// <summary>VIPView.OpenView's level to show: IP_SHOW (0) shows the level whose gift can be taken, else the player's.</summary>
    public class VipShowType
    {
        public const uint IP_SHOW = 0;
    }
}
