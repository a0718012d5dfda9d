// Stand-in for NGUI's UITable: Reposition lays its active children out in columns (fixed cells; no widget bounds here) and calls onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    public int columns;
    public Vector2 padding;
    public OnReposition onReposition;

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform) if (child.gameObject.activeSelf) children.Add(child);
        for (int i = 0; i < children.Count; i++)
        {
            int row = columns > 0 ? i / columns : 0, column = columns > 0 ? i % columns : i;
            children[i].localPosition = new Vector3(column * (100f + 2 * padding.x), -row * (100f + 2 * padding.y), children[i].localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
}
