// Stand-in for NGUI's NGUIMath: the bounds of the widgets under content, in relativeTo's space.
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(relativeTo.InverseTransformPoint(widgets[0].worldCorners[0]), Vector3.zero);
        foreach (UIWidget w in widgets)
            foreach (Vector3 corner in w.worldCorners) b.Encapsulate(relativeTo.InverseTransformPoint(corner));
        return b;
    }
}
