using UnityEngine;

/// <summary>
/// The boss blood bar as the prefabs carry it: its labels, sprites and queue settings, which
/// UIBloodBarNew copies (init) before it takes the bar's place.
/// </summary>
public class UIBloodBar : UIWidgetContainer
{
    public UILabel nameLabel;
    public UILabel percentLabel;
    public UILabel CountLabel;
    public UILabel LvlLabel;
    public UISprite thumb;
    public UISprite mBG;
    public UISprite mFG;
    public int MaxQueueLength = 1;
    public int numberOfSteps;
}
