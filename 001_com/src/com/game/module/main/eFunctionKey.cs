namespace com.game.module.main
{
    /// <summary>
    /// More guide-limit ids (UIGuideConst's numbers) of activity buttons of the top-right HUD.
    /// </summary>
    public enum eFunctionKey
    {
        GangRobber = 138,       // UI_GUILD_ROBBER
        DivinationKey = 170,    // UI_DIVINATION
        RedTower = 189,         // UI_REDTOWER
        Siege = 304,            // UI_GUILD_SIEGEVIEW
        giftcornucopia = 310,   // UI_GUILD_CORNUCOPIA
        giftrecharge = 312,     // UI_GUILD_RECHARGE
        DailyGift = 350         // UI_GUIDE_DAYS_GIFT_VIEW
    }
}
