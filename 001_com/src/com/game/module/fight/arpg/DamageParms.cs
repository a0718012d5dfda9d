namespace com.game.module.fight.arpg
{
    /// <summary>What one hit did: its damage type and the element damage it carried.</summary>
    public class DamageParms
    {
        public int damageType;
        public int elementDamageFire;
        public int elementDamageThunder;
        public int elementDamageFrost;
    }
}
