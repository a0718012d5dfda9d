/*
 * Moves a story role in a straight line toward TargetPos. It plays a child "run" animation while
 * moving, and "idel" once it arrives or after Stop.
 */
namespace Com.Game.Module.Story
{
    using UnityEngine;
    using XLua;

    public class StoryRoleMove : MonoBehaviour
    {
        public Vector3 TargetPos;
        public float MoveSpeed;
        private Animation animator;
        private Transform selfTransform;
        private bool stopped;

        public StoryRoleMove()
        {
            // Update scales speed by 0.001, so the default 3888 moves 3.888 units per second.
            this.MoveSpeed = 3888f;
        }

        private void Start()
        {
            this.selfTransform = base.gameObject.transform;
            this.animator = base.gameObject.GetComponentInChildren<Animation>();
            if (null != this.animator)
            {
                this.animator.Play("run");
            }
            // Facing is set only once here, so changing TargetPos later moves the role without
            // turning it.
            base.transform.LookAt(this.TargetPos);
            if (this.MoveSpeed <= 0f)
            {
                this.MoveSpeed = 3888f;
            }
        }

        public void Stop()
        {
            // Nothing in this class clears the flag, so a stopped role stays still.
            this.stopped = true;
            if (null != this.animator)
            {
                this.animator.Play("idel");
            }
        }

        private void Update()
        {
            if (!this.stopped)
            {
                if (this.selfTransform.position == this.TargetPos)
                {
                    if (null != this.animator)
                    {
                        this.animator.Play("idel");
                    }
                }
                else
                {
                    if (null != this.animator)
                    {
                        this.animator.Play("run");
                    }
                    // MoveTowards never passes the target, so the equality check above eventually
                    // holds and switches to idle.
                    this.selfTransform.position = Vector3.MoveTowards(this.selfTransform.position, this.TargetPos, (Time.deltaTime * this.MoveSpeed) * 0.001f);
                }
            }
        }
    }
}
