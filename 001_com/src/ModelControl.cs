/*
 * Drives an Animator's "State" integer from mouse presses and clicks, and turns a model about its
 * vertical axis when dragged while the legacy "stand" animation plays.
 */
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ModelControl : MonoBehaviour
{

    private Animation animation;
    public Transform target;
    public float speed = 1f;

    private Transform mTrans;
    private bool isDrag = false;

    private Animator animator;
	private int state = 0;

    // Use this for initialization
    void Start()
    {
        mTrans = transform;
    	animator = GetComponent<Animator>();
        animation = GetComponent<Animation>();
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
			// Integer Random.Range excludes its maximum, so a press sets state 0 or 1.
			state = Random.Range(0,2);
			animator.SetInteger("State",state);
		}
    }

	void OnClick(){
		state++;
		// Clicks cycle the state 0, 1, 2, then back to 0.
		if(state >= 3){
			state = 0;
		}
		animator.SetInteger("State",state);
	}

    void OnDrag(Vector2 delta)
    {
        if (animation.IsPlaying("stand"))
        {
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
            if (target != null)
            {
                // Example: delta.x of 10 at speed 1 gives a -5 degree yaw, multiplied in front so
                // the turn is about the parent's Y axis.
                target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
            }
            else
            {
                mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
            }
        }
    }
}
