// Stand-in for NGUI's UIWidget: a rectangle with colour, size, depth and pivot, kept as plain data (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public bool autoResizeBoxCollider;
    public AspectRatioSource keepAspectRatio;
    public float aspectRatio = 1f;
    public UIDrawCall drawCall;

    public override float alpha { get { return color.a; } set { color.a = value; } }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    // Corners bottom-left, top-left, top-right, bottom-right in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 offset = new Vector2((int)pivot % 3 * 0.5f, 1f - (int)pivot / 3 * 0.5f);
            float x0 = -offset.x * width, y0 = -offset.y * height, x1 = x0 + width, y1 = y0 + height;
            return new Vector3[] { transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)), transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)) };
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    public virtual void MakePixelPerfect() { }

    /// <summary>
    /// Empty in this stub: NGUI's ResizeCollider fits a BoxCollider on the widget to the widget's
    /// rectangle, but here any collider keeps its size.
    /// </summary>
    public void ResizeCollider() { }
}
