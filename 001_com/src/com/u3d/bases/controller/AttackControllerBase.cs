using System.Collections.Generic;
using com.game.module.fight.vo;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The attacks a display is to make, in order: AddAttackList queues one (pushed ones go
    /// first); the controller plays them one after the other.
    /// </summary>
    public class AttackControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        public List<ActionVo> AttackList = new List<ActionVo>();

        public virtual void AddAttackList(ActionVo vo, bool isPush = false)
        {
            if (isPush)
            {
                this.AttackList.Insert(0, vo);
            }
            else
            {
                this.AttackList.Add(vo);
            }
        }
    }
}
