/*
 * Keeps this object's world position copied from a target transform every frame, and at once when
 * the target is assigned.
 */
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class FollowGameObject : MonoBehaviour
{
    private Transform to;

    public Transform To
    {
        set
        {
            to = value;
            Update();
        }
    }

    private void Update()
    {
        if (transform && to)
            transform.position = to.position;
    }
}
