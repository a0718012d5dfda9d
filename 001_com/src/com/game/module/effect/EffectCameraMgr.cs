using com.game.module.test;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// The camera the story's movies are filmed by. The stand-in engine has one camera, the main
    /// one, so the movies stand where it stands.
    /// </summary>
    public class EffectCameraMgr : Singleton<EffectCameraMgr>
    {
        public Vector3 CameraPosition
        {
            get { return Camera.main != null ? Camera.main.transform.position : Vector3.zero; }
        }
    }
}
