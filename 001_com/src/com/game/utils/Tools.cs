using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// Small helpers on the object tree of views.
    /// </summary>
    public static class Tools
    {
        // The object at path ("a/b") under go, or null.
        public static GameObject find(GameObject go, string path)
        {
            Transform child = go.transform.Find(path);
            return child == null ? null : child.gameObject;
        }

        // Moves t to x on its parent's x axis; y and z stay.
        public static void SetLocalPos(this Transform t, float x)
        {
            Vector3 pos = t.localPosition;
            pos.x = x;
            t.localPosition = pos;
        }

        /// <summary>Each coordinate given as float.MaxValue keeps its value.</summary>
        public static void SetLocalPos(this Transform t, float x, float y, float z)
        {
            Vector3 pos = t.localPosition;
            t.localPosition = new Vector3(x == float.MaxValue ? pos.x : x, y == float.MaxValue ? pos.y : y, z == float.MaxValue ? pos.z : z);
        }

        public static int getActiveChildCount(GameObject go)
        {
            int count = 0;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
