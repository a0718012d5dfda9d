// Stand-in for NGUI's NGUIText: text alignment kinds and a printed-size estimate (one font size a character).
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    public static int fontSize = 16;
    public static float fontScale = 1f;

    public static Vector2 CalculatePrintedSize(string text)
    {
        string[] lines = (text ?? "").Split('\n');
        int longest = 0;
        foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
        return new Vector2(longest * fontSize * fontScale, lines.Length * fontSize * fontScale);
    }
}
