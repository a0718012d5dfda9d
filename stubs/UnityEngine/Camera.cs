// Stand-in for UnityEngine.Camera: nothing is drawn; keeps its settings and maps points with a plain perspective/orthographic model of the fixed screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject root in EngineLoop.Roots())
                    foreach (Camera c in root.GetComponentsInChildren<Camera>(false))
                        if (c.tag == "MainCamera" && c.enabled) return c;
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;

        public float farClipPlane { get; set; } = 1000f;

        public RenderTexture targetTexture { get; set; }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public Color backgroundColor { get; set; }

        public CameraClearFlags clearFlags { get; set; }

        public int cullingMask { get; set; } = -1;

        public float depth { get; set; }

        /// <summary>
        /// Always the full screen's width over height. Unity uses the camera's pixel rect, so rect
        /// and targetTexture change Unity's mappings but not this stub's.
        /// </summary>
        float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float h = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (h * aspect) * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return transform.TransformPoint(new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            // The ray starts at the camera position. Unity starts it on the near plane, and an
            // orthographic camera's rays run parallel along its forward axis.
            return new Ray(transform.position, far - transform.position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
    }
}
