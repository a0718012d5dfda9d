using System.Collections;
using com.game.module.test;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>Camera effects of skills and stories: the main camera shakes about where it stands.</summary>
    public static class CameraEffectManager
    {
        /// <summary>How far the camera moves off its place while shaking.</summary>
        public const float ShakeRange = 0.15f;

        /// <summary>After delay seconds the main camera shakes for duration seconds, then stands where it stood.</summary>
        public static void TweenShakeCamera(float delay, float duration)
        {
            CoroutineManager.StartCoroutine(Shake(delay, duration));
        }

        private static IEnumerator Shake(float delay, float duration)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            Camera camera = Camera.main;
            if (camera == null)
            {
                yield break;
            }
            Transform transform = camera.transform;
            Vector3 origin = transform.localPosition;
            float end = Time.time + duration;
            while (Time.time < end && transform != null)
            {
                transform.localPosition = origin + new Vector3(Random.Range(-ShakeRange, ShakeRange), Random.Range(-ShakeRange, ShakeRange), 0f);
                yield return null;
            }
            if (transform != null)
            {
                transform.localPosition = origin;
            }
        }
    }

    /// <summary>Models that many displays share, loaded once: the arrow at the hero's feet that points to a monster off screen.</summary>
    public class CommonModelAssetManager
    {
        public static readonly CommonModelAssetManager Instance = new CommonModelAssetManager();

        private GameObject _footArrow;

        /// <summary>The arrow (Resources/Common/FootArrow: the arrow is its first child).</summary>
        public GameObject GetFootArrowGameObject()
        {
            if (_footArrow == null)
            {
                _footArrow = Resources.Load("Common/FootArrow") as GameObject;
            }
            return _footArrow;
        }
    }
}
