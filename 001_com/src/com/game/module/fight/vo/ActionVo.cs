using UnityEngine;

namespace com.game.module.fight.vo
{
    /// <summary>
    /// One action handed to a display's controllers: its kind ("attack", "injured", "death"...),
    /// the skill it comes from, its target and where a hit pushes the target to.
    /// </summary>
    public class ActionVo
    {
        public string ActionType;
        public uint SkillId;
        public GameObject Target;
        public Vector3 HurtDestination;
        public Vector3 RunDestination;
        public Vector3 TargetPoint;
        public bool isFollow;
    }
}
