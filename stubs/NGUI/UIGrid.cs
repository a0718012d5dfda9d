// Stand-in for NGUI's UIGrid: Reposition lays its (active) children out in cells, row by row, and calls onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public delegate void OnReposition();

    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool sorted;
    public bool hideInactive = true;
    public OnReposition onReposition;

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform) if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        // Ordinal comparison here, whereas NGUI sorts by name with culture-aware string.Compare.
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < children.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0, cell = maxPerLine > 0 ? i % maxPerLine : i;
            Vector3 pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * cell, -cellHeight * line) : new Vector3(cellWidth * line, -cellHeight * cell);
            children[i].localPosition = new Vector3(pos.x, pos.y, children[i].localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
}
