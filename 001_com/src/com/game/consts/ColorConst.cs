/*
 * Defines the palette twice: as Unity Color values built once, when the class loads, from
 * six-digit hex strings, and as string extension methods that wrap text in NGUI colour codes so
 * one label can mix colours. The Color fields and the *Text methods each hold their own copy of
 * the hex strings. Changing a colour therefore means editing both the field and its matching
 * method. Alias fields such as the SIEGE, FIGHT and Guild ones copy a base colour when the class
 * initialises; they are not separate values.
 */
using UnityEngine;

namespace com.game.consts
{
    /// <summary>
    /// The colours of the UI: label colours (Color) and the same colours as NGUI colour codes
    /// around a text ("[09c600]text[-]").
    /// </summary>
    public static class ColorConst
    {
        public static readonly Color WHITE_COLOR = Hex("ffffff");
        public static readonly Color RED_COLOR = Hex("ff2a2a");
        public static readonly Color RED2_COLOR = Hex("d21e1e");
        /// <summary>
        /// Static initialisers run in textual order, so an alias must stay below the field it
        /// copies. Placed above it, the alias would read the default Color, all zeros with zero
        /// alpha.
        /// </summary>
        public static readonly Color red = RED_COLOR;
        public static readonly Color GREEN_COLOR = Hex("09c600");
        public static readonly Color BLUE_COLOR = Hex("2aa7ff");
        public static readonly Color PURPLE_COLOR = Hex("c93cff");
        public static readonly Color ORANGE_COLOR = Hex("ff8a00");
        public static readonly Color YELLOW_COLOR = Hex("ffde00");
        public static readonly Color PINK_COLOR = Hex("ff7ec8");
        public static readonly Color GRAY_COLOR = Hex("8c8c8c");
        public static readonly Color BLACK_COLOR = Hex("000000");
        public static readonly Color mBlack_COLOR = Hex("3c2a1a");
        public static readonly Color Color1_color = Hex("5b3818");
        public static readonly Color Color2_color = Hex("9d7354");
        public static readonly Color Color3_color = Hex("8b7560");
        public static readonly Color Color4_color = Hex("5e4641");
        public static readonly Color Color5_color = Hex("f2e0c0");
        public static readonly Color SIEGE_BLUE = BLUE_COLOR;
        public static readonly Color SIEGE_GREEN = GREEN_COLOR;
        public static readonly Color SIEGE_RED = RED_COLOR;
        public static readonly Color SIEGE_YELLOW = YELLOW_COLOR;
        public static readonly Color Guild_BLUE = BLUE_COLOR;
        public static readonly Color Love_PINK = PINK_COLOR;
        public static readonly Color Blood = RED_COLOR;
        public static readonly Color FIGHT_SHENGMING = GREEN_COLOR;
        public static readonly Color FIGHT_FALI = BLUE_COLOR;
        public static readonly Color FIGHT_BAOJI = ORANGE_COLOR;
        public static readonly Color YellowOutline = Hex("6b3d00");
        public static readonly Color GreenOutline = Hex("0b4a00");
        public static readonly Color OtherJobEquipmentMask = new Color(1f, 0f, 0f, 0.5f);

        /// <summary>A name and its value, the name in Color2, the value in Color1.</summary>
        public const string Attr_Format = "[9d7354]{0}[-][5b3818]{1}[-]";

        /// <summary>
        /// Reads three two-digit hex pairs as red, green and blue and divides each by 255, with
        /// alpha fixed at 1. For example, "ff8000" gives (1, 0.502, 0, 1). A string shorter than
        /// six characters makes Substring throw, and a non-hex digit makes Convert.ToInt32 throw.
        /// Either one stops the class from initialising. Characters after the sixth are ignored.
        /// </summary>
        private static Color Hex(string rgb)
        {
            return new Color(System.Convert.ToInt32(rgb.Substring(0, 2), 16) / 255f, System.Convert.ToInt32(rgb.Substring(2, 2), 16) / 255f, System.Convert.ToInt32(rgb.Substring(4, 2), 16) / 255f, 1f);
        }

        /// <summary>
        /// Builds "[rgb]text[-]"; the closing "[-]" ends the colour, so text joined after it falls
        /// back to the label's own colour. A null text joins as empty.
        /// </summary>
        private static string Code(string rgb, string text)
        {
            return "[" + rgb + "]" + text + "[-]";
        }

        public static string WhiteText(this string text) { return Code("ffffff", text); }
        public static string RedText(this string text) { return Code("ff2a2a", text); }
        public static string Red2Text(this string text) { return Code("d21e1e", text); }
        public static string GreenText(this string text) { return Code("09c600", text); }
        /// <summary>
        /// This hex string has no matching Color field, unlike the other methods.
        /// </summary>
        public static string GreenHighText(this string text) { return Code("3cff00", text); }
        public static string BlueText(this string text) { return Code("2aa7ff", text); }
        public static string PurpleText(this string text) { return Code("c93cff", text); }
        public static string OrangeText(this string text) { return Code("ff8a00", text); }
        public static string YellowText(this string text) { return Code("ffde00", text); }
        public static string Color1Text(this string text) { return Code("5b3818", text); }
        public static string Color2Text(this string text) { return Code("9d7354", text); }
        public static string Color4Text(this string text) { return Code("5e4641", text); }
    }
}
