using UnityEngine;

namespace com.game.module.fight.vo
{
    /// <summary>
    /// One entry of an attack controller's action list: what to play ("attack", "death",
    /// "injured", ...), for which skill, and where a hit sends the one it hits.
    /// </summary>
    public class ActionVo
    {
        public string ActionType;
        public uint SkillId;
        // A follow-up hit of a combo.
        public bool isFollow;
        public Vector3 HurtDestination;
    }
}
