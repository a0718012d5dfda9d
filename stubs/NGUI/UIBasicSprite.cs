// Stand-in for NGUI's UIBasicSprite: how a sprite fills its rectangle, kept as plain data.
public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    public Type type;
    public FillDirection fillDirection;
    public float fillAmount = 1f;
    public bool invert;
    public UnityEngine.Vector4 drawRegion = new UnityEngine.Vector4(0f, 0f, 1f, 1f);
}
