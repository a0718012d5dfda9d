// Stand-in for NGUI HUD Text's UIFollowTarget: keeps a UI object over a 3D target, through the two cameras, each late update.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public delegate void UpdateHandler(UIFollowTarget target);

    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public UpdateHandler handler;

    public void LateUpdate()
    {
        if (target != null && gameCamera != null && uiCamera != null)
        {
            Vector3 pos = uiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(target.position));
            pos.z = 0f;
            transform.position = pos;
        }
        if (handler != null) handler(this);
    }
}
