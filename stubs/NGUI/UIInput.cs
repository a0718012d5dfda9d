// Stand-in for NGUI's UIInput: keeps its text (cut to characterLimit) and shows it, or defaultText, on its label.
using System.Collections.Generic;

public class UIInput : UIWidgetContainer
{
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name, Filename }

    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public string defaultText = "";
    /// <summary>
    /// Only stored here, whereas NGUI filters typed characters through it.
    /// </summary>
    public Validation validation;
    public bool isSelected;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = mValue.Length == 0 ? defaultText : mValue;
            UIInput previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    void Awake() { if (label == null) label = GetComponentInChildren<UILabel>(true); }
}
