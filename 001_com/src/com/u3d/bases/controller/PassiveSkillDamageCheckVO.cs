/*
 * Carries two role records and a damage value through PassiveSkillController to each event-list
 * action's OnAttackDamageCheck.
 */
using com.game.vo;

namespace com.u3d.bases.controller
{
    public class PassiveSkillDamageCheckVO
    {
        public BaseRoleVo aer;
        public BaseRoleVo der;
        public int damageVal;

        public PassiveSkillDamageCheckVO(BaseRoleVo aer, BaseRoleVo der, int damageVal)
        {
            this.aer = aer;
            this.der = der;
            this.damageVal = damageVal;
        }
    }
}
