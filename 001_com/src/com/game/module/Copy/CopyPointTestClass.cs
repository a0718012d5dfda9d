/*
 * Logs the rounded local x,y positions of every child under the "pointContianer" child of the
 * given object as one comma-separated string, e.g. "10,-4,22,7".
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Copy;
namespace Com.Game.Module.Copy
{
    class CopyPointTestClass
    {
        public static void OutputPoints(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            GameObject containerObj = NGUITools.FindChild(go, "pointContianer");
            string str = string.Empty;

            List<GameObject> points = NGUITools.GetChildren(containerObj);

            for (int i = 0; i < points.Count; i++)
            {
                // Each point adds its x and y. Commas go between points but not after the last, so
                // two points give four numbers.
                str = str + Mathf.RoundToInt(points[i].transform.localPosition.x) + "," + Mathf.RoundToInt(points[i].transform.localPosition.y);
                if (i < points.Count - 1)
                {
                    str += ",";
                }
            }

            Debug.LogError("posList:" + str);
        }
    }
}
