namespace com.game.module.main
{
    /// <summary>
    /// Guide-limit ids (rows of SysGuideLimitVo, the same numbers as UIGuideConst's) of the
    /// functions whose buttons the top-right HUD shows by level.
    /// </summary>
    public enum FunctionOpenConst
    {
        Rank = 14,              // UI_GUIDE_RANK
        EVERYDAYLOGIN = 16,     // UI_GUIDE_SIGN
        DungeonBOSS = 117,      // UI_GUIDE_WILDBOSS: the button opens the wild boss view
        DIVINATION = 170,       // UI_DIVINATION
        GIFTLUCKYROULETTE = 198, // GiftLuckyRouletteMode's own check
        GuaJi = 298,            // UI_HOOK
        MUSE = 307,             // UI_GUILD_MUSE
        ZERO_GIFT = 310,        // UI_GUILD_CORNUCOPIA: it guards the cornucopia button
        ZERO_YUAN_GIFT = 312,   // UI_GUILD_RECHARGE: it guards the cornucopia recharge button
        SURPRISECHEST = 317,    // UI_SURPRISECHEST
        WILD_COPY = 343,        // UI_COPYMAIN: the copy entry button
        DAILYGIFT = 350,        // UI_GUIDE_DAYS_GIFT_VIEW
        INVESTMENT_PLAN = 357   // UI_INVESTPLAN
    }
}
