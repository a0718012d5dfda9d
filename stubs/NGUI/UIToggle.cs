// Stand-in for NGUI's UIToggle: keeps its value; a click flips it, turning one of a group on turns the others of
// its group off, and a change calls onStateChange and onChange. As in NGUI, a value set before Start is only
// recorded (startsActive) and reported at Start.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public delegate void OnStateChange(bool state);

    static readonly List<UIToggle> list = new List<UIToggle>();

    // The toggle whose change is being reported.
    public static UIToggle current;

    // Every click on any toggle.
    public static new event VoidDelegate OnClickStatic;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public UIWidget activeSprite;
    public object parameter;
    public OnStateChange onStateChange;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool state;
    bool started;

    public bool value { get { return started ? state : startsActive; } set { Set(value); } }

    protected override bool NotifiesClickStatic { get { return false; } }

    void Awake()
    {
        list.Add(this);
        state = startsActive;
    }

    void Start()
    {
        if (started) return;
        state = !startsActive;
        started = true;
        Set(startsActive);
    }

    void OnDestroy() { list.Remove(this); }

    protected override void OnClick()
    {
        if (!enabled) return;
        if (OnClickStatic != null) OnClickStatic(gameObject);
        // A click does not turn off the one active toggle of a group that must keep one.
        if (!state || group == 0 || optionCanBeNone) value = !value;
        base.OnClick();
    }

    void Set(bool newState)
    {
        if (!started) { state = startsActive = newState; return; }
        if (state == newState) return;
        if (newState && group != 0)
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group && other.value) other.Set(false);
        Apply(newState);
    }

    void Apply(bool newState)
    {
        state = newState;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        UIToggle previous = current;
        current = this;
        if (onStateChange != null) onStateChange(state);
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
