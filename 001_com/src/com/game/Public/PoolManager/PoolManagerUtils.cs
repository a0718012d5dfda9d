/*
 * Thin wrappers that set and read a GameObject's active state.
 */
using UnityEngine;

namespace com.game.Public.PoolManager
{
    public static class PoolManagerUtils
    {


        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        internal static bool activeInHierarchy(GameObject obj)
        {
            // True only if the object and all its parents are active.
            return obj.activeInHierarchy;
        }


    }
}
