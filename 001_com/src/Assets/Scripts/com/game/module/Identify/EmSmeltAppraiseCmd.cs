namespace Assets.Scripts.com.game.module.Identify
{
    /// <summary>Command ids of equipment identification (module 14): 14 * 256 + sub-id.</summary>
    public enum EmSmeltAppraiseCmd : ushort
    {
        id_Appraie = 3604, // 14_20
        APPRAISE_INFO = 3617, // 14_33
        APPRAISE_SAVE = 3618, // 14_34
    }
}
