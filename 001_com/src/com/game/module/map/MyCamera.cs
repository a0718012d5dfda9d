using System;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The scene's cameras: the main camera that follows the player (MeTransform) at a distance
    /// scaled by the zoom, the UI camera, the model camera of the panels. While stopMove is set
    /// or a tween to a point runs, the main camera does not follow.
    /// </summary>
    public class MyCamera : MonoBehaviour
    {
        public static MyCamera Instance;

        public static bool stopMove;

        public Camera MainCamera;

        public Camera UiCamera;

        public Camera ModelCamera;

        public Transform MeTransform;

        private readonly Vector3 offset = new Vector3(0f, 10f, -10f);

        private float zoom = 1f;

        private float zoomFrom = 1f;

        private float zoomTo = 1f;

        private float zoomTime;

        private float zoomDuration;

        private Vector3 tweenFrom;

        private Vector3 tweenTo;

        private float tweenTime;

        private Action tweenEnd;

        // True while the main camera follows the player.
        public bool IsRuning
        {
            get { return MeTransform != null && !stopMove && tweenEnd == null; }
        }

        private void Awake()
        {
            Instance = this;
            MainCamera = NewCamera("MainCamera");
            // The scene's main camera (Camera.main: the rays of a touch on the scene start there).
            MainCamera.gameObject.tag = "MainCamera";
            // The start scene's camera of AppStart (hit effects face it): the stand-in's start has none.
            com.game.start.AppStart.MainCamera = MainCamera;
            UiCamera = NewCamera("UICamera");
            ModelCamera = NewCamera("ModelCamera");
        }

        private Camera NewCamera(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = transform;
            return go.AddComponent<Camera>();
        }

        // Zooms the follow distance to value (1 is the map's own) over duration seconds.
        public void ZoomCamera(float value, float duration)
        {
            zoomFrom = zoom;
            zoomTo = value;
            zoomTime = 0f;
            zoomDuration = duration;
            if (duration <= 0f)
            {
                zoom = value;
            }
        }

        // Glides the main camera to look at point over one second, then calls end.
        public void StartMoveToPointTween(Vector3 point, Action end)
        {
            tweenFrom = MainCamera.transform.position;
            tweenTo = point + offset * zoom;
            tweenTime = 0f;
            tweenEnd = end;
        }

        private void Update()
        {
            if (zoomDuration > 0f && zoomTime < zoomDuration)
            {
                zoomTime += Time.deltaTime;
                zoom = Mathf.Lerp(zoomFrom, zoomTo, zoomTime / zoomDuration);
            }
            if (tweenEnd != null)
            {
                tweenTime += Time.deltaTime;
                MainCamera.transform.position = Vector3.Lerp(tweenFrom, tweenTo, tweenTime);
                if (tweenTime >= 1f)
                {
                    Action end = tweenEnd;
                    tweenEnd = null;
                    end();
                }
                return;
            }
            if (IsRuning)
            {
                MainCamera.transform.position = MeTransform.position + offset * zoom;
            }
        }
    }
}
