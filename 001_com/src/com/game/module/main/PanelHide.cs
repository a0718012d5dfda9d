/*
 * Shows a label only while this object's viewport y lies between minY and maxY, as seen by the
 * camera that draws its layer.
 */
using UnityEngine;

namespace com.game.module.main
{
    public class PanelHide : MonoBehaviour
    {
        public UILabel UILabel;
        public float minY;
        public float maxY;
        private bool visible;
        private Camera gameCamera;
        private float upDateTime;

        void LateUpdate()
        {
            if (upDateTime == 0f)
            {
                // The first call only seeds the stamp, set randomly into the past; later calls
                // check whenever real time has moved past it.
                upDateTime = Time.realtimeSinceStartup - Random.Range(0.1f, 0.5f);
            }
            else if (Time.realtimeSinceStartup > upDateTime)
            {
                upDateTime = Time.realtimeSinceStartup;
                if (gameCamera == null)
                {
                    gameCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
                }
                if (null == gameCamera)
                {
                    // With no camera for the layer the label stays hidden.
                    NGUITools.SetActive(UILabel, false);
                }
                else
                {
                    Vector3 vector3 = gameCamera.WorldToViewportPoint(base.transform.position);
                    if (vector3.y >= minY && vector3.y <= maxY)
                    {
                        // Also re-enables a label turned off elsewhere, not only when visible
                        // changes, and skips the call when nothing would change.
                        if (!visible || !UILabel.isActiveAndEnabled)
                        {
                            NGUITools.SetActive(UILabel, true);
                            visible = true;
                        }
                    }
                    else if (visible || UILabel.isActiveAndEnabled)
                    {
                        NGUITools.SetActive(UILabel, false);
                        visible = false;
                    }
                }
            }
        }
    }
}
