/*
 * Colours a label's text one character at a time from a fixed list of colour tags, and shifts the
 * starting tag on each refresh. Setting isColorChange to true renders at once. Update then renders
 * again once more than a second has passed, using the shared UpdateTime and index.
 */
using com.game.consts;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ChatEffect : MonoBehaviour {

    bool _isColorChange = false;

    public bool isColorChange {
        get {
            return _isColorChange;
        }
        set {
            _isColorChange = value;
            // Only turning the effect on triggers a render; turning it off leaves the last
            // coloured text in place.
            if (isColorChange)
                UpdateChatColor();
        }
    }

    private Color[] colors = new Color[] { new Color(0f/255, 209f/255, 36f/255),
                                            new Color(16f/255, 148f/255, 233f/255),
                                           new Color(218f/255, 8f/255, 243f/255),
                                           new Color(255f/255, 112f/255, 0f/255),
                                           new Color(255f/255, 0f/255, 0f/255),
                                            new Color(251f/255, 255f/255, 80f/255)};
    private string[] colorStr = new string[] { "[00D124]{0}[-]", "[1094E9]{0}[-]",
                                                "[DA08F3]{0}[-]", "[FF0870]{0}[-]", "[FF0000]{0}[-]", "[FBFF50]{0}[-]" };

    public UILabel label;
    public string s;
    uint index = 0;
    private float UpdateTime;

    void Update () {
	    if (isColorChange)
	    {
	        if (Time.time - UpdateTime > 1)
	        {
	            UpdateChatColor();
	        }
	    }
	}

  

    void UpdateChatColor()
    {
        if(s == null)
            return;

        label.color = ColorConst.WHITE_COLOR;
        UpdateTime = Time.time;

        char[] charArr = s.ToCharArray();
        string newStr = string.Empty;
        int i = 0;
        for (int j = 0; j < charArr.Length; j++)
        {
            // Character j gets tag (index + j) % 6, so with index 2 and j 5, tag 1 is used.
            newStr += string.Format(colorStr[(index + i) % colorStr.Length],
				charArr [j]);
            i++;
        }
        label.text = newStr;
        // Advancing index makes each refresh shift every character's colour by one tag.
        index++;
    }
}
