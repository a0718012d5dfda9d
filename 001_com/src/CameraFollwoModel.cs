/*
 * Keeps this camera at a fixed world-space offset from a target, moving with it each frame without
 * rotating; the offset is taken at Start or after setTarget resets the camera's local pose.
 */
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class CameraFollwoModel : MonoBehaviour
{
    public Transform target;

    private Vector3 position;

    private Vector3 delta = new Vector3();


    // Use this for initialization
    void Start()
    {
        position = transform.localPosition;
        if (target)
        {
            delta = target.position - transform.position;
        }
    }

    public void setTarget(Transform target)
    {
        this.target = target;

        transform.localPosition = new Vector3(0, 0, -3.593668f);
        transform.localEulerAngles = new Vector3(20.15945f, 0, 0);

        delta = this.target.position - transform.position;
        transform.position = target.position - delta;
    }


    void Update()
    {
        if (target)
        {
            // Subtracting the stored offset every frame keeps the camera-to-target vector
            // constant.
            transform.position = target.position - delta;
        }
    }
}
