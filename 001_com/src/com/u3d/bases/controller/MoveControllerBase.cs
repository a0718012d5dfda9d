using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The moves of a display that are no walk: the float of a dead monster (DeathFloating, which
    /// calls back with the height reached) while IsFloating.
    /// </summary>
    public class MoveControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        public bool IsFloating;
        public float FloatHeight = 1f;

        public void DeathFloating(FloatEndCallback callback)
        {
            this.IsFloating = true;
            this.transform.position += new Vector3(0f, this.FloatHeight, 0f);
            this.IsFloating = false;
            if (callback != null)
            {
                callback(this.FloatHeight);
            }
        }

        public void Reset()
        {
            this.IsFloating = false;
        }
    }
}
