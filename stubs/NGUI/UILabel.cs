// Stand-in for NGUI's UILabel: keeps its text and style (nothing is drawn; the engine stand-in's screen prints the text).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    public string text { get; set; } = "";
    public Color effectColor = Color.black;
    public Effect effectStyle;
    public int fontSize = 16;
    public NGUIText.Alignment alignment;
    public int spacingY;
    public int maxLineCount;
    public bool supportEncoding = true;
    public bool IsGray;
    public Font trueTypeFont = new Font();

    public string processedText { get { return text; } }

    // One font size a character, one line a line break.
    public Vector2 printedSize
    {
        get
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
            return new Vector2(longest * fontSize, lines.Length * (fontSize + spacingY));
        }
    }

    public string GetUrlAtPosition(Vector3 worldPos) { return null; }

    // The lines the label prints, as a chat-style text list holds them.
    public UITextList text_list { get { UITextList list = new UITextList(); list.lines.AddRange((text ?? "").Split('\n')); return list; } }
}
