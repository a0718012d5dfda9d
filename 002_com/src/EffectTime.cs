/*
 * On the first Update, copies the clip length and loop flag of the Animator's current base-layer
 * state into time and loop, and does so only once. Without an Animator, Awake sets isInit, so time
 * keeps its default of 1.
 */
using UnityEngine;

public class EffectTime : MonoBehaviour {

    public bool loop;
    [HideInInspector]
	public bool isInit;
	public float time = 1f;

	private Animator animator;
	private AnimatorStateInfo stateInfo;

	void Awake()
	{
		animator = GetComponent<Animator> ();
		if (animator != null)
		{
			animator.applyRootMotion = false;
		}else{
			isInit = true;
		}
	}

	void Update()
	{
		if (!isInit && animator != null)
		{
			stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			time = stateInfo.length;
			loop = stateInfo.loop;
			isInit = true;
		}
	}
}
