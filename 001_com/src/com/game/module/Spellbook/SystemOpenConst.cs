namespace com.game.module.Spellbook
{
    public class SystemOpenConst
    {
        /// <summary>Panel ids of the spell-book views (UIGuideConst.UI_SPELLBOOK).</summary>
        public enum SystemIds
        {
            Spell = 336,
        }
    }
}
