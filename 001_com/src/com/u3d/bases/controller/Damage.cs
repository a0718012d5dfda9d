/*
 * Plain data holder with no behaviour: skill and action records, an owner point, a locked enemy, a
 * bullet width, a check count, an id list and a coefficient that defaults to 1.
 */
using System.Collections.Generic;

namespace com.u3d.bases.controller
{
    public class Damage
    {
        public UnityEngine.Transform transform;
        public com.game.data.SysSkillBaseVo skillVo;
        public com.game.data.SysSkillActionVo actionVo;
        public UnityEngine.Vector3 ownerPoint;
        public com.u3d.bases.display.ActionDisplay LockEnemy;
        public float bulletWidth;
        public int checkedTime;
        public System.Collections.Generic.List<ulong> enemyList;
        public float DamageCoefficient = 1;
    }
}
