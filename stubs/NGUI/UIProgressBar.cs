// Stand-in for NGUI's UIProgressBar: keeps its value in 0..1 (snapped to numberOfSteps) and calls onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public Transform thumb;
    public UIWidget backgroundWidget;
    public UIWidget foregroundWidget;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float progress = 1f;

    // The prefab's thumb: the child of that name.
    void Awake() { if (thumb == null) thumb = transform.Find("thumb"); }

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(progress * (numberOfSteps - 1)) / (numberOfSteps - 1) : progress; }
        set
        {
            float before = this.value;
            progress = Mathf.Clamp01(value);
            if (before == this.value) return;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
