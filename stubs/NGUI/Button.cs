// Stand-in for this game's NGUI Button (not UnityEngine.UI.Button): a clickable container with its label,
// background and highlight sprites, found among its children when it wakes.
using UnityEngine;

public class Button : UIWidgetContainer
{
    public enum ButtonType { Normal, ButtonM, Soft, Custom, Click, Collider, Background, NonButton, SimpleWithEvents, DRAG_DROP, Star, Link, nothing }

    public delegate void InitViewDelegate(Button button);

    // Each button as it wakes, so a style can be put on it.
    public static event InitViewDelegate OnInitView;

    // Called on each click as onClick is.
    public VoidDelegate clickDelegate;
    public UILabel label;
    public UISprite background;
    public UISprite highLight;
    public GameObject disable;
    public ButtonType buttonType;
    public bool isEnabled = true;
    public bool NotNotifyClickStatic;
    // Any value a caller keeps on the button.
    public object parameter;
    public Color disabledLabelColor;
    public Color disabledOutlineColor;

    protected override bool NotifiesClickStatic { get { return !NotNotifyClickStatic; } }

    protected virtual void Awake() { InitView(); }

    // Finds the label, background and disable parts among the children and lets OnInitView style the button.
    public void InitView()
    {
        if (label == null) label = GetComponentInChildren<UILabel>(true);
        if (background == null) background = GetComponent<UISprite>() ?? this.FindInChild<UISprite>("background");
        if (disable == null) disable = this.FindChild("disable");
        if (OnInitView != null) OnInitView(this);
    }

    protected override void OnClick()
    {
        if (!isEnabled) return;
        base.OnClick();
        if (enabled && clickDelegate != null) clickDelegate(gameObject);
    }

    protected override void OnPress(bool isPressed) { if (isEnabled) base.OnPress(isPressed); }

    public void SetHighLightState(bool state) { if (highLight != null) highLight.gameObject.SetActive(state); }

    public void SetDisableLabelColor(Color textColor, Color outlineColor)
    {
        disabledLabelColor = textColor;
        disabledOutlineColor = outlineColor;
    }
}
