// Stand-in for NGUI's UIPanel: depth, alpha and clipping kept as plain data (nothing is drawn or clipped).
using UnityEngine;

public class UIPanel : UIRect
{
    public int depth;
    public UIDrawCall.Clipping clipping;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public Vector2 clipSoftness;
    public bool anchorOffset;
    float panelAlpha = 1f;

    public override float alpha { get { return panelAlpha; } set { panelAlpha = Mathf.Clamp01(value); } }

    public Vector4 clipRange { get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); } }

    public float height { get { return baseClipRegion.w; } }

    public Vector4 finalClipRegion { get { return clipRange; } }

    public Vector2 GetViewSize() { return new Vector2(baseClipRegion.z, baseClipRegion.w); }

    // Corners bottom-left, top-left, top-right, bottom-right of the clip region in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = clipRange;
            float x0 = r.x - r.z / 2, x1 = r.x + r.z / 2, y0 = r.y - r.w / 2, y1 = r.y + r.w / 2;
            return new Vector3[] { transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)), transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)) };
        }
    }
}
