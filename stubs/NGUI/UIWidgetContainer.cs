// Stand-in for NGUI's UIWidgetContainer as this game's NGUI has it: the click, press and drag delegates a UI
// object calls when the engine stand-in's UICamera.Notify sends it OnClick, OnPress or OnDrag.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void GuideDelegate();

    // Every click on any container, after its own onClick.
    public static event VoidDelegate OnClickStatic;

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public GuideDelegate guideBeforeClickDelegate;
    public GuideDelegate guideAfterClickDelegate;

    // The child at path (subclasses call these through base.).
    public GameObject FindChild(string path) { return gameObject.FindChild(path); }

    public T FindInChild<T>(string path = null) { return gameObject.FindInChild<T>(path); }

    protected virtual bool NotifiesClickStatic { get { return true; } }

    protected virtual void OnClick()
    {
        if (!enabled) return;
        if (guideBeforeClickDelegate != null) guideBeforeClickDelegate();
        if (onClick != null) onClick(gameObject);
        if (NotifiesClickStatic && OnClickStatic != null) OnClickStatic(gameObject);
        if (guideAfterClickDelegate != null) guideAfterClickDelegate();
    }

    protected virtual void OnPress(bool isPressed) { if (enabled && onPress != null) onPress(gameObject, isPressed); }

    protected virtual void OnDrag(Vector2 delta) { if (enabled && onDrag != null) onDrag(gameObject, delta); }
}
