using System.Collections;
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

        /// <summary>How fast a dead monster rises, in units a second.</summary>
        public float FloatSpeed = 2f;
        private float _floated;

        /// <summary>Floats the display up (Update raises it) and, once it is FloatHeight up, calls back with that height.</summary>
        public IEnumerator DeathFloating(FloatEndCallback callback)
        {
            this.IsFloating = true;
            this._floated = 0f;
            while (this.IsFloating)
            {
                yield return null;
            }
            if (callback != null)
            {
                callback(this.FloatHeight);
            }
        }

        /// <summary>Raises a floating display a little each frame until it is FloatHeight up.</summary>
        protected void Update()
        {
            if (!this.IsFloating)
            {
                return;
            }
            float step = Mathf.Min(this.FloatSpeed * Time.deltaTime, this.FloatHeight - this._floated);
            this.transform.position += new Vector3(0f, step, 0f);
            this._floated += step;
            if (this._floated >= this.FloatHeight)
            {
                this.IsFloating = false;
            }
        }

        public void Reset()
        {
            this.IsFloating = false;
        }
    }
}
