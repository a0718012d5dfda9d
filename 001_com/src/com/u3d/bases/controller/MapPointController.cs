using com.u3d.bases.display.effect;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>The controller on a map's transfer point: it belongs to one MapPointDisplay until disposed.</summary>
    public class MapPointController : MonoBehaviour
    {
        public MapPointDisplay Display;

        public void SetDisplay(MapPointDisplay display)
        {
            this.Display = display;
        }

        public void Dispose()
        {
            this.Display = null;
            Object.Destroy(this);
        }
    }
}
