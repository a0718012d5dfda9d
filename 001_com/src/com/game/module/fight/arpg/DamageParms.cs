namespace com.game.module.fight.arpg
{
    /// <summary>
    /// What one hit did, handed to the passive skills after it: the damage type (2: the element
    /// damage) and the damage of each element.
    /// </summary>
    public class DamageParms
    {
        public int damageType;
        public long elementDamageFire;
        public long elementDamageThunder;
        public long elementDamageFrost;
    }
}
